/*
 * Message identifier with the EDIFACT components for type ORDERS, directory D, release 96A, agency
 * UN and association code EAN008.
 */
namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class OrdersNachrichtIdentifizierer : DatenElement
    {
        public OrdersNachrichtIdentifizierer()
        {
            _Elemente.Add("ORDERS");
            _Elemente.Add("D");
            _Elemente.Add("96A");
            _Elemente.Add("UN");
            _Elemente.Add("EAN008");
        }
    }
}
