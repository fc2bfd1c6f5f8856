/*
 * Builds DbSessions from a named connection string in the application configuration, "ElvoNex" by
 * default, and resolves the provider from the entry's ProviderName through DbProviderFactories.
 * The configuration is read on every CreateSession call, and a missing entry throws
 * ConfigurationErrorsException.
 */
using System.Configuration;
using System.Data.Common;

namespace ElvoNex.Datenzugriff
{
    public class DbSessionFactory : IDbSessionFactory
    {
        private const string _StandardVerbindung = "ElvoNex";

        private readonly string _Verbindungsname;

        public DbSessionFactory() : this(_StandardVerbindung)
        {
        }

        public DbSessionFactory(string verbindungsname)
        {
            _Verbindungsname = verbindungsname;
        }

        public IDbSession CreateSession()
        {
            var eintrag = ConfigurationManager.ConnectionStrings[_Verbindungsname];
            if (eintrag == null)
            {
                throw new ConfigurationErrorsException("Die Verbindungszeichenfolge '" + _Verbindungsname + "' fehlt in der App.config.");
            }

            return new DbSession(DbProviderFactories.GetFactory(eintrag.ProviderName), eintrag.ConnectionString);
        }
    }
}
