// Stand-in for the AegisImplicitMail library (not served by any registry here): the members CommonPreview
// calls, over System.Net.Mail, handing the sending to MailKit (implicit TLS when SslType is Ssl).
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Text;
using MimeKit;

namespace AegisImplicitMail
{
    public enum SslMode { None, Ssl, Tls, Auto }
    public enum AuthenticationType { UseDefault, PlainText, Base64 }

    public class MimeMailMessage : MailMessage { }

    public class MimeMailAddress : MailAddress
    {
        public MimeMailAddress(string address) : base(address) { }
        public MimeMailAddress(string address, string displayName) : base(address, displayName) { }
    }

    public class MimeAttachment : Attachment
    {
        public MimeAttachment(string fileName) : base(fileName) { }
    }

    public static class TransferEncoder
    {
        public static string ToBase64(byte[] data) { return Convert.ToBase64String(data); }
    }

    public class SmtpSocketClient
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public SslMode SslType { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public AuthenticationType AuthenticationMode { get; set; }
        public event AsyncCompletedEventHandler SendCompleted;

        public void SendMail(MailMessage mail)
        {
            Exception error = null;
            try
            {
                MimeMessage message = MimeMessage.CreateFromMailMessage(mail);
                // display names arrive already as encoded words, as this library writes them unchanged
                foreach (MailboxAddress address in message.From.Mailboxes) address.Name = Decode(address.Name);
                if (message.Sender != null) message.Sender.Name = Decode(message.Sender.Name);
                using (MailKit.Net.Smtp.SmtpClient client = new MailKit.Net.Smtp.SmtpClient())
                {
                    client.ServerCertificateValidationCallback = (s, certificate, chain, errors) =>
                        ServicePointManager.ServerCertificateValidationCallback != null
                            ? ServicePointManager.ServerCertificateValidationCallback(s, certificate, chain, errors)
                            : errors == System.Net.Security.SslPolicyErrors.None;
                    client.Connect(Host, Port, SslType == SslMode.Ssl ? MailKit.Security.SecureSocketOptions.SslOnConnect
                        : SslType == SslMode.None ? MailKit.Security.SecureSocketOptions.None : MailKit.Security.SecureSocketOptions.StartTlsWhenAvailable);
                    if (!string.IsNullOrEmpty(User)) client.Authenticate(User, Password);
                    client.Send(message);
                    client.Disconnect(true);
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            if (SendCompleted != null) SendCompleted(this, new AsyncCompletedEventArgs(error, false, null));
        }

        private static string Decode(string name)
        {
            return string.IsNullOrEmpty(name) ? name : MimeKit.Utils.Rfc2047.DecodePhrase(Encoding.UTF8.GetBytes(name));
        }
    }
}
