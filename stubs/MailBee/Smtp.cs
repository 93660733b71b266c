// Stand-in for MailBee.SmtpMail.Smtp and SmtpServer of MailBee.NET, which is not served. Only the
// members the code calls are here. The mail is sent with System.Net.Mail.SmtpClient, to the first
// server of the list that accepts it; as MailBee does by default, a failure throws. LicenseKey is
// kept and unused: no licence is checked, because no MailBee code runs.
// System.Net.Mail has no SSL on connect: OnConnect and the STARTTLS modes all ask STARTTLS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using MailBee.Mime;
using MailBee.Security;
using NetMailMessage = System.Net.Mail.MailMessage;

namespace MailBee.SmtpMail
{
    /// <summary>
    /// An SMTP server: host, port, account and options.
    /// </summary>
    public class SmtpServer
    {
        public SmtpServer()
        {
            Port = 25;
        }

        public SmtpServer(string name, int port, SslStartupMode sslMode)
        {
            Name = name;
            Port = port;
            SslMode = sslMode;
        }

        public string Name { get; set; }
        public int Port { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public SslStartupMode SslMode { get; set; }
        public AuthenticationMethods AuthMethods { get; set; }
        public AuthenticationOptions AuthOptions { get; set; }
        public ExtendedSmtpOptions SmtpOptions { get; set; }
    }

    /// <summary>
    /// Servers tried in turn.
    /// </summary>
    public class SmtpServerCollection : List<SmtpServer>
    {
        /// <summary>
        /// Adds a server with an account (port 25, no SSL) and returns it.
        /// </summary>
        public SmtpServer Add(string name, string accountName, string password)
        {
            SmtpServer server = new SmtpServer() { Name = name, AccountName = accountName, Password = password };
            Add(server);
            return server;
        }
    }

    /// <summary>
    /// Sends one message to the SMTP servers.
    /// </summary>
    public class Smtp
    {
        public Smtp()
        {
            SmtpServers = new SmtpServerCollection();
            Bcc = new EmailAddressCollection();
        }

        public static string LicenseKey { get; set; }

        public SmtpServerCollection SmtpServers { get; private set; }
        public MailBee.Mime.MailMessage Message { get; set; }
        public EmailAddressCollection Bcc { get; private set; }

        /// <summary>
        /// Sends Message to the first server that takes it; true when sent.
        /// </summary>
        public bool Send()
        {
            if (Message == null)
                throw new InvalidOperationException("No message to send.");
            if (SmtpServers.Count == 0)
                throw new InvalidOperationException("No SMTP server.");

            Exception last = null;
            foreach (SmtpServer server in SmtpServers)
            {
                try
                {
                    using (NetMailMessage mail = BuildMessage(Message, Bcc))
                    using (SmtpClient client = new SmtpClient(server.Name, server.Port))
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        client.EnableSsl = server.SslMode != SslStartupMode.Manual;
                        client.UseDefaultCredentials = false;
                        if (!string.IsNullOrEmpty(server.AccountName))
                            client.Credentials = new NetworkCredential(server.AccountName, server.Password ?? string.Empty);
                        client.Send(mail);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    last = ex;
                }
            }
            throw last;
        }

        private static NetMailMessage BuildMessage(MailBee.Mime.MailMessage message, EmailAddressCollection bcc)
        {
            NetMailMessage mail = new NetMailMessage();
            mail.From = ToAddress(message.From);
            foreach (EmailAddress to in message.To)
                mail.To.Add(ToAddress(to));
            foreach (EmailAddress copy in bcc)
                mail.Bcc.Add(ToAddress(copy));
            mail.Subject = message.Subject ?? string.Empty;
            if (!string.IsNullOrEmpty(message.MessageID))
                mail.Headers["Message-ID"] = message.MessageID.StartsWith("<") ? message.MessageID : "<" + message.MessageID + ">";

            string html = message.BodyHtmlText;
            List<string> inline = new List<string>();
            if (!string.IsNullOrEmpty(html))
            {
                mail.Body = message.BodyPlainText ?? string.Empty;
                AlternateView htmlView = AlternateView.CreateAlternateViewFromString(html, null, MediaTypeNames.Text.Html);
                foreach (string file in message.Attachments.Where(f => File.Exists(f) && html.Contains("cid:" + Path.GetFileName(f))))
                {
                    LinkedResource image = new LinkedResource(file) { ContentId = Path.GetFileName(file) };
                    htmlView.LinkedResources.Add(image);
                    inline.Add(file);
                }
                mail.AlternateViews.Add(htmlView);
            }
            else
            {
                mail.Body = message.BodyPlainText ?? string.Empty;
                mail.IsBodyHtml = false;
            }

            foreach (string file in message.Attachments.Where(f => !inline.Contains(f)))
                mail.Attachments.Add(new Attachment(file));

            return mail;
        }

        private static MailAddress ToAddress(EmailAddress address)
        {
            if (address == null)
                throw new InvalidOperationException("Missing mail address.");
            return string.IsNullOrEmpty(address.DisplayName) ? new MailAddress(address.Email) : new MailAddress(address.Email, address.DisplayName);
        }
    }
}
