/*
 * Splits one EDIFACT segment's text into groups of elements or, for a UNA segment, reads the
 * service characters instead. The constructor trims the text and takes its first three characters
 * as the SegmentTyp. It then either fills the static separator properties or splits the text. The
 * static EscapeZeichen set by a UNA segment is shared with every later Segment and with
 * SegmentExtensions, so a UNA segment must be built before the data segments for escapes to take
 * effect.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ElvoNex.Tools;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class Segment
    {
        private readonly string _SegmentText;
        /// <summary>
        /// Shared by all instances and holding whichever pattern was built last: '+' while groups
        /// are split, ':' while elements are split.
        /// </summary>
        private static Regex _Regex;

        public static string ElementTrenner { get; set; }
        public static string GruppenTrenner { get; set; }
        public static string EscapeZeichen { get; set; }
        public static string SegmentendeZeichen { get; set; }
        public static string DezimalTrenner { get; set; }

        public SegmentTyp Typ { get; set; }
        /// <summary>
        /// The outer list holds the '+'-separated groups and each inner list the ':'-separated
        /// elements of one group; it stays empty for a UNA segment.
        /// </summary>
        public List<List<string>> Gruppen { get; set; }        

        public Segment(string segmentText)
        {
            if (string.IsNullOrEmpty(segmentText))
            {
                throw new InvalidDataException("Leeres Segment!");
            }

            _SegmentText = segmentText.Trim();

            Gruppen = new List<List<string>>();

            _SetzeSegmentTyp();

            if (Typ == SegmentTyp.UNA)
            {                
                _SetzeSegmentZeichen();
            }
            else
            {                
                _ErmittleDatensegmente();
            }
        }

        private void _SetzeSegmentTyp()
        {
            try
            {
                // If the text has fewer than three characters or does not start with a SegmentTyp
                // name, Substring or Enum.Parse throws. The error is only logged, Typ keeps its
                // default value, and construction continues.
                var typ = _SegmentText.Substring(0, 3);
                Typ = (SegmentTyp)System.Enum.Parse(typeof(SegmentTyp), typ);
            }
            catch (System.Exception fehler)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "SegmentTyp nicht vorhanden!: " + _SegmentText, "Import", "Edifact", fehler);
            }
        }
    
        private void _SetzeSegmentZeichen()
        {
            // Expects "UNA" plus six characters, e.g. "UNA:+.? '": index 3 ':' goes to
            // ElementTrenner, index 4 '+' to GruppenTrenner, index 5 '.' to DezimalTrenner, index
            // 6 '?' to EscapeZeichen, and index 8 ''' to SegmentendeZeichen; index 7 is not read.
            if (_SegmentText.Length != 9)
            {
                throw new DataException("UNA - Segment fehlerhaft : " + _SegmentText);
            }

            ElementTrenner = _SegmentText.Substring(3, 1);
            GruppenTrenner = _SegmentText.Substring(4, 1);
            DezimalTrenner = _SegmentText.Substring(5, 1);
            EscapeZeichen = _SegmentText.Substring(6, 1);
            SegmentendeZeichen = _SegmentText.Substring(8, 1);
        }
        
        private void _ErmittleDatensegmente()
        {
            _Regex = _ErzeugeRegex("+");

            var gruppenTexte = _ErmittleGruppentexte();

            // The pattern may only be switched after the group texts exist, because _ErzeugeGruppe
            // reads the static _Regex instead of taking it as a parameter.
            _Regex = _ErzeugeRegex(":");

            foreach (var teilString in gruppenTexte)
            {
                Gruppen.Add(_ErzeugeGruppe(teilString));            
            }
        }

        private IEnumerable<string> _ErmittleGruppentexte()
        {        
            var text = _ErmittleTextOhneAbschluss();
            // Doubled escape characters become a placeholder before splitting, so in "A??+B" the
            // '+' is no longer preceded by '?' and still splits; _ErsetzeEscapeZeichen turns the
            // placeholder back into one escape character.
            text = text.TauscheDoppeltesEscapezeichenAus();
            
            return _Regex.Split(text).ToList();
        }

        private string _ErmittleTextOhneAbschluss()
        {
            // Removes one trailing apostrophe only when it is the last character; this check uses
            // the apostrophe literal, independent of SegmentendeZeichen.
            return _SegmentText.LastIndexOf('\'') == (_SegmentText.Length - 1) ? _SegmentText.Remove(_SegmentText.Length - 1, 1) : _SegmentText;
        }

        private static List<string> _ErzeugeGruppe(string s)
        {
            var werte = _Regex.Split(s).ToList();
            return _ErsetzeEscapeZeichen(werte);
        }

        private static Regex _ErzeugeRegex(string zeichen)
        {
            string regexString;

            // Without an escape character the pattern is just the escaped separator, e.g. "\+".
            // With '?' it becomes "(?<!\?)\+" or "(?<!\?):", a negative lookbehind, so "?+" and
            // "?:" do not split.
            if (string.IsNullOrEmpty(EscapeZeichen))
            {
                regexString = $@"\{zeichen}";
            }
            else
            {
                if (zeichen == "+")
                {
                    zeichen = @"\+";
                }

                regexString = $@"(?<!{Regex.Escape(EscapeZeichen)}){zeichen}";
            }

            return new Regex(regexString);
        }

        private static List<string> _ErsetzeEscapeZeichen(List<string> gruppenTexte)
        {
            // Every remaining escape character is removed first, so "?:" becomes ":"; then each
            // placeholder becomes one escape character, e.g. "A_<ESC>_B?:C" ends as "A?B:C".
            return gruppenTexte.Select(text => text.EntferneEscapezeichen().SetzeEscapezeichenWiederEin()).ToList();
        }
        
        public string ErmittleWert(int gruppe, int element)
        {
            // Indices past the end return null instead of throwing, so values missing from a
            // shorter segment read as null.
            if (gruppe >= Gruppen.Count)
            {
                return null;
            }

            var gruppenText = Gruppen[gruppe];
            if (element >= gruppenText.Count)
            {
                return null;
            }

            return gruppenText[element];
        }

        public override string ToString()
        {
            return _SegmentText;
        }

        public override bool Equals(object obj)
        {           
            // The cast in _PruefeObDieTypenUebereinstimmen is reached only after obj is known to
            // be a Segment. Equality needs the same Typ, the other text starting with this Typ's
            // name, and equal trimmed text.
            if (ReferenceEquals(null, obj) || !(obj is Segment) || !_PruefeObTypUndSegmenttextZueinanderPassen(obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Distinct instances with matching content are equal only when obj is exactly Segment,
            // not a subclass.
            return obj.GetType() == typeof(Segment);
        }

        private bool _PruefeObTypUndSegmenttextZueinanderPassen(object obj)
        {
            return _PruefeObDerTypMitDenErsten3ZeichenDesSegmenttextesUebereinstimmt(obj) && _PruefeObDieTypenUebereinstimmen(obj) && _PruefeObDieSegmentTexteUebereinstimmen(obj);
        }

        private bool _PruefeObDerTypMitDenErsten3ZeichenDesSegmenttextesUebereinstimmt(object obj)
        {
            return obj.ToString().Length >= 3 && Typ.ToString() == obj.ToString().Substring(0, 3);
        }

        private bool _PruefeObDieTypenUebereinstimmen(object obj)
        {
            return Typ == ((Segment) obj).Typ;
        }

        private bool _PruefeObDieSegmentTexteUebereinstimmen(object obj)
        {
            return _SegmentText.Trim() == obj.ToString().Trim();
        }
                
        public override int GetHashCode()
        {
            // Unchecked lets the multiply-and-XOR combination of the text hash and Typ wrap on
            // overflow instead of throwing.
            unchecked
            {
                var hashCode = (_SegmentText != null ? _SegmentText.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Typ.GetHashCode();
                return hashCode;
            }
        }
    }
}
