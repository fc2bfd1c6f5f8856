/*
 * Stores a GLN from a name-and-address segment in one of seven head fields of the order response,
 * chosen by the party qualifier read alongside it. The chosen field name goes into the shared
 * _EdifactDaten.Tabellenfeld. RffWandler reads "ordk_gln_lieferant" and "ordk_gln_kunde" from it
 * to decide where a following CT contract number belongs. The head is written regardless of
 * KopfWirdGewandelt.
 */
using System.IO;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Nad-Segment die Orders-Response zusammen.
    /// </summary>
    public class NadWandler : OrdRspSegmentWandlerBasis
    {
        /// <summary>
        /// _GlnTyp is the qualifier, such as "SU" or "BY", that selects the head field; _Gln is the
        /// number stored in that field.
        /// </summary>
        private string _GlnTyp;
        private string _Gln;

        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieBenoetigtenWerteAusDemSegment();
            _SpeichereDieGlnInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _LiesDieBenoetigtenWerteAusDemSegment()
        {
            _GlnTyp     = _Segment.ErmittleWert(_SegmentPositionen.NadGlnTyp.Gruppe,
                                                _SegmentPositionen.NadGlnTyp.Element);
            _Gln        = _Segment.ErmittleWert(_SegmentPositionen.NadGln.Gruppe,
                                                _SegmentPositionen.NadGln.Element);
        }
        #endregion

        /// <summary>
        /// Trägt die Gln im Ordrsp-Kopf ein.
        /// </summary>
        private void _SpeichereDieGlnInDerOrdRsp()
        {
            // The match is exact and case-sensitive, so "su" falls to the default; a null
            // qualifier also reaches the default.
            switch(_GlnTyp)
            {
                case "SU":
                    _Kopf.ordk_gln_lieferant            = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_lieferant";
                    break;
                case "BY":
                    _Kopf.ordk_gln_kunde                = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_kunde";
                    break;
                case "DP":
                    _Kopf.ordk_gln_lieferort            = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_lieferort";
                    break;
                case "IV":
                    _Kopf.ordk_gln_rechnungsempfaenger  = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_rechnungsempfaenger";
                    break;
                case "UC":
                    _Kopf.ordk_gln_warenempfaenger      = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_warenempfaenger";
                    break;
                case "AB":
                    _Kopf.ordk_gln_verbundgruppe        = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_verbundgruppe";
                    break;
                case "CPE":
                    _Kopf.ordk_gln_zentralregulierung   = _Gln;
                    _EdifactDaten.Tabellenfeld          = "ordk_gln_zentralregulierung";
                    break;
                default:
                    // An unknown qualifier only logs a warning with the user id from the server
                    // parameters. The GLN is discarded and Tabellenfeld keeps the value set by the
                    // previous segment, so a following CT reference sees that earlier value.
                    InvalidDataException fehler = new InvalidDataException("GlnTyp im Nad-Segment fehlerhaft : "
                                                                           + _GlnTyp);
                    LogSchreiber.SchreibeException(LogLevel.Warning, fehler, _EdifactDaten.ServerParameter.UserId, "IPOS");
                    break;
            }
        }
    }
}
