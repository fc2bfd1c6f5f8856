/*
 * Stores invoice-message header records (Ivod) through an Ivod mapper and lets an importer save a
 * header on a database access it already holds.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class IvodImplementation : ImplementationenBasis<GlobaleDefinitionen.Ivod, IIvodMapper>, IIvodService, INachrichtenImportImplementation<GlobaleDefinitionen.Ivod>
    {
        public IvodImplementation() : base(new IvodMapper()) { }

        public IvodImplementation(IIvodMapper mapper) : base (mapper) { }

        public IvodImplementation(IIvodMapper mapper, IDbSessionFactory sessionFactory) : base (mapper, sessionFactory) { }

        /// <summary>
        /// Binds this service to the caller's `dbZugriff` before saving, so the save joins that
        /// caller's open transaction.
        /// </summary>
        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Ivod nachricht, IDbZugriff dbZugriff)
        {
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, nachricht);
        }
    }
}
