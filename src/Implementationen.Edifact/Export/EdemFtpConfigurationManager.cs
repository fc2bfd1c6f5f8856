/*
 * Reads FTP upload settings from one Edem record and serves them through the configuration
 * getters. ReadConfiguration must run first: it sets the resource culture, loads the record whose
 * key equals the id, and builds full server URIs for the task's path and for images. Until then,
 * or when no record matches, the getters return earlier values, which are null and false on a new
 * instance. Type, deletion and duplicate flags are fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.FTP;
using ElvoNex.Resourcen;
using Implementationen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using GlobaleDefinitionen.Fabriken;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <summary>
    /// Lädt die Konfigurationsdaten für den FTP-Upload
    /// </summary>
    public class EdemFtpConfigurationManager : IFtpConfigurationManager
    {
        readonly IEdemService _EdemImplementation;
        readonly IWinWaResourcenManager _WinWaResourcenManager;
        /// <summary>
        /// These fields are written only by ReadConfiguration.
        /// </summary>
        string _UserName;
        string _Password;
        string _UriString;
        string _UriStringBilder;
        bool _UsePassiveMode;

        public EdemFtpConfigurationManager()
            : this(EdiFabrik.Invoke().Erzeuge<IEdemService>(), new WinWaResourcenManager())
        {

        }

        public EdemFtpConfigurationManager(IEdemService edemImplementation, IWinWaResourcenManager winWaResourcenManager)
        {
            _EdemImplementation = edemImplementation;
            _WinWaResourcenManager = winWaResourcenManager;
        }

        public string UploadBaseUri()
        {
            return _UriString;
        }

        public string UploadBaseUriBilder()
        {
            // Falls back to the upload URI only while the image URI has not been assigned.
            return _UriStringBilder ?? _UriString;
        }

        public string UserName()
        {
            return _UserName;
        }

        public string Password()
        {
            return _Password;
        }

        public bool UsePassive()
        {
            return _UsePassiveMode;
        }

        public byte FtpTyp()
        {
            return 1;
        }

        public bool FtpFileDelete()
        {
            return true;
        }

        public void ReadConfiguration(ServerParameter serverParameter, decimal id)
        {
            // Without an explicit task, the order upload path is used.
            ReadConfiguration(serverParameter, id, Tasks.EdiVersteller);
        }

        public void ReadConfiguration(ServerParameter serverParameter, decimal id, Tasks task)
        {
            // The culture is set first so that error texts raised while building URIs use the
            // server's language.
            _InitialisiereWinWaResourcenManager(serverParameter);
            var lieferantenEdemDaten = _EdemImplementation.HoleAlleFuerFilter(serverParameter, _ErstelleFilter(id));
            // An empty result returns without clearing earlier values, and with several matches
            // only the first is used.
            if (!lieferantenEdemDaten.HatElemente())
                return;

            var lieferantenEdemInformation = lieferantenEdemDaten.First();
            _UriString = _HoleUriString(task, lieferantenEdemInformation);
            // The image URI is built for every task, independent of which upload path was chosen.
            _UriStringBilder = _HoleUriStringBilder(lieferantenEdemInformation);
            _UserName = lieferantenEdemInformation.edem_Login;
            _Password = lieferantenEdemInformation.edem_Password_private;
            _UsePassiveMode = lieferantenEdemInformation.edem_Passives_Ftp;
        }

        string _HoleUriString(Tasks task, Edem edem)
        {
            bool kannNichtErmitteltWerden = edem == null;
            if (kannNichtErmitteltWerden)
                return string.Empty;

            // Each supported task maps to one path column on the same server, and unknown tasks
            // get an empty URI.
            if (task == Tasks.EdiVersteller)
                return _GetUriString(edem.edem_Server1, edem.edem_Pfad_Order);

            if (task == Tasks.EdiDesadvVersteller)
                return _GetUriString(edem.edem_Server1, edem.edem_Pfad_DesAdv);

            bool tasksFuerKataloge = task == Tasks.CatalitiImportieren ||
                                     task == Tasks.EdiKatalogDownloaden;
            if (tasksFuerKataloge)
                return _GetUriString(edem.edem_Server1, edem.edem_Pfad_Kataloge);

            return string.Empty;
        }

        string _HoleUriStringBilder(Edem edem)
        {
            return _GetUriString(edem.edem_Server1, edem.edem_Pfad_bilder);
        }

        static List<Filterkriterium> _ErstelleFilter(decimal id)
        {
            return new List<Filterkriterium>
            {
                new Filterkriterium
                {
                    Filtertyp = Filtertyp.Key,
                    Operator = Operator.Gleich,
                    Tabellenfeld = "edem_edem",
                    Wert = id
                }
            };
        }

        string _GetUriString(string server, string directory)
        {
            // A blank server address raises an ArgumentException with a localized message.
            if (string.IsNullOrWhiteSpace(server))
                throw new ArgumentException(_WinWaResourcenManager["EsIstKeineFtpServeradresseHinterlegt"]);

            var userUri = _IstSftpAdresse(server) ? new Uri(_ErmittleLetztesSlash(server)) : new Uri(string.Format("ftp://{0}", _ErmittleLetztesSlash(server)));
            var additionalUri = _ErmittleUri(directory);
            return new Uri(userUri, additionalUri).OriginalString;
        }

        bool _IstSftpAdresse(string server)
        {
            return server.ToUpper().StartsWith("SFTP://");
        }

        string _ErmittleLetztesSlash(string server)
        {
            return server.EndsWith("/") ? server : string.Format("{0}/", server);
        }

        string _ErmittleUri(string directory)
        {
            // A blank directory gives an empty relative part, so the result is the server base
            // alone.
            if (directory.IsNullOrWhiteSpace())
                return string.Empty;

            return _ErmittleStartSlashFuerUri(directory);
        }

        string _ErmittleStartSlashFuerUri(string directory)
        {
            // A leading slash is removed so the directory resolves below the server base instead
            // of replacing its path. Server srv with "/out" and with "out" both give the base
            // followed by "out".
            return directory.StartsWith("/") ? directory.Substring(1) : directory;
        }

        public bool KeineKonfigurationVorhanden { get; set; }

        public bool DoppelteDateienErlaubt()
        {
            return false;
        }

        void _InitialisiereWinWaResourcenManager(ServerParameter serverParameter)
        {
            _WinWaResourcenManager.SetzeKulturAusSprache(serverParameter.Sprache);
        }
    }
}
