/*
 * EDI message kinds; only the orders message is defined.
 */
namespace GlobaleDefinitionen
{
    public enum EdiNachrichtTyp
    {
        EdiOrdersNachricht
    }
}
