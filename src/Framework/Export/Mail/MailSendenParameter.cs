/*
 * Holds the content of one mail: subject, body, HTML flag, recipients, file-path attachments and
 * in-memory attachments.
 */
using System.Collections.Generic;

namespace Implementationen
{
    public class MailSendenParameter
    {
        public string Titel { get; set; }
        public string Text { get; set; }
        public bool IstHtml { get; set; }
        public IList<string> Empfaenger { get; set; } = new List<string>();
        public IList<string> ListeAnhaenge { get; set; } = new List<string>();
        /// <summary>
        /// Keys are file names or paths; MailSender names each attachment after the key's file-name
        /// part.
        /// </summary>
        public Dictionary<string, byte[]> DicByteAnhaenge { get; set; } = new Dictionary<string, byte[]>();

        public void FuegeEmpfaengerHinzu(string empfaenger)
        {
            Empfaenger.Add(empfaenger);
        }
    }
}
