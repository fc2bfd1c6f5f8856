/*
 * Extends the mail content with sender name, sender address and BCC recipients, forming what
 * MailSender turns into one message.
 */
using System.Collections.Generic;

namespace Implementationen
{
    public class MimeMessageErstellerParameter : MailSendenParameter
    {
        public string SenderName { get; set; }
        public string SenderEmail { get; set; }
        public IList<string> BccEmpfaenger { get; set; } = new List<string>();

        public void FuegeBccEmpfaengerHinzu(string empfaenger)
        {
            BccEmpfaenger.Add(empfaenger);
        }
    }
}
