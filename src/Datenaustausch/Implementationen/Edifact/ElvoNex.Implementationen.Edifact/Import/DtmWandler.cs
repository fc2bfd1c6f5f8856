/*
 * Turns one date segment into a date on the order-response head or on the current position. It
 * reads three raw values with _Segment.ErmittleWert and parses the function and format codes to
 * ints. It then converts the value with Datumskonvertierung and uses the function code to pick the
 * target field. Each branch records the filled field name in the shared
 * _EdifactDaten.Tabellenfeld. The function-171 branch reads that same value, so it depends on the
 * segment handled just before it having set the field. A function code that has no case throws
 * InvalidDataException.
 */
using System;
using System.IO;
using ElvoNex;
using ElvoNex.Tools;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Dtm-Segment die Orders-Response zusammen.
    /// </summary>
    public class DtmWandler : OrdRspSegmentWandlerBasis
    {
        #region Attribute

        /// <summary>
        /// Raw strings from the segment. _DatumsFunktion is kept for the error messages and
        /// _DatumsWert is the text that gets converted.
        /// </summary>
        private string _DatumsFunktion;
        private string _DatumsWert;
        private string _DatumsFormat;

        /// <summary>
        /// Parsed codes. A missing or non-numeric string leaves 0 because the TryParse result is
        /// ignored, and 0 matches no case below, so such a segment ends in an exception.
        /// </summary>
        private int _Funktion;
        private int _Format;

        private DateTime _Datum;

        #endregion

        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            // The order matters: conversion needs _Format, and the entry step needs both _Funktion
            // and _Datum.
            _BestimmeDieWerteAusDemSegment();
            _KonvertiereDasDatum();
            _TrageDasDatumInDerOrdRspEin();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _BestimmeDieWerteAusDemSegment()
        {
            _DatumsFunktion     = _Segment.ErmittleWert(_SegmentPositionen.DtmDatumsFunktion.Gruppe,
                                                          _SegmentPositionen.DtmDatumsFunktion.Element);

            _DatumsWert         = _Segment.ErmittleWert(_SegmentPositionen.DtmDatumsWert.Gruppe,
                                                          _SegmentPositionen.DtmDatumsWert.Element);

            _DatumsFormat       = _Segment.ErmittleWert(_SegmentPositionen.DtmDatumsFormat.Gruppe,
                                                          _SegmentPositionen.DtmDatumsFormat.Element);

            int.TryParse(_DatumsFunktion, out _Funktion);
            int.TryParse(_DatumsFormat, out _Format);
        }

        /// <summary>
        /// Konvertiert das im Segment gegebene Datum entsprechend des gegebenen Formates.
        /// </summary>
        private void _KonvertiereDasDatum()
        {
            try {
                _Datum = Datumskonvertierung.Konvertiere(_DatumsWert, _Format);
            }
            catch(Exception e)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, e.Message + " Datei: " + _Kopf.ordk_dateiname, "-1", "IPOS");
                // A date that cannot be converted is logged with the file name and replaced by the
                // current time, so the segment still fills its field instead of aborting the
                // import.
                _Datum = DateTime.Now;
            }
        }
        #endregion

        /// <summary>
        /// Trägt das Datum in der OrdRsp ein.
        /// </summary>
        private void _TrageDasDatumInDerOrdRspEin()
        {
            if (_EdifactDaten.KopfWirdGewandelt == true)
            {
                _TragDasDatumImKopfEin();
            }
            else
            {
                _TragDasDatumInDerPositionEin();
            }
        }

        /// <summary>
        /// Trägt das Datum im Ordk ein.
        /// </summary>
        private void _TragDasDatumImKopfEin()
        {
            // Example: function "137" with a valid value sets ordk_dokumentendatum and leaves
            // "ordk_dokumentendatum" in Tabellenfeld for the next segment.
            switch(_Funktion)
            {
                case 2:
                    _Kopf.ordk_liefertermin         = _Datum;
                    _EdifactDaten.Tabellenfeld      = "ordk_liefertermin";
                    break;
                case 63:
                    _Kopf.ordk_liefertermin_bis     = _Datum;
                    _EdifactDaten.Tabellenfeld      = "ordk_liefertermin_bis";
                    break;
                case 64:
                    _Kopf.ordk_liefertermin_von     = _Datum;
                    _EdifactDaten.Tabellenfeld      = "ordk_liefertermin_von";
                    break;
                case 137:
                    _Kopf.ordk_dokumentendatum      = _Datum;
                    _EdifactDaten.Tabellenfeld      = "ordk_dokumentendatum";
                    break;
                case 171:
                    // Function 171 has no fixed target; the field is chosen from the Tabellenfeld
                    // value left by the previous segment.
                    _BeachteBeiDerZuweisungDasVorangegangeneSegment();
                    break;
                default:
                    throw new InvalidDataException("DatumsArt im Dtm-Segment fehlerhaft : "
                                                    + _DatumsFunktion);
            }
        }


        /// <summary>
        /// Trägt das Datum in der Position ein.
        /// </summary>
        private void _TragDasDatumInDerPositionEin()
        {
            // On a position only function 2 is accepted; 63, 64, 137 or 171 throw here even though
            // they are valid for the head.
            switch(_Funktion)
            {
                case 2:
                    _Position.ordp_liefertermin     = _Datum;
                    _EdifactDaten.Tabellenfeld      = "ordp_liefertermin";
                    break;
                default:
                    throw new InvalidDataException("DatumsFunktion für Position ungültig : "
                                                    + _DatumsFunktion);
            }
        }

        /// <summary>
        /// Das vorangegangene Segment wird benötigt um das Referenzdatum
        /// dem richtigen Feld aus dem Kopf zuzuordnen.
        /// </summary>
        private void _BeachteBeiDerZuweisungDasVorangegangeneSegment()
        {
            // RffWandler leaves "ordk_auftragsnummer_haendler" for ON and
            // "ordk_auftragsnummer_lieferant" for VN, so a date that follows one of those
            // references becomes the matching order date.
            switch(_EdifactDaten.Tabellenfeld)
            {
                case "ordk_auftragsnummer_haendler":
                    _Kopf.ordk_auftragsdatum_haendler      = _Datum;
                    _EdifactDaten.Tabellenfeld             = "ordk_auftragsdatum_haendler";
                    break;
                case "ordk_auftragsnummer_lieferant":
                    _Kopf.ordk_auftragsdatum_lieferant     = _Datum;
                    _EdifactDaten.Tabellenfeld             = "ordk_auftragsdatum_lieferant";
                    break;
                default:
                     // Any other predecessor only logs a warning. The date is dropped and
                     // Tabellenfeld stays unchanged, unlike the throwing defaults above.
                     InvalidDataException fehler = new InvalidDataException("Es gibt kein gültiges vorangegangenes Segment. Das Referenzdatum kann nicht zugeordnet werden.");
                     LogSchreiber.SchreibeException(LogLevel.Warning, fehler, _EdifactDaten.ServerParameter.UserId, "IPOS");
                     break;
            }
        }
    }
}
