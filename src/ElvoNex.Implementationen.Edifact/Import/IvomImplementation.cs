/*
 * Stores Ivom records through an Ivom mapper and lets an importer save one on a database access it
 * already holds.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class IvomImplementation : ImplementationenBasis<GlobaleDefinitionen.Ivom, IIvomMapper>, IIvomService, INachrichtenImportImplementation<GlobaleDefinitionen.Ivom>
    {
        public IvomImplementation() : base(new IvomMapper()) { }

        public IvomImplementation(IIvomMapper mapper) : base(mapper) { }

        public IvomImplementation(IIvomMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

        /// <summary>
        /// Binds to the caller's `dbZugriff` first, so the save joins that caller's open
        /// transaction.
        /// </summary>
        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Ivom nachricht, IDbZugriff dbZugriff)
        {
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, nachricht);
        }
    }
}
