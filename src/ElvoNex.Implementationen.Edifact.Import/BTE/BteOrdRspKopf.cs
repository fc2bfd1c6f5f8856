/*
 * Maps the head line of a semicolon-separated BTE order response file onto fields and gives it
 * value equality. FileHelpers reads columns in field declaration order and trims each text value,
 * so Schluessel is column one and Absender column four. The two optional private fields pick up
 * extra trailing columns when they are present.
 */
using FileHelpers;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    /// <summary>
    /// Blank lines in the file are skipped instead of producing an empty record.
    /// </summary>
    [IgnoreEmptyLines]
    [DelimitedRecord(";")]
    public class BteOrdRspKopf : IStandardImportZeile
    {
        [FieldTrim(TrimMode.Both)]
        public string Schluessel;
        [FieldTrim(TrimMode.Both)]
        public string Name;
        [FieldTrim(TrimMode.Both)]
        public string Empfaenger;
        [FieldTrim(TrimMode.Both)]
        public string Absender;
        #region Interface
        /// <summary>
        /// Part of the IStandardImportZeile contract. Because it carries FieldOptional and sits
        /// after the four required columns, lines with only four columns still parse and leave it
        /// null.
        /// </summary>
        [FieldOptional]
        private string _Original;
        public string Original
        {
            get { return _Original; }
            set { _Original = value; }
        }

        [FieldOptional]
        private string _Fehler;
        public string Fehler
        {
            get { return _Fehler; }
            set { _Fehler = value; }
        }
        #endregion

        /// <summary>
        /// Compares all six fields ordinally, and two null values count as equal.
        /// </summary>
        protected bool Equals(BteOrdRspKopf other)
        {
            return string.Equals(_Fehler, other._Fehler)
                    && string.Equals(_Original, other._Original)
                    && string.Equals(Absender, other.Absender)
                    && string.Equals(Empfaenger, other.Empfaenger)
                    && string.Equals(Name, other.Name)
                    && string.Equals(Schluessel, other.Schluessel);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BteOrdRspKopf) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (_Fehler != null ? _Fehler.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (_Original != null ? _Original.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Absender != null ? Absender.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Empfaenger != null ? Empfaenger.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Schluessel != null ? Schluessel.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
