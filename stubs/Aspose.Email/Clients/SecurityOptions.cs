// Replacement for Aspose.Email's IMAP client settings (Aspose.Email.Clients.SecurityOptions): a stand-in that hands
// the connection on to MailKit (see Imap/ImapClient.cs for how each value maps to MailKit's SecureSocketOptions).
namespace Aspose.Email.Clients
{
    public enum SecurityOptions
    {
        None,
        Auto,
        SSLExplicit,
        SSLImplicit,
        SSLAuto
    }
}
