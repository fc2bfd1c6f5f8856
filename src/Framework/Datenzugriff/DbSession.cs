/*
 * Holds a provider factory and a connection string and hands out DbZugriff objects. Plain ones
 * open a connection for each statement. In FuehreInTransaktionAus, the access is bound to one
 * transaction on a connection that stays open for the whole action. The action's FehlerObjekt
 * decides the outcome: any error rolls back, and no error commits.
 */
using System;
using System.Data.Common;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class DbSession : IDbSession
    {
        private readonly DbProviderFactory _Fabrik;
        private readonly string _Verbindungstext;

        public DbSession(DbProviderFactory fabrik, string verbindungstext)
        {
            _Fabrik = fabrik;
            _Verbindungstext = verbindungstext;
        }

        public IDbZugriff ErzeugeDbZugriff()
        {
            return new DbZugriff(_Fabrik, _Verbindungstext);
        }

        public FehlerObjekt FuehreInTransaktionAus(Func<IDbZugriff, FehlerObjekt> aktion)
        {
            using (var verbindung = _Fabrik.CreateConnection())
            {
                verbindung.ConnectionString = _Verbindungstext;
                verbindung.Open();
                using (var transaktion = verbindung.BeginTransaction())
                {
                    var dbZugriff = new DbZugriff(_Fabrik, _Verbindungstext, transaktion);
                    FehlerObjekt ergebnis;
                    try
                    {
                        // A null result from the action counts as success.
                        ergebnis = aktion(dbZugriff) ?? new FehlerObjekt();
                    }
                    catch (Exception exception)
                    {
                        // The exception is turned into an error entry instead of being rethrown,
                        // so it also rolls back and the caller sees it only in the returned
                        // FehlerObjekt.
                        ergebnis = new FehlerObjekt(exception.ToString());
                    }
                    finally
                    {
                        // After this, a DbZugriff the action kept would open its own connections
                        // instead of using the finished transaction.
                        dbZugriff.BeendeTransaktion();
                    }

                    if (ergebnis.HatFehler())
                    {
                        transaktion.Rollback();
                    }
                    else
                    {
                        transaktion.Commit();
                    }

                    return ergebnis;
                }
            }
        }
    }
}
