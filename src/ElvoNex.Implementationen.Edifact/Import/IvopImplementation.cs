/*
 * Stores Ivop records through an Ivop mapper and runs two bulk updates, article data and status.
 * Each update turns errors the mapper reports and any thrown exception into one returned
 * `FehlerObjekt`.
 */
using System;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class IvopImplementation : ImplementationenBasis<GlobaleDefinitionen.Ivop, IIvopMapper>, IIvopService, INachrichtenImportImplementation<GlobaleDefinitionen.Ivop>
    {
        public IvopImplementation() : base(new IvopMapper()) { }

        public IvopImplementation(IIvopMapper mapper) : base(mapper) { }

        public IvopImplementation(IIvopMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

        /// <summary>
        /// Binds to the caller's `dbZugriff` before saving, so the save joins that caller's
        /// transaction.
        /// </summary>
        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Ivop nachricht, IDbZugriff dbZugriff)
        {
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, nachricht);
        }

        public FehlerObjekt AktualisiereArtikeldaten(ServerParameter parameter)
        {
            FehlerObjekt result = new FehlerObjekt();
            try
            {
                // Errors the mapper records without throwing are copied into `result`; an empty
                // result means success.
                Mapper.AktualisiereArtikeldaten(parameter);
                if (Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    result.AddRange(Mapper.AktuelleFehlermeldungen);
                }
            }
            catch (Exception exception)
            {
                // A thrown exception is formatted in full into the message, and the caller
                // receives it as an error instead of an exception.
                result.Add(new Fehler
                {
                    Fehlermeldung = string.Format("Beim IVOP-AktualisiereArtikeldaten ist ein Fehler aufgetreten. {0}. ", exception)
                });
            }
            return result;
        }

        /// <summary>
        /// Same error handling as the article-data update.
        /// </summary>
        public FehlerObjekt AktualisiereStatus(ServerParameter parameter)
        {
            FehlerObjekt result = new FehlerObjekt();
            try
            {
                Mapper.AktualisiereStatus(parameter);
                if (Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    result.AddRange(Mapper.AktuelleFehlermeldungen);
                }
            }
            catch (Exception e)
            {
                result.Add(new Fehler
                {
                    Fehlermeldung = string.Format("Beim IVOP-AktualisiereStatus ist ein Fehler aufgetreten. {0}. ", e)
                });
            }
            return result;
        }
    }
}
