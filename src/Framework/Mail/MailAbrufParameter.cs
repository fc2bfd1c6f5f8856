/*
 * Options for fetching attachments: the target folder, the subject search text, the file
 * extension, and whether processed mails are deleted instead of marked as read.
 */
namespace GlobaleDefinitionen
{
    public class MailAbrufParameter
    {
        public string AnhangVerzeichnis { get; set; }
        public string BetreffzeileSuchText { get; set; }
        public string DateiEndung { get; set; }
        public bool MailsLoeschen { get; set; }
    }
}
