using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using FileLogLib;

namespace SelvoRix
{
    public interface IAlertMailClient
    {
        void SendEmail(string subject, string body, IEnumerable<string> addresses);
    }

    /// <summary>
    /// Used when no SMTP server is set: alerts are only logged.
    /// </summary>
    public class NullEmailClient : IAlertMailClient
    {
        public void SendEmail(string subject, string body, IEnumerable<string> addresses)
        {
            FileLog.Debug("No SMTP server set; alert mail not sent: " + subject);
        }
    }

    /// <summary>
    /// Sends through the client on a thread-pool thread; a failure is reported through
    /// OnFailedToSendEmail.
    /// </summary>
    public class AsyncEmailClient : IAlertMailClient
    {
        public event Action<string, Exception> OnFailedToSendEmail;

        private readonly IAlertMailClient client;

        public AsyncEmailClient(IAlertMailClient client)
        {
            this.client = client;
        }

        public void SendEmail(string subject, string body, IEnumerable<string> addresses)
        {
            string[] to = addresses.ToArray();
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    client.SendEmail(subject, body, to);
                }
                catch (Exception e)
                {
                    if (OnFailedToSendEmail != null) OnFailedToSendEmail("Failed to send \"" + subject + "\" to " + string.Join(", ", to), e);
                }
            });
        }
    }

    /// <summary>
    /// One mail to all the addresses through the SMTP server of the settings (with its SSL
    /// choice, and its login when a user name is set).
    /// </summary>
    public class SmtpEmailClient : IAlertMailClient
    {
        private readonly SMTPClientSettings settings;

        public SmtpEmailClient(SMTPClientSettings settings)
        {
            this.settings = settings;
        }

        public void SendEmail(string subject, string body, IEnumerable<string> addresses)
        {
            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient(settings.mailServer, settings.port))
            {
                message.From = new MailAddress(settings.senderEmailAddress);
                foreach (string address in addresses)
                {
                    message.To.Add(address);
                }
                message.Subject = subject;
                message.Body = body;

                client.EnableSsl = settings.enableSSL;
                if (!string.IsNullOrEmpty(settings.username))
                {
                    client.Credentials = new NetworkCredential(settings.username, settings.password);
                }
                client.Send(message);
            }
        }
    }
}
