/*
 * Uploads one file for an auftragsnr using an edem value, returning a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.FTP
{
    public interface IFtpUpload
    {
        FehlerObjekt Upload(string auftragsNr, string dateiName, string dateiPfad, decimal edem, ServerParameter serverParameter);
    }
}
