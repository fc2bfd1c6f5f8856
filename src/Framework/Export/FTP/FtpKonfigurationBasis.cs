/*
 * Forwards FTP settings from an injected configuration manager, leaving derived classes to decide
 * which file extensions they accept.
 */
using GlobaleDefinitionen;

namespace ElvoNex.FTP
{
    public abstract class FtpKonfigurationBasis : IFtpKonfiguration
    {
        private readonly IFtpConfigurationManager _ConfigurationManager;

        protected FtpKonfigurationBasis(IFtpConfigurationManager configurationManager)
        {
            _ConfigurationManager = configurationManager;
        }

        /// <summary>
        /// Not part of IFtpKonfiguration, so reachable only through this base type or its
        /// subclasses.
        /// </summary>
        public abstract bool PasstDieDateiEndung(string dateiEndung);

        /// <summary>
        /// Hands the server parameter and id to ReadConfiguration; the four getters below read from
        /// that same manager instance.
        /// </summary>
        public void LeseKonfiguration(ServerParameter serverParameter, decimal id)
        {
            _ConfigurationManager.ReadConfiguration(serverParameter, id);
        }

        public string UploadBaseUri()
        {
            return _ConfigurationManager.UploadBaseUri();
        }

        public string Benutzer()
        {
            return _ConfigurationManager.UserName();
        }

        public string Passwort()
        {
            return _ConfigurationManager.Password();
        }

        public bool PassiverModus()
        {
            return _ConfigurationManager.UsePassive();
        }
    }
}
