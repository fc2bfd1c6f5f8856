/*
 * Writes the sender element as the given number followed by the constant code "14", for example
 * "number:14". An empty number still yields ":14", because only trailing blanks are dropped.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtSender : DatenElement
    {
        private const string _Iln = "14";
        /// <summary>
        /// Absender der Nachricht
        /// </summary>
        /// <param name="mansIlNummer"></param>
        public NachrichtSender(string mansIlNummer) : base()
        {
            _Elemente.Add(mansIlNummer);
            _Elemente.Add(_Iln);
        }
    }
}
