/*
 * Describes one semicolon-separated BTE DESADV header line for the FileHelpers library, which maps
 * the fields in declaration order. These are key, name, receiver and sender, followed by two
 * optional fields for the original line and an error text. Blank lines are skipped and the four
 * main fields are trimmed on both sides. Equality and the hash code cover all six fields.
 */
using System;
using FileHelpers;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    [IgnoreEmptyLines]
    [DelimitedRecord(";")]
    public class BteDesAdvKopf : IStandardImportZeile, IEquatable<BteDesAdvKopf>
    {
        /// <summary>
        /// The first column; because the header parser only passes lines starting with "BTEDES;", a
        /// line such as "BTEDES;N;E;A" gives Schluessel "BTEDES".
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public string Schluessel;

        [FieldTrim(TrimMode.Both)]
        public string Name;

        /// <summary>
        /// Becomes the receiver GLN of the header record built by BteDadkErzeuger, and Absender
        /// becomes its creator GLN.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public string Empfaenger;

        [FieldTrim(TrimMode.Both)]
        public string Absender;

        /// <summary>
        /// Although private, this field is still mapped by FileHelpers as a record column;
        /// FieldOptional lets lines with only four columns parse, leaving it null.
        /// </summary>
        [FieldOptional]
        private string _Original;

        [FieldOptional]
        private string _Fehler;

        /// <summary>
        /// The properties expose the two optional fields, while the record layout stays defined by
        /// the fields themselves.
        /// </summary>
        public string Original { get { return _Original; } set { _Original = value; } }

        public string Fehler { get { return _Fehler; } set { _Fehler = value; } }

        public bool Equals(BteDesAdvKopf other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // All six fields are compared ordinally, so a difference in letter case makes two
            // records unequal.
            return string.Equals(Schluessel, other.Schluessel) && string.Equals(Name, other.Name) &&
                   string.Equals(Empfaenger, other.Empfaenger) && string.Equals(Absender, other.Absender) &&
                   string.Equals(_Original, other._Original) &&
                   string.Equals(_Fehler, other._Fehler);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact runtime type, so an instance of a subclass never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((BteDesAdvKopf) obj);
        }

        public override int GetHashCode()
        {
            // Combines the same six fields as Equals, counting null as 0, with 397 as the
            // multiplier between steps.
            int hashCode = (Schluessel != null ? Schluessel.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Empfaenger != null ? Empfaenger.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Absender != null ? Absender.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_Original != null ? _Original.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_Fehler != null ? _Fehler.GetHashCode() : 0);
            return hashCode;
        }
    }
}
