using System;
using System.IO;
using ElvoNex;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Rff-Segment die Orders-Response zusammen.
    /// </summary>
    public class RffWandler : OrdRspSegmentWandlerBasis
    {

        #region Attribute
        /// <summary>
        /// The tags only count when they stand at the start of the ON value, alone or one directly
        /// after the other.
        /// </summary>
        private const string _TagAuftragVorlaeufig = "MM-";      // Auftrag ist vorläufig
        private const string _TagNosAktiv          = "NOS_BMI_INIT"; // NOS aktiv
        private const string _TagNosFirstFill      = "FFO"; // NOS First Fill
        protected string _ReferenzArt;
        protected string _ReferenzWert;
        /// <summary>
        /// Positions are IndexOf results in the upper-cased ON value; -1 means the tag is absent.
        /// </summary>
        private int _PosAuftragVorlaeufig;
        private int _PosNosAktiv;
        #endregion

        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _BestimmeDieWerteAusDemSegment();

            _SpeicherDieReferenzInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _BestimmeDieWerteAusDemSegment()
        {
            _ReferenzArt     = _Segment.ErmittleWert(_SegmentPositionen.RffReferenzArt.Gruppe,
                                                     _SegmentPositionen.RffReferenzArt.Element);

            _ReferenzWert    = _Segment.ErmittleWert(_SegmentPositionen.RffReferenzWert.Gruppe,
                                                     _SegmentPositionen.RffReferenzWert.Element);
        }

        /// <summary>
        /// Speichert die übergebene Referenz in der OrdRsp
        /// </summary>
        private void _SpeicherDieReferenzInDerOrdRsp()
        {
            if (_EdifactDaten.KopfWirdGewandelt == true)
            {
                _TragDieReferenzImKopfEin();
            }
                else
            {
                _TragDieReferenzInDerPositionEin();
            }
        }


        /// <summary>
        /// Trägt die Referenz in der Position ein.
        /// </summary>
        private void _TragDieReferenzInDerPositionEin()
        {
            // Positions accept only PL. Any other type is logged as a warning and skipped, and
            // Tabellenfeld is left unchanged.
            if(_ReferenzArt != "PL")
            {
                InvalidDataException ex =  new InvalidDataException("ReferenzArt für Position ungültig : "
                                                             + _ReferenzArt);
                LogSchreiber.SchreibeException(LogLevel.Warning, ex, _EdifactDaten.ServerParameter.UserId, "IPOS");
                return;
            }

            _Position.ordp_katalognr    = _ReferenzWert;
            _EdifactDaten.Tabellenfeld  = "ordp_katalognr";
        }


        /// <summary>
        /// Trägt die Referenz in den Kopf ein.
        /// </summary>
        private void _TragDieReferenzImKopfEin()
        {
            switch(_ReferenzArt)
            {
                case "CU":
                    // Once ordk_nos_aktiv is true it is never reset here. Otherwise it becomes
                    // true only if the whole value equals FFO, case-insensitively.
                    _Kopf.ordk_nos_aktiv = _Kopf.ordk_nos_aktiv ? _Kopf.ordk_nos_aktiv : _IstFirstFillTagGesetzt();
                    _EdifactDaten.Tabellenfeld  = "ordk_nos_aktiv";
                    break;
                case "ON":
                    // The flags and tag positions must be set before the order number is cut,
                    // because _AuftragsnummerHaendlerSetzen reads all of them.
                    _ErmittleObVorlaeufigerauftragUndOderNosaktiv();
                    _AuftragsnummerHaendlerSetzen();
                    // This Tabellenfeld lets a following DTM 171 write
                    // ordk_auftragsdatum_haendler.
                    _EdifactDaten.Tabellenfeld  = "ordk_auftragsnummer_haendler";
                    break;

                case "VN":
                    _Kopf.ordk_auftragsnummer_lieferant = _ReferenzWert;
                    // This Tabellenfeld lets a following DTM 171 write
                    // ordk_auftragsdatum_lieferant.
                    _EdifactDaten.Tabellenfeld  = "ordk_auftragsnummer_lieferant";
                    break;
                case "CT":
                    // CT depends on the preceding NAD segment, which records whether the supplier
                    // or the customer GLN came last.
                    _TragDieVertragnummerImKopfEin();
                    break;
                 case "IT":
                     _Kopf.ordk_interne_kundennummer = _ReferenzWert;
                     _EdifactDaten.Tabellenfeld  = "ordk_interne_kundennummer";
                     break;
                case "PL":
                    _Kopf.ordk_katalognr            = _ReferenzWert;
                    _EdifactDaten.Tabellenfeld      = "ordk_katalognr";
                    break;
                default:
                    InvalidDataException ex = new InvalidDataException("ReferenzArt im Rff-Segment fehlerhaft : "
                                                          + _ReferenzArt);
                    LogSchreiber.SchreibeException(LogLevel.Warning, ex, _EdifactDaten.ServerParameter.UserId, "IPOS");
                    break;
            }
        }

        /// <summary>
        /// Trägt die Vertragsnummer im Kopf ein.
        /// </summary>
        private void _TragDieVertragnummerImKopfEin()
        {
            // For any other previous field the contract number is dropped with a warning, and
            // Tabellenfeld stays unchanged.
            switch(_EdifactDaten.Tabellenfeld)
            {
                case "ordk_gln_lieferant":
                    _Kopf.ordk_vertragsnummer_lieferant          = _ReferenzWert;
                    _EdifactDaten.Tabellenfeld                   = "ordk_vertragsnummer_lieferant";
                    break;
                case "ordk_gln_kunde":
                    _Kopf.ordk_vertragsnummer_haendler           = _ReferenzWert;
                    _EdifactDaten.Tabellenfeld                   = "ordk_vertragsnummer_haendler";
                    break;
                default:
                    InvalidDataException ex = new InvalidDataException("Vertragsnummer im Rff-Segment kann nicht zugeordnet werden : "
                                                          + _EdifactDaten.Tabellenfeld);
                     LogSchreiber.SchreibeException(LogLevel.Warning, ex, _EdifactDaten.ServerParameter.UserId, "IPOS");
                     break;
            }
        }

        /// <summary>
        /// Prüft ob im Referenz-Wert die Tags "Auftrag vorläufig" bzw. "NOS aktiv" gesetzt sind.
        /// Im positivem Fall werden die entsprechenden DB-Felder gesetzt.
        /// </summary>
        private void _ErmittleObVorlaeufigerauftragUndOderNosaktiv()
        {
            // Upper-casing makes the tag search case-insensitive. The order number itself is later
            // cut from the unchanged _ReferenzWert.
            var refUpper = _ReferenzWert.ToUpper();
            _PosAuftragVorlaeufig   = refUpper.IndexOf(_TagAuftragVorlaeufig, StringComparison.Ordinal);
            _PosNosAktiv            = refUpper.IndexOf(_TagNosAktiv, StringComparison.Ordinal);

            // If neither tag is at position 0, only ordk_vorl_auftrag is cleared. ordk_nos_aktiv
            // keeps its earlier value.
            if(_PruefeObEinesDerTagsVornSteht())
            {
                _PruefeUndSetzeFelderAnhandPositionUndTaglaenge();
            }
            else
            {
                _SetzeVorlaeufigenAuftragZurueck();
            }
        }

        /// <summary>
        /// Prüft Vorhandensein des Tags Auftrag vorläufig und/oder NOS aktiv und setzt
        /// die Auftragsnummer händler anhand der vorhandenden Tags.
        /// </summary>
        private void _AuftragsnummerHaendlerSetzen()
        {
            // The branches are tried in order. Each Substring call relies on its tags really
            // standing at the front, so the cut length is always within the string.
            if(_PruefeObBeideTagsAktiviertUndKorrektPositioniert())
            {
                _SetzenDerAuftragsnummerUnterBeruecksichtigungVonAuftragVorlaeufigUndNosAktiv();
            }
            else if(   _PruefeObNurAuftragVorlaeufigTagsAktiviertUndKorrektPositioniert())
            {
                _SetzenDerAuftragsnummerUnterBeruecksichtigungVonAuftragVorlaeufig();
            }
            else if (_PruefeObNurNosAktivTagsAktiviertUndKorrektPositioniert())
            {
                _SetzenDerAuftragsnummerUnterBeruecksichtigungVonNosAktiv();
            }
            else if (_WennDerAuftragVorlaeufigIstUndNosBereitsAktivWarUndNichtZurueckgesetztWerdenDarf())
            {
                _SetzenDerAuftragsnummerUnterBeruecksichtigungVonAuftragVorlaeufig();
            }
            else
            {
                // If no tag is in a valid place, the value is taken unchanged, e.g. "4711" or
                // "X-MM-4711".
                _Kopf.ordk_auftragsnummer_haendler = _ReferenzWert;
            }
        }
        /// <summary>
        /// Prüft die Positions-Variablen auf gültige Position (ganz vorne oder direkt hinter
        /// dem anderen Tag) und setzt im positiven Fall die Kopf-Felder.
        /// </summary>
        private void _PruefeUndSetzeFelderAnhandPositionUndTaglaenge()
        {
            // MM- counts at position 0 or directly after NOS_BMI_INIT (position 12). For
            // "NOS_BMI_INITMM-4711" MM- is at 12, so this gives true.
            _Kopf.ordk_vorl_auftrag     = _PosAuftragVorlaeufig == 0 || _PosAuftragVorlaeufig == _TagNosAktiv.Length;
            // NOS stays active once set. Otherwise the tag position decides.
            _Kopf.ordk_nos_aktiv        = _Kopf.ordk_nos_aktiv ? _Kopf.ordk_nos_aktiv : _IstNosAktivGesetzt();
        }

        /// <summary>
        /// Überprüft ob der Quellstring dem Tag FFO entspricht.
        /// </summary>
        /// <returns>true=Tag vorhanden; sonst false</returns>
        private bool _IstFirstFillTagGesetzt()
        {
            return (_ReferenzWert.ToUpper().Equals(_TagNosFirstFill));
        }

        /// <summary>
        /// Überprüft ob das Tag NOS aktiv im Quellstring anhand der Positionsvariable aktiv ist.
        /// </summary>
        /// <returns>true = Tag ist aktiv; sonst false</returns>
        private bool _IstNosAktivGesetzt()
        {
            // NOS_BMI_INIT counts at position 0 or directly after MM- (position 3). For
            // "MM-NOS_BMI_INIT4711" it is at 3.
            return (_PosNosAktiv == 0 || _PosNosAktiv == _TagAuftragVorlaeufig.Length);
        }


        /// <summary>
        /// Prüft ob eines der nachfolgenden Tags am Anfang des QuellString vorhanden ist.
        /// MM- --> Auftrag vorläufig
        /// NOS_BMI_INIT --> NOS aktiv
        /// </summary>
        /// <returns>true wenn die Position 0 ist - sonst false</returns>
        private bool _PruefeObEinesDerTagsVornSteht()
        {
            return _PosAuftragVorlaeufig == 0 || _PosNosAktiv == 0;
        }

        /// <summary>
        /// Prüft ob der übergebene Quellstring beide Tags (Auftrag vorläufig (MM-) und NOS_aktiv (NOS_BMI_INIT)) beinhaltet.
        /// Falls beide Tags enthalten sind, muss ein Tag ganz am Anfang stehen und das andere direkt dahinter.
        /// </summary>
        /// <returns>True falls beide Tags enthalten sind und eins davon ganz am Anfang steht sowie das andere dahinter</returns>
        private bool _PruefeObBeideTagsAktiviertUndKorrektPositioniert()
        {
            // Both flags must be set and the tags must be adjacent in either order.
            // "MM-NOS_BMI_INIT4711" and "NOS_BMI_INITMM-4711" both pass.
            return (( _Kopf.ordk_vorl_auftrag && _Kopf.ordk_nos_aktiv) && _PruefeObEinesDerTagsVornSteht())
                                            && ((_PosAuftragVorlaeufig == 0)? _PosNosAktiv == _TagAuftragVorlaeufig.Length    // Auftrag vorläufig ganz vorne
                                            : _PosAuftragVorlaeufig == _TagNosAktiv.Length);              // NOS aktiv
        }

        /// <summary>
        /// Prüft ob der  übergebene QuellString nur "Auftrag vorläufig" (MM-)  enthält
        /// Falls das Flag gesetzt ist, muss das Tag MM- ganz vorne stehen.
        /// </summary>
        /// <returns>True falls nur Auftrag vorläufig enthalten ist und vorne steht.</returns>
        private bool _PruefeObNurAuftragVorlaeufigTagsAktiviertUndKorrektPositioniert()
        {
              // ordk_nos_aktiv can still be true from an earlier segment even when the tag is
              // missing here. That case is handled by the fourth branch instead.
              return !_Kopf.ordk_nos_aktiv && _Kopf.ordk_vorl_auftrag
                                           && _PosAuftragVorlaeufig == 0;
        }

        /// <summary>
        /// Prüft ob der übergebene QuellString nur "NOS_aktiv" (NOS_BMI_INIT) enthält.
        /// Falls das Flag gesetzt ist, muss das Tag NOS_BMI_INIT ganz vorne stehen.
        /// </summary>
        /// <returns>True falls nur NOS_aktiv enthalten ist und vorne steht.</returns>
        private bool _PruefeObNurNosAktivTagsAktiviertUndKorrektPositioniert()
        {
            return !_Kopf.ordk_vorl_auftrag && _Kopf.ordk_nos_aktiv
                                            && _PosNosAktiv == 0;
        }

        /// <summary>
        /// Setzt den Auftrag vorläufig wieder zurück ( auf false)
        /// </summary>
        private void _SetzeVorlaeufigenAuftragZurueck()
        {
            _Kopf.ordk_vorl_auftrag = false;
        }

        /// <summary>
        /// Setzt die Auftragsnummer unter Berücksichtigung des Tags NOS aktiv
        /// </summary>
        private void _SetzenDerAuftragsnummerUnterBeruecksichtigungVonNosAktiv()
        {
            // Removes the 12-character prefix: "NOS_BMI_INIT4711" gives "4711".
            _Kopf.ordk_auftragsnummer_haendler = _ReferenzWert.Substring(_TagNosAktiv.Length);
        }

        /// <summary>
        /// Setzt die Auftragsnummer unter Berücksichtigung des Tags Auftrag vorläufig
        /// </summary>
        private void _SetzenDerAuftragsnummerUnterBeruecksichtigungVonAuftragVorlaeufig()
        {
            // Removes the 3-character prefix: "MM-4711" gives "4711".
            _Kopf.ordk_auftragsnummer_haendler = _ReferenzWert.Substring(_TagAuftragVorlaeufig.Length);
        }

        /// <summary>
        /// Setzt die Auftragsnummer unter Berücksichtigung der Tags NOS aktiv und Auftrag vorläufig
        /// </summary>
        private void _SetzenDerAuftragsnummerUnterBeruecksichtigungVonAuftragVorlaeufigUndNosAktiv()
        {
            // The combined length is 15 in either tag order: "MM-NOS_BMI_INIT4711" gives "4711".
            _Kopf.ordk_auftragsnummer_haendler = _ReferenzWert.Substring(_TagAuftragVorlaeufig.Length + _TagNosAktiv.Length);
        }

        /// <summary>
        /// Trifft zu, wenn der Auftrag vorläufig ist, NOS aber bereits aktiv war und nicht zurückgesetzt werden darf.
        /// </summary>
        /// <returns>true wenn der Auftrag vorläufig gesetzt ist, NOS aktiv ist und das Tag NOS aktiv fehlt, sonst false</returns>
        private bool _WennDerAuftragVorlaeufigIstUndNosBereitsAktivWarUndNichtZurueckgesetztWerdenDarf()
        {
            // This covers a value like "MM-4711" while NOS is still active from an earlier CU or
            // ON segment. Only MM- is removed.
            return _Kopf.ordk_nos_aktiv && _PosNosAktiv == -1
                                        && _Kopf.ordk_vorl_auftrag;
        }
        #endregion
    }
}
