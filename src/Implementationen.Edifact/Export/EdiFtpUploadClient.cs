/*
 * FTP client for EDI uploads. The parameterless constructor wires the default file operations and
 * the EDI upload server settings, which read from the Edem configuration.
 */
using ElvoNex.FTP;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiFtpUploadClient : FtpClient
    {
        public EdiFtpUploadClient()
            : this(new EdiFtpUploadServerKonfiguration(), new DateiBasisOperationen())
        {
        }

        public EdiFtpUploadClient(IFtpKonfiguration konfiguration, IDateiBasisOperationen dateiBasisOperationen)
            : base(konfiguration, dateiBasisOperationen)
        {
        }
    }
}
