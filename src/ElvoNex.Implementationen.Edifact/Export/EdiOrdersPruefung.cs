/*
 * Checks an EDI purchase order before it is sent, and returns any problems as one localized error
 * text. Validiere first sets the resource culture from the user's language, because every message
 * is read from _Resourcen afterwards. It then runs six checks, and each adds its lines to a shared
 * StringBuilder. If any line was written, a header naming the order number is put in front, the
 * whole text is logged at Error level under "IPOS", and the text is added to the returned
 * FehlerObjekt. A valid order gives an empty FehlerObjekt.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiOrdersPruefung : IBestellungPruefung
    {
        /// <summary>
        /// Shared by all checks. Its culture is reset on each Validiere call, so it reflects the
        /// language of the latest call.
        /// </summary>
        private readonly IWinWaResourcenManager _Resourcen;

        public EdiOrdersPruefung()
            : this(new WinWaResourcenManager())
        {
        }

        public EdiOrdersPruefung(IWinWaResourcenManager winWaResourcenManager)
        {
            _Resourcen = winWaResourcenManager;
        }


        public FehlerObjekt Validiere(ServerParameter parameter, EdiBestellung bestellung)
        {
            _InitialisiereResource(parameter);

            StringBuilder ausgabe = new StringBuilder();
            StringBuilder validierungsDetails = new StringBuilder();
            FehlerObjekt fehler = new FehlerObjekt();

            _PruefeBestellungUndFuegeFehlermeldungenAn(bestellung, validierungsDetails);

            // Any appended detail line makes the order invalid. No separate flag is kept.
            if (validierungsDetails.Length > 0)
            {
                // A space is added after the resource text before formatting. The detail lines
                // follow on the next line.
                ausgabe.AppendLine(string.Format(_Resourcen["DerAuftragFuerAuftragnummerXKannNichtDurchgefuehrtWerden"] + " ", bestellung.Auftragsnr()));
                ausgabe.Append(validierungsDetails.ToString());

                var logTextAusgabe = ausgabe.ToString();                
                // The text that is logged is the same text placed in the FehlerObjekt, so log and
                // caller see identical messages.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, logTextAusgabe, parameter.UserId, "IPOS");
                fehler.Add(logTextAusgabe);
            }


            return fehler;
        }

        private void _InitialisiereResource(ServerParameter parameter)
        {
            _Resourcen.SetzeKulturAusSprache(parameter.Sprache);
        }

        private void _PruefeBestellungUndFuegeFehlermeldungenAn(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            // The checks run in a fixed order, and their messages appear in that order. No check
            // stops the later ones.
            _MandantHatGln(bestellung, validierungsDetails);
            _LieferantHatGln(bestellung, validierungsDetails);
            _EsGibtKeineUnverteiltenDispos(bestellung, validierungsDetails);
            _AlleFilialenHabenEineGln(bestellung, validierungsDetails);
            _AlleArtikelHabenEineEan(bestellung, validierungsDetails);
            _EdemEmpfIstNichtNull(bestellung, validierungsDetails);
        }

        private void _MandantHatGln(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            if (String.IsNullOrWhiteSpace(bestellung.MansIlNummer()))
            {
                validierungsDetails.AppendLine(String.Format(_Resourcen["FuerMandantXIstKeineGLNHinterlegt"], bestellung.Mandant));
            }
        }

        private void _LieferantHatGln(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            if (String.IsNullOrWhiteSpace(bestellung.LiefIlNummer()))
            {
                validierungsDetails.AppendLine(String.Format(_Resourcen["FuerLieferantXIstKeineGLNHinterlegt"], bestellung.LiefKurz()));
            }
        }

        private void _AlleFilialenHabenEineGln(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            //  Liste aller Filialen mit fehlender GLN
            var filialen = bestellung.Positionen.Where(x => string.IsNullOrWhiteSpace(x.Fili.fili_ilnummer)).Select(y => new { y.Fili.fili_kurz }).Distinct();
            filialen.Each(y => validierungsDetails.AppendLine(string.Format(_Resourcen["FuerFilialeXIstKeineGLNHinterlegt"], y.fili_kurz)));
        }

        private void _EsGibtKeineUnverteiltenDispos(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            // Every match has fili_key_fili 0, so Distinct leaves at most one element. The message
            // is therefore written once, or not at all.
            var unverteilt = bestellung.Positionen.Where(x => x.Fili.fili_key_fili == 0)
                                                  .Select(y => new { y.Fili.fili_key_fili })
                                                  .Distinct();

            unverteilt.Each(y => validierungsDetails.AppendLine(_Resourcen["DieBestellungEnthaeltUnverteilteDispos"]));
        }

        private void _AlleArtikelHabenEineEan(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            //  Liste aller Artikelgroessen mit fehlender EAN
            var artikel = bestellung.Positionen.Where(x => string.IsNullOrWhiteSpace(x.aean_ean13))
                                               .Select(y => new { y.Agru.agru_anr, y.Grps.grps_groesse })
                                               .Distinct();

            artikel.Each(z => validierungsDetails.AppendLine(string.Format(_Resourcen["FuerDenArtikelXInGroeßeYIstKeineEANHinterlegt"], z.agru_anr, z.grps_groesse)));
        }

        private void _EdemEmpfIstNichtNull(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            // The transfer type decides what must be configured. FTP needs the EdexEdem settings,
            // and any other type is treated as e-mail.
            if (bestellung.EdiAbrufartIstFtp())
            {
                _PruefeFtpEinstellung(bestellung, validierungsDetails);
            }
            else
            {                
                _PruefeEmailEinstellung(bestellung, validierungsDetails);    
            }
        }

        private void _PruefeFtpEinstellung(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            if (bestellung.EdexEdem() == null)
            {
                validierungsDetails.AppendLine(string.Format(_Resourcen["FuerLieferantXSindKeineFTPEinstellungenHinterlegt"], bestellung.LiefKurz()));                
            }
        }

        private void _PruefeEmailEinstellung(EdiBestellung bestellung, StringBuilder validierungsDetails)
        {
            // E-mail delivery needs both a sending account and a supplier address. If either is
            // missing, the same single message is written.
            if (bestellung.EdiEmailKonto() == null || string.IsNullOrWhiteSpace(bestellung.LiefEmail()))
            {
                validierungsDetails.AppendLine(string.Format(_Resourcen["KeineMailAdresseFuerLieferantHinterlegt"], bestellung.LiefKurz()));
            }
        }
    }
}
