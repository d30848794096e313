/*
 * Checks that mail sent from the report preview reaches an SMTP receiver started for each test and
 * arrives with the expected headers, body and attachment. The constructor starts the receiver with
 * port 0, reads its actual Port back after Start, and writes that port into the common-code table.
 * It also points the global temp path at a unique folder. Each test drives the mail form through
 * SendMail and then loads the one delivered message with MimeKit. Dispose stops the receiver,
 * restores the globals and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MimeKit;
using PublicLib;
using Xunit;

namespace PublicLib.Tests
{
    public class MailTests : IDisposable
    {
        private readonly TestMain main = new TestMain();
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and never
        /// sees mail left by another.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
        private readonly Smtp.SmtpReceiver receiver;

        public MailTests()
        {
            // The "received" subfolder is the one Received scans for .eml files.
            receiver = new Smtp.SmtpReceiver(0, true, Path.Combine(folder, "received"));
            receiver.Start();
            ServicePointManager.ServerCertificateValidationCallback = (s, certificate, chain, errors) => true;
            // The trailing separator matches the form of Path.GetTempPath(), which is the value
            // Dispose puts back.
            ConstClass._TEMP_PATH = folder + Path.DirectorySeparatorChar;
            // This has to follow Start, because the port written into the codes is read from the
            // running receiver.
            MailServer(receiver.Port);
        }

        public void Dispose()
        {
            // The receiver is stopped before the folder it writes into is deleted.
            receiver.Stop();
            ServicePointManager.ServerCertificateValidationCallback = null;
            ConstClass._TEMP_PATH = Path.GetTempPath();
            main.Dispose();
            Directory.Delete(folder, true);
        }

        // the mail server in the common codes: CATE_CD S, GRP_CD S01, NO_CD 01-04
        private static void MailServer(int port)
        {
            // The table replaces ConstClass._DATA outright, so only these four rows exist during
            // the test. Row 03 names localhost and row 04 holds the port as text, e.g. "2525" for
            // port 2525. The no-server test calls this again to swap in a port nobody listens on.
            DataTable codes = new DataTable();
            foreach (string name in new[] { "CATE_CD", "GRP_CD", "NO_CD", "NO_CD_NM" }) codes.Columns.Add(name);
            codes.Rows.Add("S", "S01", "01", "mail.h1.test");
            codes.Rows.Add("S", "S01", "02", "h1");
            codes.Rows.Add("S", "S01", "03", "localhost");
            codes.Rows.Add("S", "S01", "04", port.ToString());
            ConstClass._DATA = codes;
        }

        // the mail form filled by fill and sent; every message box answered OK
        private static List<string> SendMail(CommonPreview preview, Action<EMailForm> fill)
        {
            return Ui.Modal(Ui.Field<SimpleButton>(preview, "simpleButton_Mail").PerformClick, form =>
            {
                EMailForm mail = form as EMailForm;
                // EMailType1Form has to pass this check too, since the type-1 test casts the form
                // it receives in fill.
                if (mail == null) return Ui.Answer(DialogResult.OK)(form);
                fill(mail);
                // Single throws unless exactly one button carries the label 보내기.
                SimpleButton send = Ui.All(mail).OfType<SimpleButton>().Single(b => b.Text == "보내기");
                // BeginInvoke queues the click on the form's message loop, so the send runs after
                // this callback has returned true rather than inside it.
                mail.BeginInvoke(new Action(send.PerformClick));
                return true;
            });
        }

        private MimeMessage Received()
        {
            // Single throws unless exactly one .eml file exists, so each test expects exactly one
            // delivered message.
            return MimeMessage.Load(Directory.GetFiles(Path.Combine(folder, "received"), "*.eml").Single());
        }

        [Fact]
        public void Compose_SendsTheDocumentAsPdfToTheMailServer()
        {
            CommonPreview preview = PreviewTests.ReportPreview(true, false);
            string subject = null;
            List<string> messages = SendMail(preview, form =>
            {
                // The subject is read before fill overwrites it, to check that the form opens
                // prefilled with the preview's title.
                subject = form.textEdit_Subject.Text;
                form.textEdit_Sender.Text = "sender@h1.test";
                form.textEdit_SenderName.Text = "홍길동";
                form.textEdit_TO.Text = "a@h1.test; b@h1.test";
                Ui.All(form).OfType<SimpleButton>().Single(b => b.Text == "추가").PerformClick();
                form.textEdit_Subject.Text = "주문서";
                form.memoEdit_Contents.Text = "주문서를 보냅니다.";
            });
            Assert.Equal("품목 보고서", subject);
            Assert.Equal("메일 발송 완료.", messages.Last());

            MimeMessage mail = Received();
            Assert.Equal(new[] { "a@h1.test", "b@h1.test" }, mail.To.Mailboxes.Select(m => m.Address).ToArray());
            Assert.Equal("주문서", mail.Subject);
            Assert.Equal("홍길동", mail.From.Mailboxes.Single().Name);
            // Assert.All also passes when there are no non-attachment text parts, so this checks
            // the body only where one exists.
            Assert.All(mail.BodyParts.OfType<TextPart>().Where(p => !p.IsAttachment), p => Assert.Equal("주문서를 보냅니다.", p.Text));
            MimePart pdf = mail.Attachments.OfType<MimePart>().Single();
            Assert.EndsWith(".pdf", pdf.FileName);
            using (MemoryStream content = new MemoryStream())
            {
                pdf.Content.DecodeTo(content);
                // A decoded PDF starts with the %PDF header, so this confirms the attachment holds
                // a real PDF and not just a .pdf name.
                Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(content.ToArray()));
            }
            preview.Dispose();
        }

        [Fact]
        public void Type1_SendsWithTheGivenValues_AndDeletesTheFileAfter()
        {
            // These user globals are expected to become the From address, since the test never
            // touches a sender field.
            ConstClass._USR_EMAIL = "me@h1.test";
            ConstClass._USR_NM = "김철수";
            CommonPreview preview = PreviewTests.ReportPreview(true, false);
            preview.m_MailType = 1;
            preview.m_MailTo = "c@h1.test";
            preview.m_MailSubject = "견적서";
            preview.m_MailBody = "첨부 확인 바랍니다.";
            string attach = null;
            List<string> messages = SendMail(preview, form =>
            {
                attach = ((EMailType1Form)form).m_strAttachFile;
                Assert.True(File.Exists(attach));
            });
            // Single means the only message box shown is the completion notice.
            Assert.Equal("메일 발송 완료.", messages.Single());
            Assert.False(File.Exists(attach));

            MimeMessage mail = Received();
            Assert.Equal("c@h1.test", mail.To.Mailboxes.Single().Address);
            Assert.Equal("me@h1.test", mail.From.Mailboxes.Single().Address);
            Assert.Equal("견적서", mail.Subject);
            // TextBody ?? HtmlBody lets the check pass whether the body arrives as plain text or
            // as HTML.
            Assert.Contains("첨부 확인 바랍니다.", mail.TextBody ?? mail.HtmlBody);
            Assert.Equal(Path.GetFileName(attach), mail.Attachments.OfType<MimePart>().Single().FileName);
            preview.Dispose();
        }

        [Fact]
        public void SendingWhereNoServerListens_ShowsTheError()
        {
            // Binding to port 0 on loopback yields a free port, and stopping the listener right
            // away leaves nothing listening there.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            // This overrides the receiver's port that the constructor wrote, so the connection
            // attempt hits the closed port.
            MailServer(port);
            CommonPreview preview = PreviewTests.ReportPreview(true, false);
            List<string> messages = SendMail(preview, form =>
            {
                form.textEdit_Sender.Text = "sender@h1.test";
                // The recipient is put straight into listView_TO instead of going through the To
                // text box and 추가.
                form.listView_TO.Items.Add("a@h1.test");
            });
            Assert.DoesNotContain("메일 발송 완료.", messages);
            // The last message box must carry the connection error text, matched on "refused"
            // without regard to case.
            Assert.Contains("refused", messages.Last(), StringComparison.OrdinalIgnoreCase);
            preview.Dispose();
        }
    }
}
