/*
 * Stores Ivor records through an Ivor mapper and lets an importer save one on a database access it
 * already holds.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class IvorImplementation : ImplementationenBasis<GlobaleDefinitionen.Ivor, IIvorMapper>, IIvorService, INachrichtenImportImplementation<GlobaleDefinitionen.Ivor>
    {
        public IvorImplementation() : base(new IvorMapper()) { }

        public IvorImplementation(IIvorMapper mapper) : base(mapper) { }

        public IvorImplementation(IIvorMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

        /// <summary>
        /// Binds to the caller's `dbZugriff` before saving, so the save joins that caller's open
        /// transaction.
        /// </summary>
        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Ivor nachricht, IDbZugriff dbZugriff)
        {
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, nachricht);
        }
    }
}
