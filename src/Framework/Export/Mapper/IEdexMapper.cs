/*
 * Mapper contract for Edex that adds computing the next repeat numbers for a BestNr and a supplier
 * key.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IEdexMapper : IDatenMapper<Edex>
    {
        Edex ErmittleNaechsteWiederholungen(ServerParameter parameter, int bestNr, int keyLief);
    }
}
