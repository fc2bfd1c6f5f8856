/*
 * Writes the recipient element as the given GLN followed by the constant code "14", for example
 * "GLN:14". An empty GLN still yields ":14", because only trailing blanks are dropped.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtEmpfaenger : DatenElement
    {
        private const string _Iln = "14";

        /// <summary>
        /// Empfänger der Nachricht
        /// </summary>
        /// <param name="empfaengerGln"></param>
        public NachrichtEmpfaenger(string empfaengerGln) : base()
        {
            _Elemente.Add(empfaengerGln);
            _Elemente.Add(_Iln);
        }
    }
}
