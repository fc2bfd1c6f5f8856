/*
 * Builds a composite EDIFACT element: the base class first drops trailing blank parts, then each
 * remaining part is escaped with "?" and the parts are joined with ":".
 */
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class DatenElement : EdiElement<string>
    {
        public DatenElement(params string[] elemente) : base(":", elemente)
        {
        }

        protected override bool _IstElementLeer(string element)
        {
            return string.IsNullOrWhiteSpace(element);
        }

        protected override IEnumerable<string> _KonvertiereListeInListeVonStrings(IEnumerable<string> liste)
        {
            return liste.Select(_ElementMitMaskiertenEdiSonderzeichen());
        }

        private static System.Func<string, string> _ElementMitMaskiertenEdiSonderzeichen()
        {
            // "?" is doubled first so the escape marks added afterwards are not doubled again:
            // "a?b+c" becomes "a??b?+c". Blank values pass unchanged.
            return x => string.IsNullOrWhiteSpace(x) ? x : x.Replace("?", "??").Replace("+", "?+").Replace(":", "?:").Replace("'", "?'");
        }
    }
}
