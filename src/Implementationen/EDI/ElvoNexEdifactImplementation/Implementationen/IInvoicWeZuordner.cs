/*
 * Two WeiseZu overloads, one taking a list of InvRechnungsSchluesseln and one without it; both
 * return a FehlerObjekt.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen
{
    public interface IInvoicWeZuordner
    {
        FehlerObjekt WeiseZu(ServerParameter serverParameter, IList<InvRechnungsSchluesseln> schluesseln);

        FehlerObjekt WeiseZu(ServerParameter serverParameter);
    }
}
