/*
 * Reads FTP settings by id, then exposes upload base URI, user, password and passive-mode flag.
 */
using GlobaleDefinitionen;

namespace ElvoNex.FTP
{
    public interface IFtpKonfiguration
    {
        void LeseKonfiguration(ServerParameter serverParameter, decimal id);
        string UploadBaseUri();
        string Benutzer();
        string Passwort();
        bool PassiverModus();
    }
}
