/*
 * Produces either an FTP-upload step or an email-send step for an orders message.
 */
namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IEdiOrdersNachrichtErsteller
    {
        IEdiOrdersFtpUpload ErstelleEdiNachricht();
        IEdiOrdersEmailVersenden ErstelleEdiEmailNachricht();
    }
}
