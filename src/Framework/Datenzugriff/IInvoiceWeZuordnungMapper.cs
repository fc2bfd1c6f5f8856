/*
 * Mapper contract for InvoiceWeZuordnung that adds nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IInvoiceWeZuordnungMapper : IDatenMapper<InvoiceWeZuordnung>
    {
    }
}
