/*
 * Runs a private dovecot IMAP server for the tests. The tests use it to drop a mail with one
 * attachment into INBOX, to read the inbox's subjects with their read state, and to empty the
 * inbox. The constructor prepares a temp folder with a passwd file, a maildir root and a config,
 * and takes a free loopback port. It then starts dovecot and polls with real logins until one
 * succeeds. Each public call opens its own connection through _Verbinde and disconnects before
 * returning, so no IMAP session lives between calls. Dispose stops the server through doveadm with
 * the same config and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace ElvoNex.Edifact.Tests
{
    // Debian's dovecot as the IMAP server of a BTE mail account: 127.0.0.1 on a free port, no SSL, plaintext login of
    // one passwd-file user, maildir, all in a temp folder. Mail is stored as uid 65534 because dovecot won't as root.
    public sealed class BteImapServer : IDisposable
    {
        /// <summary>
        /// Login name of the only passdb entry. Stored mails are addressed to it, and
        /// mail_location's %u turns it into the mailbox folder name under the maildir root.
        /// </summary>
        public const string Benutzer = "bte@elvonex.test";
        /// <summary>
        /// Written into the passwd file with the {PLAIN} scheme, so the login compares it exactly
        /// as written.
        /// </summary>
        public const string Passwort = "geheim";

        /// <summary>
        /// Unique per instance through a GUID. Holds passwd, dovecot.conf, the maildir root, the
        /// run and state folders and the log, and is deleted as a whole in Dispose.
        /// </summary>
        private readonly string _Ordner;
        private readonly string _Konfiguration;
        private readonly Process _Dovecot;

        /// <summary>
        /// Asked from the OS, then written into the config's imap listener and used by every client
        /// connection.
        /// </summary>
        public int Port { get; }

        public BteImapServer()
        {
            _Ordner = Path.Combine(Path.GetTempPath(), "elvonex-imap-" + Guid.NewGuid().ToString("N"));
            var post = Path.Combine(_Ordner, "mail");
            Directory.CreateDirectory(post);
            // The maildir root is opened to every user because dovecot writes the mails as uid
            // 65534 (see userdb), not as the user that created the folder.
            _FuehreAus("/bin/chmod", "0777 " + post);
            // The whole passdb is one "user:{PLAIN}password" line.
            File.WriteAllText(Path.Combine(_Ordner, "passwd"), Benutzer + ":{PLAIN}" + Passwort + "\n");

            // Port 0 makes the OS pick a free loopback port. The listener is stopped at once so
            // that dovecot can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _Konfiguration = Path.Combine(_Ordner, "dovecot.conf");
            // Doubled braces in this interpolated verbatim string become the literal braces of
            // dovecot's config blocks. Port 0 for imaps keeps the TLS listener closed. Mode 0666
            // opens the stats sockets to processes of any user.
            File.WriteAllText(_Konfiguration, $@"protocols = imap
listen = 127.0.0.1
base_dir = {_Ordner}/run
state_dir = {_Ordner}/state
log_path = {_Ordner}/dovecot.log
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
first_valid_uid = 1
mail_location = maildir:{post}/%u
passdb {{
  driver = passwd-file
  args = scheme=PLAIN username_format=%u {_Ordner}/passwd
}}
userdb {{
  driver = static
  args = uid=65534 gid=65534 home={post}/%u
}}
service imap-login {{
  inet_listener imap {{
    address = 127.0.0.1
    port = {Port}
  }}
  inet_listener imaps {{
    port = 0
  }}
}}
service stats {{
  unix_listener stats-reader {{
    mode = 0666
  }}
  unix_listener stats-writer {{
    mode = 0666
  }}
}}
");
            // in the foreground (-F) as a child of the tests, so that no inherited pipe outlives it
            _Dovecot = Process.Start(new ProcessStartInfo("/usr/sbin/dovecot", "-F -c " + _Konfiguration) { UseShellExecute = false });
            // A full connect plus login counts as "ready". A failure is retried after 100 ms only
            // while versuch is below 50 and dovecot is still running. After about 5 s, or once
            // dovecot has exited, the exception escapes and the constructor fails.
            for (var versuch = 0; ; versuch++)
            {
                try
                {
                    using (var client = _Verbinde())
                    {
                        client.Disconnect(true);
                        // Reached only after a successful login, so leaving the loop means the
                        // server accepts logins.
                        break;
                    }
                }
                catch (Exception) when (versuch < 50 && !_Dovecot.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// The message gets a short text body and one attachment that holds the UTF-8 bytes of
        /// anhangInhalt under the name anhangName. It is appended to INBOX without flags, so it
        /// starts out unread.
        /// </summary>
        public void LegeMailAb(string betreff, string anhangName, string anhangInhalt)
        {
            var nachricht = new MimeMessage();
            nachricht.From.Add(MailboxAddress.Parse("lieferant@bte.test"));
            nachricht.To.Add(MailboxAddress.Parse(Benutzer));
            nachricht.Subject = betreff;
            var inhalt = new BodyBuilder { TextBody = "BTE-Nachricht im Anhang." };
            inhalt.Attachments.Add(anhangName, Encoding.UTF8.GetBytes(anhangInhalt),
                new ContentType("application", "octet-stream"));
            nachricht.Body = inhalt.ToMessageBody();
            using (var client = _Verbinde())
            {
                client.Inbox.Append(nachricht);
                client.Disconnect(true);
            }
        }

        // Subjects of the mails in INBOX, each with "(gelesen)" where it is flagged \Seen.
        public string[] Posteingang()
        {
            using (var client = _Verbinde())
            {
                // Opened read-only, so that checking the inbox cannot change the flags left by the
                // import under test.
                client.Inbox.Open(FolderAccess.ReadOnly);
                // The envelope fetch carries no flags, so the read state comes from a separate
                // SEARCH SEEN and is matched by UID.
                var gelesen = client.Inbox.Search(SearchQuery.Seen);
                // Each subject is written at its message's 0-based index, so the array follows
                // mailbox order. With two mails, the first appended lands at 0.
                var betreffe = new string[client.Inbox.Count];
                // Index range 0 to -1 means every message from the first to the last.
                foreach (var mail in client.Inbox.Fetch(0, -1, MessageSummaryItems.Envelope | MessageSummaryItems.UniqueId))
                {
                    betreffe[mail.Index] = mail.Envelope.Subject + (gelesen.Contains(mail.UniqueId) ? " (gelesen)" : "");
                }
                client.Disconnect(true);
                return betreffe;
            }
        }

        /// <summary>
        /// Marks every mail \Deleted and expunges them. The Count check means an empty inbox is
        /// only opened and left.
        /// </summary>
        public void LeerePosteingang()
        {
            using (var client = _Verbinde())
            {
                client.Inbox.Open(FolderAccess.ReadWrite);
                if (client.Inbox.Count > 0)
                {
                    // The final true asks for no untagged FETCH responses about the changed flags.
                    client.Inbox.AddFlags(client.Inbox.Search(SearchQuery.All), MessageFlags.Deleted, true);
                    client.Inbox.Expunge();
                }
                client.Disconnect(true);
            }
        }

        /// <summary>
        /// doveadm finds the running server through the base_dir of the same config. After 10 s
        /// without exit the process is killed. Every exception is swallowed, including a nonzero
        /// exit of doveadm, so disposal never throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _FuehreAus("/usr/bin/doveadm", "-c " + _Konfiguration + " stop");
                if (!_Dovecot.WaitForExit(10000))
                {
                    _Dovecot.Kill();
                }
                Directory.Delete(_Ordner, true);
            }
            catch (Exception)
            {
                // already stopped, or a process of the server still closing a file in the temp folder
            }
        }

        /// <summary>
        /// Returns a connected, logged-in client that the caller must dispose. On failure the
        /// client is disposed before the rethrow, so the constructor's failed polls leave no open
        /// sockets.
        /// </summary>
        private ImapClient _Verbinde()
        {
            var client = new ImapClient();
            try
            {
                // No TLS and no STARTTLS, matching ssl = no in the config.
                client.Connect("127.0.0.1", Port, SecureSocketOptions.None);
                client.Authenticate(Benutzer, Passwort);
                return client;
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Runs the program without a shell, waits for it to end, and throws
        /// InvalidOperationException with the command line and exit code on any nonzero exit.
        /// </summary>
        private void _FuehreAus(string programm, string argumente)
        {
            using (var prozess = Process.Start(new ProcessStartInfo(programm, argumente) { UseShellExecute = false }))
            {
                prozess.WaitForExit();
                if (prozess.ExitCode != 0)
                {
                    throw new InvalidOperationException(programm + " " + argumente + ": exit code " + prozess.ExitCode);
                }
            }
        }
    }
}
