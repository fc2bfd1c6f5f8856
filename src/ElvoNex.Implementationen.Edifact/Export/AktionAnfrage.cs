/*
 * Holds an EDIFACT code string in a type with a private constructor, so the static KeineAktion
 * field is the only value the shown code creates. The implicit conversion lets it be passed
 * wherever a string element is expected.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <summary>
    /// EDIFACT-Kennzeichner für die Bestelll- und Preisbeschreibung (in der Order-Nachricht)
    /// </summary>
    public class AktionAnfrage
    {
        private readonly string _Kennzeichner;
        private AktionAnfrage(string kennzeichner)
        {
            _Kennzeichner = kennzeichner;
        }

        public override string ToString()
        {
            return _Kennzeichner;
        }
        public static implicit operator string(AktionAnfrage kennzeichner)
        {
            return kennzeichner.ToString();
        }

        public static AktionAnfrage KeineAktion = new AktionAnfrage("4");
    }
}
