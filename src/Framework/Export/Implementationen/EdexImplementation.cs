/*
 * Service over Edex records using an IEdexMapper, EdexMapper by default.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class EdexImplementation : ImplementationenBasis<Edex, IEdexMapper>, IEdexService
    {
        public EdexImplementation()
            : this(new EdexMapper())
        {
        }

        public EdexImplementation(IEdexMapper mapper)
            : base(mapper)
        {
        }

        /// <summary>
        /// Forwards to the mapper without error handling, so mapper exceptions reach the caller.
        /// </summary>
        public Edex ErmittleNaechsteWiederholungen(ServerParameter parameter, int bestNr, int keyLief)
        {
            return Mapper.ErmittleNaechsteWiederholungen(parameter, bestNr, keyLief);
        }
    }
}
