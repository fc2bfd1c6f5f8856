/*
 * Builds the document id from order number and branch, optionally followed by a running number,
 * all joined by "#": order "A1", branch 3 and running number 2 give "A1#3#2".
 */
namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class OrdersNachrichtDokumentId : DatenElement
    {
        public OrdersNachrichtDokumentId(string bkopAuftragsnr, decimal filiFili)
        {
            _Elemente.Add(string.Format("{0}#{1}", bkopAuftragsnr, filiFili));
        }

        public OrdersNachrichtDokumentId(string bkopAuftragsnr, decimal filiFili, short lfdnr)
        {
            _Elemente.Add(string.Format("{0}#{1}#{2}", bkopAuftragsnr, filiFili, lfdnr));
        }
    }
}
