using GlobaleDefinitionen;

namespace ElvoNex.FTP
{
    /// <summary>
    /// Mirrors, under English names, the members that FtpClient reads from IFtpKonfiguration.
    /// </summary>
    public interface IFtpConfigurationManager
    {
        void ReadConfiguration(ServerParameter serverParameter, decimal id);
        string UploadBaseUri();
        string UserName();
        string Password();
        bool UsePassive();
    }
}
