/*
 * Sends a batch of messages over a single SMTP client from IMailClientErsteller, building each
 * MimeKit message from its parameter object. Any exception from connecting, building or sending
 * ends the batch and is returned as a failed Ergebnis with its message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GlobaleDefinitionen;
using MimeKit;

namespace Implementationen
{
    public class MailSender : IMailSender
    {
        private readonly IMailClientErsteller _MailClientErsteller;

        public MailSender()
            : this(new MailClientErsteller())
        {
        }

        public MailSender(IMailClientErsteller mailClientErsteller)
        {
            _MailClientErsteller = mailClientErsteller;
        }

        public Ergebnis SendeMail(MailClientErstellerParameter mailClientErstellerParameter, IList<MimeMessageErstellerParameter> mimeMessageErstellerParameterListe)
        {
            try
            {
                using (var client = _MailClientErsteller.ErstelleSmtpClient(mailClientErstellerParameter))
                {
                    // Messages go out in list order; if one fails, earlier ones are already sent
                    // and later ones skipped. An empty list still connects and reports success.
                    foreach (var mimeMessageErstellerParameter in mimeMessageErstellerParameterListe)
                    {
                        client.Send(_ErstelleMimeMessage(mimeMessageErstellerParameter));
                    }
                    client.Disconnect(true);
                }
                return Ergebnis.Erfolg();
            }
            catch (Exception ex)
            {
                return Ergebnis.Fehlschlag(ex.Message);
            }
        }

        private static MimeMessage _ErstelleMimeMessage(MimeMessageErstellerParameter parameter)
        {
            var nachricht = new MimeMessage();
            // A null SenderName becomes an empty display name.
            nachricht.From.Add(new MailboxAddress(parameter.SenderName ?? string.Empty, parameter.SenderEmail));
            // MailboxAddress.Parse throws on a malformed address, failing the whole batch.
            foreach (var empfaenger in parameter.Empfaenger)
            {
                nachricht.To.Add(MailboxAddress.Parse(empfaenger));
            }
            foreach (var empfaenger in parameter.BccEmpfaenger)
            {
                nachricht.Bcc.Add(MailboxAddress.Parse(empfaenger));
            }
            nachricht.Subject = parameter.Titel;

            var inhalt = new BodyBuilder();
            // HTML mail gets only an HTML body with no plain-text part; plain text treats null as
            // empty.
            if (parameter.IstHtml)
            {
                inhalt.HtmlBody = parameter.Text;
            }
            else
            {
                inhalt.TextBody = parameter.Text ?? string.Empty;
            }
            // BodyBuilder reads file attachments from disk, so a missing path throws; null
            // collections count as empty.
            foreach (var anhang in parameter.ListeAnhaenge ?? new List<string>())
            {
                inhalt.Attachments.Add(anhang);
            }
            foreach (var anhang in parameter.DicByteAnhaenge ?? new Dictionary<string, byte[]>())
            {
                // Only the file-name part of the key names the attachment, e.g. out/a.xml gives
                // a.xml.
                inhalt.Attachments.Add(Path.GetFileName(anhang.Key), anhang.Value);
            }
            nachricht.Body = inhalt.ToMessageBody();
            return nachricht;
        }
    }
}
