/*
 * Uploads one local file to an FTP server in binary mode and reports the result as a FehlerObjekt.
 * Settings are held by the injected IFtpKonfiguration and reloaded on each call, keyed by
 * ServerParameter and edem. Any exception is caught, logged with the file name and order number,
 * and returned as its message.
 */
using System;
using System.IO;
using System.Net;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.FTP
{
    public class FtpClient : IFtpUpload
    {
        private readonly IFtpKonfiguration _Konfiguration;
        private readonly IDateiBasisOperationen _DateiBasisOperationen;

        public FtpClient(IFtpKonfiguration konfiguration, IDateiBasisOperationen dateiBasisOperationen)
        {
            _Konfiguration = konfiguration;
            _DateiBasisOperationen = dateiBasisOperationen;
        }

        public FehlerObjekt Upload(string auftragsNr, string dateiName, string dateiPfad, decimal edem, ServerParameter serverParameter)
        {
            try
            {
                // This must run first, because the target URI, credentials and passive flag read
                // below come from the settings it loads.
                _Konfiguration.LeseKonfiguration(serverParameter, edem);
                var inhalt = _DateiBasisOperationen.LeseAlleBytes(Path.Combine(dateiPfad, dateiName));
                var anfrage = (FtpWebRequest)WebRequest.Create(_ErmittleZielUri(dateiName));
                anfrage.Method = WebRequestMethods.Ftp.UploadFile;
                anfrage.Credentials = new NetworkCredential(_Konfiguration.Benutzer(), _Konfiguration.Passwort());
                anfrage.UsePassive = _Konfiguration.PassiverModus();
                anfrage.UseBinary = true;
                anfrage.ContentLength = inhalt.Length;
                using (var strom = anfrage.GetRequestStream())
                {
                    strom.Write(inhalt, 0, inhalt.Length);
                }
                // The response must be fetched to finish the transfer; if the server refuses, the
                // exception surfaces here.
                using (anfrage.GetResponse())
                {
                }
                return new FehlerObjekt();
            }
            catch (Exception ex)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, string.Format("FTP-Upload {0} (Auftrag {1})", dateiName, auftragsNr), serverParameter?.UserId ?? string.Empty, nameof(FtpClient), ex);
                return new FehlerObjekt(ex.Message);
            }
        }

        /// <summary>
        /// Joins base and name with exactly one slash: bases ending in "in" or "in/" both give
        /// "in/a.edi".
        /// </summary>
        private Uri _ErmittleZielUri(string dateiName)
        {
            var basisUri = _Konfiguration.UploadBaseUri();
            return new Uri(basisUri.EndsWith("/") ? basisUri + dateiName : basisUri + "/" + dateiName);
        }
    }
}
