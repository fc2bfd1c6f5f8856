/*
 * Holds total qualifier codes for CNT segments in a type with a private constructor, so these four
 * static fields are its only values. The implicit string conversion lets them be passed straight
 * into a DatenElement, as NachrichtKontrolle does.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class SummenKennzeichner
    {
        private readonly string _Kennzeichner;
        private SummenKennzeichner(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }
        public static implicit operator string(SummenKennzeichner kennzeichner)
        {
            return kennzeichner.ToString();
        }

        public static SummenKennzeichner AnzahlnachrichtBestellpositionen = new SummenKennzeichner("42");

        /// <summary>
        /// This Bestellmenge is separate from MengenTypKennzeichner.Bestellmenge and carries a
        /// different code.
        /// </summary>
        public static SummenKennzeichner Bestellmenge = new SummenKennzeichner("57");

        public static SummenKennzeichner GesamtMenge = new SummenKennzeichner("1");
        public static SummenKennzeichner AnzahlPositionen = new SummenKennzeichner("2");
    }
}
