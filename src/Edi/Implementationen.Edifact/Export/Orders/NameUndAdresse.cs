/*
 * Builds an EDIFACT NAD segment from a party function element and a party ID element. The ID
 * element is made of the ID, an empty string and _EanInternational.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NameUndAdresse : Segment
    {
        private const string _EanInternational = "9";
        public NameUndAdresse(ParteiFunktionKennzeichner kennzeichner, string parteiIdenifizierer)
            : base("NAD")
        {
            _Elemente.Add(new DatenElement(kennzeichner));
            _Elemente.Add(new DatenElement(parteiIdenifizierer, string.Empty, _EanInternational));
        }
    }
}
