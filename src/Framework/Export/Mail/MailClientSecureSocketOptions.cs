/*
 * TLS choice that MailClientErsteller maps onto MailKit's SecureSocketOptions.
 */
namespace GlobaleDefinitionen
{
    public enum MailClientSecureSocketOptions
    {
        None,
        SslOnConnect,
        StartTls
    }
}
