/*
 * Message reference in one of three forms: a twelve-digit yyMMddHHmmss timestamp, or order number
 * and branch key joined by "#", optionally with a running number.
 */
using System.Threading;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class OrdersNachrichtReferenz : DatenElement
    {
        public OrdersNachrichtReferenz(System.DateTime aktuellesDatum)
        {
            _Elemente.Add(aktuellesDatum.ToString("yyMMddHHmmss"));
            // Every timestamp reference therefore delays its caller by more than one second.
            Thread.Sleep(1001); //1001 damit angehängte Datum immer eindeutig
        }

        public OrdersNachrichtReferenz(string bkopAuftragsnr, int keyFili)
        {
            _Elemente.Add(string.Format("{0}#{1}", bkopAuftragsnr, keyFili));
        }

        public OrdersNachrichtReferenz(string bkopAuftragsnr, int keyFili, short lfdnr)
        {
            _Elemente.Add(string.Format("{0}#{1}#{2}", bkopAuftragsnr, keyFili, lfdnr));
        }
    }
}
