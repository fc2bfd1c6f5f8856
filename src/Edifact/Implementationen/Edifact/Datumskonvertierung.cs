/*
 * Turns EDIFACT date and time strings into a DateTime. Both Konvertiere overloads reset the shared
 * fields and store the raw strings, the second one choosing them by format code. _ErmittleDatum
 * then splits out year, month and day, and optionally hours, minutes and seconds, and builds the
 * result. All intermediate values live in static fields shared by every caller, so one conversion
 * must finish before another starts.
 */
using System;

namespace ElvoNex.Implementationen.Edifact
{
    public class Datumskonvertierung
    {
        private static int _Jahr;
        private static int _Monat;
        private static int _Tag;
        private static int _Stunden;
        private static int _Minuten;
        private static int _Sekunden;
        private static int _Datumslaenge;
        private static string _DatumsWert;
        private static string _ZeitWert;
        private static DateTime _Datum;

        public static DateTime Konvertiere(string datum, string zeit)
        {
            _SetzeDatumZurueck();
            _SpeichereParameter(datum, zeit);
            _ErmittleDatum();
            return _Datum;
        }

        /// <summary>
        /// Only format codes 102, 203 and 718 are accepted; any other code throws
        /// InvalidDataException before any parsing.
        /// </summary>
        public static DateTime Konvertiere(string datumsWert, int datumsFormat)
        {
            _SetzeDatumZurueck();
            _LegeDieWerteFuerDieKonvertierungFest(datumsWert, datumsFormat);
            _ErmittleDatum();
            return _Datum;
        }

        private static void _SetzeDatumZurueck()
        {
            _Jahr = 0;
            _Monat = 0;
            _Tag = 0;
            _Stunden = 0;
            _Minuten = 0;
            _Sekunden = 0;
            _DatumsWert = string.Empty;
            _ZeitWert = string.Empty;
        }

        private static void _SpeichereParameter(string datum, string zeit)
        {
            _DatumsWert = datum;
            _ZeitWert = zeit;
        }

        private static void _LegeDieWerteFuerDieKonvertierungFest(string datumsWert, int datumsFormat)
        {
            switch (datumsFormat)
            {
                case 102:
                    _DatumsWert = datumsWert;
                    break;
                // For 203 the value must be at least twelve characters long, and characters 9 to
                // 12 are taken as the HHMM time.
                case 203:
                    _DatumsWert = datumsWert;
                    _PruefeUhrzeitLaenge();
                    _ZeitWert = _DatumsWert.Substring(8, 4);
                    break;
                case 718:
                    _DatumsWert = datumsWert;
                    break;
                default:
                    throw new System.IO.InvalidDataException("DatumsFormat fehlerhaft : " + datumsFormat);
            }
        }

        private static void _PruefeUhrzeitLaenge()
        {
            if (_DatumsWert.Length < 12)
            {
                throw new System.IO.InvalidDataException("DatumsZeit fehlerhaft : " + _DatumsWert);
            }
        }

        private static void _ErmittleDatum()
        {
            _ErmittleDatumsAnteil();
            _ErmittleZeitAnteil();

            _WandleDatumUndZeit();
        }

        private static void _ErmittleDatumsAnteil()
        {
            _ErmittleDatumslaenge();

            // A one-character value, or eight zeros, means today's date. Only the one-character
            // case also skips the time, because that check looks at _Datumslaenge.
            if (_Datumslaenge == 0 || _DatumsWert == "00000000")
            {
                _SetzeDatumAufHeute();
                return;
            }
            // The year takes the 2 or 4 leading digits, and month and day the next 2 each; a
            // two-digit year gets 2000 added. Unparsable digits leave 0, and a year, month or day
            // of 0 makes the DateTime constructor throw ArgumentOutOfRangeException.
            int.TryParse(_DatumsWert.Substring(0, _Datumslaenge), out _Jahr);
            if (_Jahr < 100) { _Jahr += 2000; }
            int.TryParse(_DatumsWert.Substring(_Datumslaenge, 2), out _Monat);
            int.TryParse(_DatumsWert.Substring(_Datumslaenge + 2, 2), out _Tag);
        }

        private static void _SetzeDatumAufHeute()
        {
            _Jahr = DateTime.Now.Year;
            _Monat = DateTime.Now.Month;
            _Tag = DateTime.Now.Day;
        }

        private static void _ErmittleDatumslaenge()
        {
            _Datumslaenge = 0;
            // The length decides the layout: 6 is YYMMDD and 8 is CCYYMMDD. Lengths 12 and 17
            // start with CCYYMMDD, and the date part ignores the characters after it. Any other
            // length throws InvalidDataException.
            switch (_DatumsWert.Length)
            {
                case 06:
                    _Datumslaenge = 2;
                    break;
                case 08:
                    _Datumslaenge = 4;
                    break;
                case 12:
                case 17:
                    _Datumslaenge = 4;
                    break;
                case 01:
                    break;
                default:
                    throw new System.IO.InvalidDataException("Datum fehlerhaft : " + _DatumsWert); 
            }
        }

        private static void _ErmittleZeitAnteil()
        {
            if (string.IsNullOrEmpty(_ZeitWert) || _Datumslaenge == 0)
            {
                return;
            }
            // Expects at least four characters of HHMM. A six-character value also supplies
            // seconds; any other length leaves the seconds at 0.
            int.TryParse(_ZeitWert.Substring(0, 2), out _Stunden);
            int.TryParse(_ZeitWert.Substring(2, 2), out _Minuten);
            if (_ZeitWert.Length == 6)
            {
                int.TryParse(_ZeitWert.Substring(4, 2), out _Sekunden);
            }
            else
            {
                _Sekunden = 0;
            }
        }

        private static void _WandleDatumUndZeit()
        {
            // Out-of-range parts such as hour 25 make the constructor throw, since no earlier step
            // checks ranges.
            _Datum = new DateTime(_Jahr, _Monat, _Tag, _Stunden, _Minuten, _Sekunden);
        }
    }
}
