/*
 * Stores Ivok records and runs bulk updates through the Ivok mapper: supplier data from the
 * supplier master, supplier data from the article master, and status. Each update wrapper gathers
 * both the errors the mapper reports in `AktuelleFehlermeldungen` and any thrown exception into
 * one `FehlerObjekt`, so callers get a result instead of an exception. Saving rejects a record
 * whose invoice number was already imported: an info log entry is written and an
 * `EntityWurdeBereitsImportiert` error is returned instead of saving.
 */
using System;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class IvokImplementation : ImplementationenBasis<GlobaleDefinitionen.Ivok, IIvokMapper>, IIvokService, INachrichtenImportImplementation<GlobaleDefinitionen.Ivok>
    {
        public IvokImplementation() : base(new IvokMapper()) { }

        public IvokImplementation(IIvokMapper mapper) : base(mapper) { }

        public IvokImplementation(IIvokMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

        /// <summary>
        /// Because `Speichere` is overridden below, the duplicate-invoice check also applies to
        /// saves made inside an existing transaction.
        /// </summary>
        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Ivok nachricht, IDbZugriff dbZugriff)
        {
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, nachricht);
        }

        public FehlerObjekt AktualisiereLieferantendatenAusLieferantenstamm(ServerParameter serverParameter)
        {
            FehlerObjekt result = new FehlerObjekt();
            try
            {
                // The mapper can fail in two ways, by recording messages in
                // `AktuelleFehlermeldungen` or by throwing, so both paths are collected into
                // `result`.
                Mapper.AktualisiereLieferantendatenAusLieferantenstamm(serverParameter);
                if (Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    result.AddRange(Mapper.AktuelleFehlermeldungen);
                }
            }
            catch (Exception exception)
            {
                // Formatting the exception writes its full text, including the stack trace, into
                // the error message.
                result.Add(new Fehler
                {
                    Fehlermeldung = string.Format("Beim IVOK-AktualisiereLieferantendatenAusLieferantenstamm ist ein Fehler aufgetreten. {0}. ", exception)
                });
            }
            return result;
        }

        public FehlerObjekt AktualisiereLieferantendatenAusArtikelstamm(ServerParameter serverParameter)
        {
            FehlerObjekt result = new FehlerObjekt();
            try
            {
                Mapper.AktualisiereLieferantendatenAusArtikelstamm(serverParameter);
                if (Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    result.AddRange(Mapper.AktuelleFehlermeldungen);
                }
            }
            catch (Exception exception)
            {
                result.Add(new Fehler
                {
                    Fehlermeldung = string.Format("Beim IVOK-AktualisiereLieferantendatenAusArtikelstamm ist ein Fehler aufgetreten. {0}. ", exception)
                });
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the supplier-data updates; an empty result means the mapper reported no
        /// errors and threw nothing.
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
                    Fehlermeldung = string.Format("Beim IVOK-AktualisiereStatus ist ein Fehler aufgetreten. {0}. ", e)
                });
            }
            return result;
        }

        /// <summary>
        /// Sets `status` on the single record identified by `keyIvod` and `keyIvok`, and both keys
        /// appear in the error message so the failing record can be found.
        /// </summary>
        public FehlerObjekt AktualisiereStatusFuer(ServerParameter serverParameter, int keyIvod, short keyIvok, byte status)
        {
            FehlerObjekt result = new FehlerObjekt();
            try
            {
                Mapper.AktualisiereStatusFuer(serverParameter, keyIvod, keyIvok, status);
                if (Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    result.AddRange(Mapper.AktuelleFehlermeldungen);
                }
            }
            catch (Exception e)
            {
                result.Add(new Fehler
                {
                    Fehlermeldung = string.Format("Fehler beim Aktualisieren des Status für KeyIvod {0} und KeyIvok {1}.\r\n {2}", keyIvod, keyIvok, e)
                });
            }
            return result;
        }

        public override FehlerObjekt Speichere(ServerParameter parameter, Ivok element)
        {
            // Duplicates are detected by invoice number alone; when one is found, the base save is
            // skipped entirely.
            if (_WurdeDieRechnungsNrImportiert(parameter, element.ivok_rechnungsnr))
            {
                return _SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, element);
            }
            return base.Speichere(parameter, element);
        }

        private bool _WurdeDieRechnungsNrImportiert(ServerParameter parameter, string rechnungsNr)
        {
            return Mapper.WurdeDieRechnungBereitsImportiert(parameter, rechnungsNr);
        }

        private FehlerObjekt _SchreibeLogEintragUndGebeFehlerObjektZurueck(ServerParameter parameter, GlobaleDefinitionen.Ivok element)
        {
            // The log names the repeated invoice number and the `ivok_key_ivod` of the file being
            // imported, so the second import can be traced.
            string logmeldung = string.Format("Eine Rechnung mit der Rechnungsnummer {0} wurde bereits in die ivok Tabelle eingelesen. " +
                                              "Der Schlüssel der importierten Datei: KeyIvod = {1}",
                    element.ivok_rechnungsnr, element.ivok_key_ivod);
            ElvoNex.LogSchreiber.SchreibeLogEintrag(ElvoNex.LogLevel.Info, logmeldung, parameter.UserId, "IPOS");
            // The error carries a fixed error number instead of a message text, which sets a
            // duplicate apart from the exception-based errors above.
            return new FehlerObjekt(FehlerNummer.EntityWurdeBereitsImportiert);
        }
    }
}
