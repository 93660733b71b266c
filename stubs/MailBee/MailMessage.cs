// Stand-in for the message classes of MailBee.NET (MailBee.Mime.MailMessage, EmailAddress), which
// is not served. Only the members the code calls are here; MailBee.SmtpMail.Smtp of this folder
// sends such a message through System.Net.Mail.
using System.Collections.Generic;

namespace MailBee.Mime
{
    /// <summary>
    /// Address of a mail, with an optional display name.
    /// </summary>
    public class EmailAddress
    {
        public EmailAddress(string email)
        {
            Email = email;
        }

        public EmailAddress(string email, string displayName)
        {
            Email = email;
            DisplayName = displayName;
        }

        public string Email { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Recipients of a mail.
    /// </summary>
    public class EmailAddressCollection : List<EmailAddress>
    {
    }

    /// <summary>
    /// Files attached to a mail, by path. A file whose name the HTML body calls as
    /// "cid:&lt;file name&gt;" is sent as an inline image.
    /// </summary>
    public class AttachmentCollection : List<string>
    {
    }

    /// <summary>
    /// A mail: sender, recipients, subject, plain and HTML bodies, attachments.
    /// </summary>
    public class MailMessage
    {
        public MailMessage()
        {
            To = new EmailAddressCollection();
            Attachments = new AttachmentCollection();
        }

        public EmailAddress From { get; set; }
        public EmailAddressCollection To { get; private set; }
        public string Subject { get; set; }
        public string BodyPlainText { get; set; }
        public string BodyHtmlText { get; set; }
        public AttachmentCollection Attachments { get; private set; }
        public string MessageID { get; set; }
    }
}
