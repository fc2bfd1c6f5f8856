/*
 * Builds one EDI orders message for an order. It sets the resource culture from the user's
 * language, derives the file name, then creates an orders file object of the matching format and
 * renders its content. The results are kept in fields and read afterwards through DateiName,
 * NachrichtInhalt and OrdersDatei, so ErstelleNachricht must run before those getters. Exceptions
 * become entries in the returned FehlerObjekt instead of escaping.
 */
using System;

using ElvoNex.Implementationen.Edifact.Export.NachrichtenTypen;
using ElvoNex.Resourcen;

using GlobaleDefinitionen;

using Implementationen;

// ReSharper disable once CheckNamespace

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class EdiOrdersNachricht : IEdiOrdersNachricht
    {
        private readonly IDateinamenErsteller   _DateiNamenErmittler;
        private readonly IWinWaResourcenManager _Resourcen;
        private          string                 _DateiName;
        private          string                 _NachrichtInhalt;
        private IOrdersDatei _OrdersDatei;
        private readonly IFabrik _Fabrik;

        public EdiOrdersNachricht()
            : this(
                new DateinamenErstellerOrdersBasis(),
                new OrdersNachrichtUmschlagFabrik(),
                new WinWaResourcenManager())
        {}

        public EdiOrdersNachricht(IDateinamenErsteller dateiNamenErmittler, IFabrik fabrik, IWinWaResourcenManager resourcen)
        {
            _DateiNamenErmittler = dateiNamenErmittler;
            _Fabrik              = fabrik;
            _Resourcen           = resourcen;
        }

        public FehlerObjekt ErstelleNachricht(
            ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh, byte edexWdh, string dateiPfad)
        {
            var ergebnisObjekt = new FehlerObjekt();
            try
            {
                _ErstelleNachricht(parameter, bestellung, edexLiefWdh, edexWdh, dateiPfad);
            }
            catch (ErgebnisException ex)
            {
                // An ErgebnisException already carries its errors, and they are copied into the
                // result as they are.
                ergebnisObjekt.AddRange(ex.Fehler);
            }
            catch (Exception ex)
            {
                // Any other exception is logged with its full text under the user id, or an empty
                // id when parameter is null. The caller only sees a generic localized failure
                // message.
                LogSchreiber.SchreibeLogEintrag(
                    LogLevel.Fehler, ex.ToString(), parameter?.UserId ?? string.Empty, nameof(EdiOrdersNachricht));
                ergebnisObjekt.AddRange(new FehlerObjekt(_Resourcen["VorgangFehlgeschlagen"]));
            }
            return ergebnisObjekt;
        }

        private void _ErstelleNachricht(
            ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh, byte edexWdh, string dateiPfad)
        {
            // Order matters here. The culture is set before anything reads resources, and the file
            // name must exist before the content step, which receives it through DateiName().
            _InitialisiereResourcen(parameter);
            _ErmittleDateiname(parameter, bestellung, edexLiefWdh);
            _ErmittleNachrichtinhalt(parameter, bestellung, edexLiefWdh, edexWdh, DateiName(), dateiPfad);
        }

        private void _InitialisiereResourcen(ServerParameter parameter)
        {
            _Resourcen.SetzeKulturAusSprache(parameter.Sprache);
        }

        private void _ErmittleNachrichtinhalt(
            ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh, byte edexWdh, string dateiName,
            string dateiPfad)
        {
            // The format key is the order's EDEX format for FTP orders and the fixed key "BTE" for
            // all others, so an e-mail order always gets the BTE file type.
            _OrdersDatei =
                    _Fabrik.Erzeuge<IOrdersDatei>(
                        bestellung.EdiAbrufartIstFtp() ? bestellung.EdexFormat() : "BTE");
            _OrdersDatei.Erstelle(parameter, bestellung, edexLiefWdh, edexWdh, dateiName, dateiPfad);
            _NachrichtInhalt = _OrdersDatei.SchreibeElemente();
        }

        private void _ErmittleDateiname(ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh)
        {
            _DateiName = _DateiNamenErmittler.Erstelle(
                    parameter, bestellung.MansIlNummer(), bestellung.LiefIlNummer(), edexLiefWdh);
        }

        /// <summary>
        /// This is null until ErstelleNachricht has run. Fields are not reset, so after a failed
        /// run they may still hold values from an earlier call.
        /// </summary>
        public string NachrichtInhalt()
        {
            return _NachrichtInhalt;
        }

        public string DateiName()
        {
            return _DateiName;
        }

        public IOrdersDatei OrdersDatei()
        {
            return _OrdersDatei;
        }
    }
}
