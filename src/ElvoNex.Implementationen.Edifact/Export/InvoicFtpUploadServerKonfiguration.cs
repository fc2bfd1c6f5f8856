/*
 * Holds the FTP settings for the INVOIC upload, read through an IFtpConfigurationManager (an
 * EdemFtpConfigurationManager by default).
 */
using ElvoNex.FTP;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class InvoicFtpUploadServerKonfiguration : FtpKonfigurationBasis
    {
        public InvoicFtpUploadServerKonfiguration() : this(new EdemFtpConfigurationManager())
        {
        }

        public InvoicFtpUploadServerKonfiguration(IFtpConfigurationManager configurationManager) : base(configurationManager)
        {
        }

        public override bool PasstDieDateiEndung(string dateiEndung)
        {
            // Lower-casing makes ".ASC" match too; "asc" without the dot, null and empty do not
            // match.
            return !string.IsNullOrEmpty(dateiEndung) && dateiEndung.ToLower() == ".asc";
        }
    }
}
