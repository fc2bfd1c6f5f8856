/*
 * FTP settings for EDI uploads that accept only files ending in .edi, .ordx or .desx, compared
 * without regard to case. The extension must include its dot, and null or empty values are
 * rejected.
 */
using ElvoNex.FTP;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiFtpUploadServerKonfiguration : FtpKonfigurationBasis
    {
        public EdiFtpUploadServerKonfiguration()
            : this(new EdemFtpConfigurationManager())
        {
        }

        public EdiFtpUploadServerKonfiguration(IFtpConfigurationManager configurationManager)
            : base(configurationManager)
        {
        }

        public override bool PasstDieDateiEndung(string dateiEndung)
        {
            return !string.IsNullOrEmpty(dateiEndung) &&
                   (dateiEndung.ToLower() == ".edi" ||
                    dateiEndung.ToLower() == ".ordx" ||
                    dateiEndung.ToLower() == ".desx");
        }
    }
}
