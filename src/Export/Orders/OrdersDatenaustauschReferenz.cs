/*
 * Data element carrying the single fixed value "403" and nothing else.
 */
namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class OrdersDatenaustauschReferenz : DatenElement
    {
        public OrdersDatenaustauschReferenz()
        {
            _Elemente.Add("403");
        }
    }
}
