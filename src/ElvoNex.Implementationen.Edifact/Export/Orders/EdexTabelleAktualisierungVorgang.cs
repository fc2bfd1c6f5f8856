/*
 * Builds one Edex row per message of an orders file and saves each row through the Edex service,
 * stopping at the first save that reports an error. All rows share the file-level fields: supplier
 * key, order number, format and file name. They differ in branch key, branch ILN, file id and
 * message id. Before saving, EdexVergleich drops rows that repeat the same branch key, repetition
 * counter, order number and mandant.
 */
using System.Collections.Generic;
using System.Linq;

using ElvoNex.GlobaleDefinitionen.Edi;

using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;

using Implementationen;

// ReSharper disable once CheckNamespace

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class EdexTabelleAktualisierungVorgang : OrdersTabelleAktualisierungVorgangBase<Edex, IEdexService>,
                                                    IOrdersTabellenAktualisierungsVorgang
    {
        public EdexTabelleAktualisierungVorgang()
            : this(EdiFabrik.Invoke().Erzeuge<IEdexService>())
        {}

        public EdexTabelleAktualisierungVorgang(IEdexService service)
            : base(service)
        {}

        /// <summary>
        /// Rows saved before a failing one are not undone by this method. It only returns
        /// Misslungen, and the error stays in _Fehler.
        /// </summary>
        public DurchFuehrungsErgebnis Durchfuehren(ServerParameter parameter, IOrdersDatei ordersDatei)
        {
            IEnumerable<Edex> edexObjekte = _ErstelleEdexObjekte(parameter, ordersDatei);
            foreach (Edex edexObjekt in edexObjekte)
            {
                _Fehler = _Service.Speichere(parameter, edexObjekt);
                if (_Fehler.HatFehler())
                {
                    return DurchFuehrungsErgebnis.Misslungen;
                }
            }
            return DurchFuehrungsErgebnis.Gelungen;
        }

        private IEnumerable<Edex> _ErstelleEdexObjekte(ServerParameter parameter, IOrdersDatei ordersDatei)
        {
            // Each row reads DatumsBereitsteller.Jetzt() twice, once for each timestamp. Distinct
            // keeps the first row of each key group in message order, so two messages for the same
            // branch yield one row carrying the first message's file and message ids. ToList fixes
            // the set, so the dates are not read again on each enumeration.
            return
                ordersDatei.Nachrichten()
                           .Select(
                               x =>
                               new Edex
                               {
                                   edex_key_fili     = x.KeyFili(),
                                   edex_wdh          = ordersDatei.EdexWdh(),
                                   edex_BestNr       = ordersDatei.BestNr(),
                                   edex_mandant      = parameter.Mandant,
                                   edex_fili_iln     = x.FiliIlNummer(),
                                   edex_key_lief     = ordersDatei.KeyLief(),
                                   edex_edem         = ordersDatei.EdexEdem(),
                                   edex_Format       = ordersDatei.EdexFormat(),
                                   edex_Filialweise  = ordersDatei.EdexFilialweise(),
                                   edex_Datei        = ordersDatei.DateiName(),
                                   edex_Gesendet     = DatumsBereitsteller.Jetzt(),
                                   edex_lief_wdh     = ordersDatei.EdexLiefWdh(),
                                   edex_Datei_Id     = x.DateiId(),
                                   edex_Nachricht_ID = x.NachrichtId(),
                                   edex_Anlagedatum  = DatumsBereitsteller.Jetzt(),
                                   edex_anlageeditor = parameter.Editor,
                                   Status            = ElementStatus.Initial
                               }).Distinct(new EdexVergleich())
                           .ToList();
        }
    }

    /// <summary>
    /// Treats Edex rows as equal when branch key, edex_wdh and order number match, along with the
    /// mandant. Rows from different messages of the same branch therefore count as duplicates.
    /// </summary>
    internal class EdexVergleich : IEqualityComparer<Edex>
    {
        // ReSharper disable once ParameterHidesMember

        public bool Equals(Edex aktuell, Edex vergleich)
        {
            return aktuell.edex_key_fili == vergleich.edex_key_fili && aktuell.edex_wdh == vergleich.edex_wdh &&
                   aktuell.edex_BestNr == vergleich.edex_BestNr && aktuell.Mandant == vergleich.Mandant;
        }

        // ReSharper disable once ParameterHidesMember

        public int GetHashCode(Edex edex)
        {
            // Unchecked lets the multiply-by-397 mixing wrap on overflow instead of throwing, even
            // in a checked build. Each step folds one more key field into the running value: h =
            // hash(key_fili), then h = h*397 ^ hash(wdh), and so on for order number and mandant.
            unchecked
            {
                int hashCode = edex.edex_key_fili.GetHashCode();
                hashCode = (hashCode * 397) ^ edex.edex_wdh.GetHashCode();
                hashCode = (hashCode * 397) ^ edex.edex_BestNr.GetHashCode();
                hashCode = (hashCode * 397) ^ edex.edex_mandant.GetHashCode();
                return hashCode;
            }
        }
    }
}
