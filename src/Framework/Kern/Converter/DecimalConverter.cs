/*
 * FileHelpers converter that reads decimals written with either a point or a comma, and writes
 * them back point-separated with a fixed number of decimals.
 */
using System;
using System.Globalization;
using FileHelpers;

namespace GlobaleDefinitionen
{
    public class DecimalConverter : ConverterBase
    {
        private readonly int _Nachkommastellen;

        public DecimalConverter() : this("2")
        {
        }

        public DecimalConverter(string nachkommastellen)
        {
            _Nachkommastellen = int.Parse(nachkommastellen, CultureInfo.InvariantCulture);
        }

        public override object StringToField(string from)
        {
            return _LeseZahl(from);
        }

        public override string FieldToString(object from)
        {
            // With 2 places, 1234.5 is written as "1234.50", with no thousands separator.
            return from == null ? string.Empty : Convert.ToDecimal(from).ToString("F" + _Nachkommastellen, CultureInfo.InvariantCulture);
        }

        protected decimal _LeseZahl(string text)
        {
            text = text.Trim();
            var punkt = text.LastIndexOf('.');
            var komma = text.LastIndexOf(',');
            if (punkt >= 0 && komma >= 0)
            {
                // The separator that appears last is the decimal one, and the other kind is
                // removed as thousands: "1.234,56" and "1,234.56" both become 1234.56, while a
                // lone comma as in "12,5" gives 12.5.
                text = text.Replace(punkt < komma ? "." : ",", string.Empty);
            }
            var wert = decimal.Parse(text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
            // Rounds away from zero, so 2.345 with two places gives 2.35.
            return Math.Round(wert, _Nachkommastellen, MidpointRounding.AwayFromZero);
        }
    }
}
