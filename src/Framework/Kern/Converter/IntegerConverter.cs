/*
 * Parses like DecimalConverter, then rounds to a whole number away from zero, so with "0" places
 * "2,5" gives 3; writing still uses the base format.
 */
using System;

namespace ElvoNex.Basis.FileHelper.Converter
{
    public class IntegerConverter : global::GlobaleDefinitionen.DecimalConverter
    {
        public IntegerConverter(string nachkommastellen) : base(nachkommastellen)
        {
        }

        public override object StringToField(string from)
        {
            return (int)Math.Round(_LeseZahl(from), MidpointRounding.AwayFromZero);
        }
    }
}
