/*
 * Contract building an Invoic from an InvoicFh and a file name.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public interface IInvoicAbbildungWandler
    {
        Invoic ErstelleInvoice(InvoicFh invoicFh, string dateiname);
    }
}
