// Stand-in for the mail server in the common codes, which can't be had here: a small SMTP receiver on
// 127.0.0.1 that takes any AUTH and writes each message it receives as an .eml file into a folder.
// Implicit TLS (as SmtpSocketClient sends) or STARTTLS (as System.Net.Mail.SmtpClient sends), with the
// self-signed localhost certificate kept beside it.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Smtp
{
    /// <summary>
    /// Main starts two receivers that write into one folder. The one on 4650 puts TLS on each
    /// connection before the greeting. The one on 5870 offers STARTTLS in its EHLO reply until its
    /// stream is secured, then replaces both stream and reader. Commands are matched
    /// case-insensitively, RCPT TO is only acknowledged, unknown commands get 502, and an
    /// IOException ends the connection without a reply. Each DATA block is dot-unstuffed and saved
    /// to a new time-stamped .eml file, without the envelope.
    /// </summary>
    public class SmtpReceiver : Stubs.LoopbackServer
    {
        private readonly bool implicitTls;
        private readonly string folder;
        private readonly X509Certificate2 certificate;
        // the message's bytes as they come, 8-bit text included
        private static readonly Encoding Bytes = Encoding.GetEncoding("ISO-8859-1");

        public SmtpReceiver(int port, bool implicitTls, string folder) : base(port)
        {
            this.implicitTls = implicitTls;
            this.folder = folder;
            Directory.CreateDirectory(folder);
            certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "localhost.pfx"), "localhost");
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (implicitTls) stream = Secure(stream);
                    StreamReader reader = new StreamReader(stream, Bytes);
                    Action<string> reply = text => { byte[] b = Encoding.ASCII.GetBytes(text + "\r\n"); stream.Write(b, 0, b.Length); stream.Flush(); };
                    reply("220 localhost ESMTP");
                    StringBuilder message = null;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string command = line.ToUpperInvariant();
                        if (command.StartsWith("EHLO"))
                            reply("250-localhost" + (implicitTls || stream is SslStream ? "" : "\r\n250-STARTTLS") + "\r\n250-AUTH PLAIN LOGIN\r\n250 8BITMIME");
                        else if (command.StartsWith("HELO")) reply("250 localhost");
                        else if (command == "STARTTLS")
                        {
                            reply("220 ready");
                            stream = Secure(stream);
                            reader = new StreamReader(stream, Bytes);
                        }
                        else if (command.StartsWith("AUTH LOGIN"))
                        {
                            if (command == "AUTH LOGIN") { reply("334 VXNlcm5hbWU6"); reader.ReadLine(); }
                            reply("334 UGFzc3dvcmQ6");
                            reader.ReadLine();
                            reply("235 authenticated");
                        }
                        else if (command.StartsWith("AUTH PLAIN"))
                        {
                            if (command == "AUTH PLAIN") { reply("334 "); reader.ReadLine(); }
                            reply("235 authenticated");
                        }
                        else if (command.StartsWith("MAIL FROM")) { message = new StringBuilder(); reply("250 ok"); }
                        else if (command.StartsWith("RCPT TO")) reply("250 ok");
                        else if (command == "DATA")
                        {
                            reply("354 end with .");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            File.WriteAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd_HHmmssfff_") + Guid.NewGuid().ToString("N") + ".eml"), message.ToString(), Bytes);
                            reply("250 queued");
                        }
                        else if (command == "QUIT") { reply("221 bye"); break; }
                        else if (command == "RSET" || command == "NOOP") reply("250 ok");
                        else reply("502 not implemented");
                    }
                }
                catch (IOException) { }
            }
        }

        private Stream Secure(Stream stream)
        {
            SslStream ssl = new SslStream(stream, false);
            ssl.AuthenticateAsServer(certificate, false, System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12, false);
            return ssl;
        }

        // Smtp.exe [implicit-TLS port] [STARTTLS port] [folder]
        public static void Main(string[] args)
        {
            string folder = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "h1-mail");
            new SmtpReceiver(args.Length > 0 ? int.Parse(args[0]) : 4650, true, folder).Start();
            new SmtpReceiver(args.Length > 1 ? int.Parse(args[1]) : 5870, false, folder).Start();
            Console.WriteLine("SMTP receiver on 127.0.0.1, writing messages to " + folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
