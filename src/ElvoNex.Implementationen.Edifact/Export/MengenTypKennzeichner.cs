/*
 * Wraps a quantity-type code in a type with a private constructor, so Bestellmenge is its only
 * value here. The implicit string conversion lets it be passed straight into a DatenElement, as
 * NachrichtMenge does.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class MengenTypKennzeichner
    {
        private readonly string _Kennzeichner;
        private MengenTypKennzeichner(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }
        public static implicit operator string(MengenTypKennzeichner kennzeichner)
        {
            return kennzeichner.ToString();
        }

        public static MengenTypKennzeichner Bestellmenge = new MengenTypKennzeichner("21");
    }
}
