/*
 * Service contract for Edex that exposes computing the next repeat numbers for a BestNr and a
 * supplier.
 */
namespace GlobaleDefinitionen
{
    public interface IEdexService : IImplementation<Edex>
    {
        Edex ErmittleNaechsteWiederholungen(ServerParameter parameter, int bestNr, int keyLief);
    }
}
