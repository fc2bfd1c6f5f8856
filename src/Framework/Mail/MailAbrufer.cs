/*
 * Connects through an injected IMAP client factory, opens the inbox for reading and writing, and
 * saves matching attachments from every unread mail whose subject contains the search text. Each
 * processed mail is then flagged as deleted or as seen, so the NotSeen search of a later run skips
 * it. Any exception, including one from writing a file, ends the run and returns a failed Ergebnis
 * carrying the exception message. Flags already set on earlier mails stay in place.
 */
using System;
using System.IO;
using System.Linq;
using GlobaleDefinitionen;
using MailKit;
using MailKit.Search;
using MimeKit;

namespace Implementationen
{
    public class MailAbrufer : IMailAbrufer
    {
        private readonly IMailClientErsteller _MailClientErsteller;

        public MailAbrufer()
            : this(new MailClientErsteller())
        {
        }

        public MailAbrufer(IMailClientErsteller mailClientErsteller)
        {
            _MailClientErsteller = mailClientErsteller;
        }

        public Ergebnis RufeAnhaengeAb(MailClientErstellerParameter mailClientErstellerParameter, MailAbrufParameter mailAbrufParameter)
        {
            try
            {
                using (var client = _MailClientErsteller.ErstelleImapClient(mailClientErstellerParameter))
                {
                    var posteingang = client.Inbox;
                    // Write access is needed for AddFlags and Expunge.
                    posteingang.Open(FolderAccess.ReadWrite);

                    var abfrage = SearchQuery.SubjectContains(mailAbrufParameter.BetreffzeileSuchText).And(SearchQuery.NotSeen);
                    foreach (var uid in posteingang.Search(abfrage))
                    {
                        _SpeichereAnhaenge(posteingang.GetMessage(uid), mailAbrufParameter);
                        // The flag is set only after all attachments of the mail were written. A
                        // mail whose saving throws stays unread and is found again by the next
                        // run.
                        posteingang.AddFlags(uid, mailAbrufParameter.MailsLoeschen ? MessageFlags.Deleted : MessageFlags.Seen, true);
                    }

                    if (mailAbrufParameter.MailsLoeschen)
                    {
                        // Expunge permanently removes every message in the folder that carries the
                        // Deleted flag, not only the ones flagged in this run.
                        posteingang.Expunge();
                    }

                    // Disconnect is reached only on success. On an exception the using block still
                    // disposes the client.
                    client.Disconnect(true);
                }

                return Ergebnis.Erfolg();
            }
            catch (Exception ex)
            {
                return Ergebnis.Fehlschlag(ex.Message);
            }
        }

        private void _SpeichereAnhaenge(MimeMessage nachricht, MailAbrufParameter mailAbrufParameter)
        {
            // TrimStart turns a pattern such as "*.edi" into ".edi". An empty extension matches
            // every attachment that has a file name, and a null DateiEndung throws.
            var endung = mailAbrufParameter.DateiEndung.TrimStart('*');
            var anhaenge = nachricht.Attachments.OfType<MimePart>()
                .Where(x => x.FileName != null && x.FileName.EndsWith(endung, StringComparison.OrdinalIgnoreCase));

            foreach (var anhang in anhaenge)
            {
                // Path.GetFileName drops any directory part of the sender-supplied name, so the
                // file is created under AnhangVerzeichnis.
                using (var datei = File.Create(DateiBasisOperationen.FreierDateiname(Path.Combine(mailAbrufParameter.AnhangVerzeichnis, Path.GetFileName(anhang.FileName)))))
                {
                    // DecodeTo writes the attachment content after removing its transfer encoding,
                    // for example base64.
                    anhang.Content.DecodeTo(datei);
                }
            }
        }
    }
}
