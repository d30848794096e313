/*
 * Builds a modal preview window that shows a document in a DevExpress viewer and offers print,
 * page setup, zoom, save/open, PDF and Excel export, mail and fax actions from a top button bar.
 * Content arrives either through showPreview, which wraps a grid in a print link, or through
 * SetH1Report, which assigns an XtraReport as the viewer's document source. All button handlers
 * are attached as lambdas in the constructor and read the viewer's current document at click time.
 * The mail and fax buttons can instead end the dialog with DialogResult.Yes and set m_SendType, so
 * the caller decides what to send after ShowDialog returns. SendMail builds the message from an
 * EMailForm and reads the SMTP host and port from ConstClass._DATA.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraPrinting;
using DevExpress.DocumentView;
using DevExpress.Printing;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace PublicLib
{
    public partial class CommonPreview : CommonForm
    {
        /// <summary>
        /// m_MultiSend switches the mail button between sending directly and only closing the
        /// dialog; m_SendType is left as "" by the constructor and set to "EMAIL" or "FAX" only
        /// when the user confirms one of those buttons.
        /// </summary>
        private bool m_MultiSend; public string m_SendType;
        
        /// <summary>
        /// Shows a grid in a blocking preview; the grid's view caption and the page header both get
        /// the title, and the PrintingSystem is disposed only after the dialog closes and the form
        /// is disposed.
        /// </summary>
        public static void showPreview(GridControl grid, string title, bool landscapeYN)
        {
            CommonPreview f = new CommonPreview(title, false, false);

            // The link gets its own PrintingSystem, which is also handed to the viewer below, so
            // both work on the same generated pages.
            PrintableComponentLink printLink = new PrintableComponentLink(new PrintingSystem());

            // ViewCaption is changed on the caller's grid view itself and is not restored after
            // the preview.
            grid.MainView.ViewCaption = title;
            printLink.Component = grid;
            printLink.Landscape = landscapeYN;

            // The viewer is attached before CreateDocument, so pages built by the link appear in
            // this viewer.
            f.documentViewer_Preview.PrintingSystem = printLink.PrintingSystem;

            printLink.PaperKind = System.Drawing.Printing.PaperKind.A4;

            // The header is rewritten only when the link's header object is a PageHeaderFooter;
            // otherwise the default header stays.
            PageHeaderFooter pageHeader = printLink.PageHeaderFooter as PageHeaderFooter;
            if (pageHeader != null)
            {
                pageHeader.Header.Content.Clear();
                // The three strings fill the left, centre and right header cells, so the title is
                // centred with the side cells empty.
                pageHeader.Header.Content.AddRange(new string[] { "", title, "" });
                pageHeader.Header.LineAlignment = BrickAlignment.Center;
            }

            printLink.CreateDocument();

            // PDF and mail are hidden on this path, because both of those handlers cast
            // DocumentSource to XtraReport, while this path gives the viewer a PrintingSystem
            // built from a grid link.
            f.simpleButton_PDF.Visible = f.simpleButton_Mail.Visible = false;
            f.ShowDialog();
            f.Dispose();
            printLink.PrintingSystem.Dispose();
        }

        /// <summary>
        /// These four values are read only when m_MailType is 1, where they prefill EMailType1Form;
        /// any other value takes the EMailForm or multi-send path.
        /// </summary>
        public int m_MailType = 0;
        public string m_MailTo = "";
        public string m_MailSubject = "";
        public string m_MailBody = "";

        /// <summary>
        /// subject becomes the window caption and, on the direct mail path, the default mail
        /// subject; mailYN and faxYN only set the initial visibility of the mail and fax buttons.
        /// </summary>
        public CommonPreview(string subject, bool mailYN, bool faxYN)
        {
            InitializeComponent();

            this.Text     = subject;
            // TopMost keeps the preview above other windows for as long as it is open.
            this.TopMost  = true;
            m_MultiSend   = false;
            m_SendType    = "";

            // Closing through this button leaves DialogResult unset, so a caller of ShowDialog
            // sees no Yes result unless mail or fax set it first.
            simpleButton_Close.Click += (sender, e) => this.Close();

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 파일열기                                                                                                      */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 파일불러오기 이벤트
            simpleButton_Open.Click += (sender, e) =>
            {
                // Only .prnx files are offered, the viewer's native saved-document format,
                // matching what the save button writes.
                OpenFileDialog dlg = new OpenFileDialog(); dlg.Title = "파일열기"; dlg.Filter = "미리보기 파일|*.prnx";
                if (dlg.ShowDialog() != DialogResult.OK) return;

                // The file replaces the pages of the PrintingSystem currently attached to the
                // viewer.
                this.documentViewer_Preview.PrintingSystem.LoadDocument(dlg.FileName);
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 파일저장                                                                                                      */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 파일저장 이벤트
            simpleButton_Save.Click += (sender, e) =>
            {
                SaveFileDialog dlg = new SaveFileDialog(); dlg.Title = "파일저장"; dlg.Filter = "미리보기 파일|*.prnx";
                if (dlg.ShowDialog() != DialogResult.OK) return;

                // Writes the current pages so they can be reopened later with the open button
                // without regenerating the report.
                this.documentViewer_Preview.PrintingSystem.SaveDocument(dlg.FileName);
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 출력                                                                                                          */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 출력 이벤트
            simpleButton_Print.Click += (sender, e) =>
            {
                // Each print-related handler returns silently when the viewer has no
                // DocumentSource, so nothing happens before SetH1Report assigns a report.
                if (this.documentViewer_Preview.DocumentSource == null) return;
                this.documentViewer_Preview.PrintingSystem.PrintDlg();
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 바로출력                                                                                                      */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 바로출력 이벤트
            simpleButton_PrintD.Click += (sender, e) =>
            {
                if (this.documentViewer_Preview.DocumentSource == null) return;
                // Unlike the print button, which opens a print dialog first, this sends the
                // document to the printer straight away.
                this.documentViewer_Preview.PrintingSystem.Print();
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 프린터설정                                                                                                    */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 프린터설정 이벤트
            simpleButton_PrintSetup.Click += (sender, e) =>
            {
                if (this.documentViewer_Preview.DocumentSource == null) return;
                // Opens the page setup dialog for the attached PrintingSystem.
                this.documentViewer_Preview.PrintingSystem.PageSetup();
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 확대 출력                                                                                                     */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 확대 출력 이벤트
            simpleButton_ZoomIn.Click += (sender, e) => this.documentViewer_Preview.ZoomIn();
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 축소 출력                                                                                                     */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 축소 출력 이벤트
            simpleButton_ZoomOut.Click += (sender, e) => this.documentViewer_Preview.ZoomOut();
            #endregion
            
            /* ------------------------------------------------------------------------------------------------------------- */
            /* PDF로 저장                                                                                                    */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region PDF로 저장 이벤트
            simpleButton_PDF.Click += (sender, e) =>
            {
                if (this.documentViewer_Preview.DocumentSource == null) return;
                // The export goes through the XtraReport cast of DocumentSource, so this path
                // expects DocumentSource to be a report.
                SaveFileDialog dlg = new SaveFileDialog(); dlg.Title = "PDF 저장"; dlg.Filter = "PDF 파일|*.pdf";
                if (dlg.ShowDialog() != DialogResult.OK) return;

                (this.documentViewer_Preview.DocumentSource as XtraReport).ExportToPdf(dlg.FileName);
                // Opening the file is optional; declining just leaves the exported PDF on disk.
                if (MessageBox.Show("PDF 파일을 확인하시겠습니까?", "파일실행", MessageBoxButtons.YesNo) != DialogResult.Yes) return;

                // Process.Start on a file path opens it with whatever program the system
                // associates with .pdf files.
                System.Diagnostics.Process.Start(dlg.FileName);
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 엑셀로 저장                                                                                                   */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 엑셀로 저장 이벤트
            simpleButton_Excel.Click += (sender, e) =>
            {
                if (this.documentViewer_Preview.DocumentSource == null) return;
                // The workbook is written to the path chosen in this dialog.
                SaveFileDialog dlg = new SaveFileDialog(); dlg.Title = "엑셀 저장"; dlg.Filter = "Excel 파일|*.xlsx";
                if (dlg.ShowDialog() != DialogResult.OK) return;

                // Excel export goes through the PrintingSystem rather than the report, so it
                // writes out the pages currently shown in the viewer.
                this.documentViewer_Preview.PrintingSystem.ExportToXlsx(dlg.FileName);
                if (MessageBox.Show("엑셀 파일을 확인하시겠습니까?", "파일실행", MessageBoxButtons.YesNo) != DialogResult.Yes) return;

                System.Diagnostics.Process.Start(dlg.FileName);
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 메일 super agent 연동                                                                                                    */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 메일 super agent 연동
            simpleButton_Mail.Visible = mailYN;
            // Visibility comes from the constructor flags, but showPreview later forces the mail
            // button hidden regardless of mailYN.
            simpleButton_Fax.Visible = faxYN;

            simpleButton_Mail.Click += (sender, e) =>
            {
                try
                {
                    // Mail type 1 exports the report to a temporary PDF, opens EMailType1Form
                    // prefilled with the m_Mail fields, and deletes the PDF once that form is
                    // closed, whatever its result.
                    if (m_MailType == 1)
                    {
                        EMailType1Form frm = new EMailType1Form();
                        // The name joins the temp folder, a header constant with "U3" removed, and
                        // a timestamp down to milliseconds, so exports made within the same second
                        // still get different names.
                        string strAttachFile = ConstClass._TEMP_PATH + ConstClass._TEMP_FILE_HEADER.Replace("U3", "") + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".pdf";
                        (this.documentViewer_Preview.DocumentSource as XtraReport).ExportToPdf(strAttachFile);
                        frm.m_strAttachFile = strAttachFile;
                        frm.m_strMailTo = m_MailTo;
                        frm.m_strSubject = m_MailSubject;
                        frm.m_strContent = m_MailBody;
                        frm.ShowDialog();
                        System.IO.File.Delete(strAttachFile);
                        return;
                    }

                    // In multi-send mode nothing is exported or sent here; the handler confirms,
                    // sets m_SendType and closes with DialogResult.Yes for the caller to act on.
                    if (m_MultiSend)
                    {
                        if (MessageBox.Show("메일을 발송하시겠습니까?", "메일 발송", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                        m_SendType = "EMAIL";
                        this.DialogResult = DialogResult.Yes;
                        this.Close();
                    }
                    else
                    {
                        // The direct path needs a document, because it exports DocumentSource as
                        // an XtraReport.
                        if (documentViewer_Preview.DocumentSource == null) return;

                        EMailForm form = new EMailForm();
                        form.textEdit_Subject.Text = this.Text.Trim();
                        // The mail is built only when EMailForm closes with DialogResult.Yes; any
                        // other result cancels without exporting a file.
                        if (form.ShowDialog() != System.Windows.Forms.DialogResult.Yes) return;

                        // The wait cursor is turned back to an arrow by SendMail or its completion
                        // callback on success, or by the catch block on an exception.
                        this.Cursor = Cursors.WaitCursor;

                        // 파일
                        string filename = PublicLib.ConstClass._TEMP_PATH + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".pdf";
                        (documentViewer_Preview.DocumentSource as XtraReport).ExportToPdf(filename);

                        // DoEvents lets pending window messages run, such as repainting, before
                        // the message box and the send.
                        Application.DoEvents();
                        XtraMessageBox.Show(filename);

                        // The temporary PDF is deleted once SendMail returns.
                        SendMail(this, form, filename);
                        System.IO.File.Delete(filename);
                    }
                    
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the mail handler, from export, file or send, resets
                    // the cursor and shows only the exception text.
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show(ex.Message);
                }
            };
            #endregion

            /* ------------------------------------------------------------------------------------------------------------- */
            /* 팩스준비                                                                                                      */
            /* ------------------------------------------------------------------------------------------------------------- */
            #region 팩스준비 이벤트
            simpleButton_Fax.Click += (sender, e) =>
            {
                // Fax does no sending itself; confirming only records "FAX" in m_SendType and ends
                // the dialog with Yes.
                if (MessageBox.Show("팩스를 전송하시겠습니까?", "팩스 발송", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                m_SendType = "FAX";
                this.DialogResult = DialogResult.Yes;
                this.Close();
            };
            #endregion
        }

        // 메일 발송 (작성 메일, 출력물 첨부 메일 공용)
        public static void SendMail(Control owner, EMailForm form, string filename)
        {
                        // Builds a UTF-8 plain-text message from the EMailForm fields, attaches
                        // filename, and sends it through one of two SMTP clients chosen by the
                        // configured host name.
                        AegisImplicitMail.MimeMailMessage mail = new AegisImplicitMail.MimeMailMessage();
                        // The same trimmed text is added both as a text/plain alternate view and
                        // as the Body, so both carry the same UTF-8 content.
                        mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(form.memoEdit_Contents.Text.Trim(), Encoding.UTF8, "text/plain"));
                        mail.IsBodyHtml = false;
                        mail.Body = form.memoEdit_Contents.Text.Trim();
                        mail.BodyEncoding = Encoding.UTF8;
                        mail.SubjectEncoding = Encoding.UTF8;
                        mail.Subject = form.textEdit_Subject.Text.Trim();
                        string senderName = form.textEdit_SenderName.Text.Trim();
                        // With no sender name, Sender and From carry only the address; otherwise
                        // the name is passed as an encoded word so non-ASCII names survive the
                        // mail headers.
                        if (senderName.Equals(""))
                        {
                            mail.Sender = new AegisImplicitMail.MimeMailAddress(form.textEdit_Sender.Text.Trim());
                            mail.From = new AegisImplicitMail.MimeMailAddress(form.textEdit_Sender.Text.Trim());
                        }
                        else
                        {
                            mail.Sender = new AegisImplicitMail.MimeMailAddress(form.textEdit_Sender.Text.Trim(), getEncodeDisplayName(senderName));
                            mail.From = new AegisImplicitMail.MimeMailAddress(form.textEdit_Sender.Text.Trim(), getEncodeDisplayName(senderName));
                        }

                        // Every item in listView_TO becomes a To recipient; an empty list adds
                        // none.
                        for (int i = 0; i < form.listView_TO.Items.Count; i++) mail.To.Add(new AegisImplicitMail.MimeMailAddress(form.listView_TO.Items[i].Text.Trim()));

                        AegisImplicitMail.MimeAttachment attFile = new AegisImplicitMail.MimeAttachment(filename);
                        Application.DoEvents();
                        mail.Attachments.Add(attFile);
                        Application.DoEvents();

                        // SMTP settings come from rows of ConstClass._DATA with CATE_CD 'S' and
                        // GRP_CD 'S01', keyed by NO_CD '01' to '04'; if a filter matches no row,
                        // dv[0] throws.
                        DataView dv = new DataView(ConstClass._DATA);
                        dv.RowFilter = "CATE_CD = 'S' and GRP_CD = 'S01' and NO_CD = '01'";
                        string server_address = UtilClass.toStr(dv[0]["NO_CD_NM"], "");
                        dv.RowFilter = "CATE_CD = 'S' and GRP_CD = 'S01' and NO_CD = '02'";
                        string server_id = UtilClass.toStr(dv[0]["NO_CD_NM"], "");
                        dv.RowFilter = "CATE_CD = 'S' and GRP_CD = 'S01' and NO_CD = '03'";
                        string smtp_address = UtilClass.toStr(dv[0]["NO_CD_NM"], "");
                        dv.RowFilter = "CATE_CD = 'S' and GRP_CD = 'S01' and NO_CD = '04'";
                        // toInt falls back to 0 when the port value cannot be read as a number.
                        int smtp_port = UtilClass.toInt(dv[0]["NO_CD_NM"], 0);
                        string id = "<SMTP_USER>";
                        string password = "<SMTP_PASSWORD>";

                        // IndexOf > 0 requires the matched text after the first character of the
                        // host name, so a host starting with it takes the other branch.
                        if (smtp_address.IndexOf("naver") > 0)
                        {
                            // This branch sends with System.Net.Mail.SmtpClient over SSL using the
                            // id and password, then resets the cursor and reports success once
                            // Send returns.
                            SmtpClient smtp = new SmtpClient(smtp_address, smtp_port); //SmtpClient 생성 - smtp.your-mailserver.com에 포트번호:메일서버PORT번호
                            smtp.UseDefaultCredentials = false; //smtp 사용자지격증명을 사용안함의 뜻
                            smtp.EnableSsl = true;
                            smtp.DeliveryMethod = SmtpDeliveryMethod.Network; //네트워크
                            smtp.Credentials = new NetworkCredential(id, password);
                            smtp.Send(mail);
                            smtp.Dispose();
                            owner.Cursor = Cursors.Arrow;
                            XtraMessageBox.Show("메일을 발송하였습니다.");
                        }
                        else
                        {
                            // Any other host uses the AegisImplicitMail socket client with SSL and
                            // Base64 authentication, reporting its result through the
                            // SendCompleted callback.
                            AegisImplicitMail.SmtpSocketClient smtp = new AegisImplicitMail.SmtpSocketClient();

                            smtp.Host = smtp_address;
                            smtp.Port = smtp_port;
                            smtp.SslType = AegisImplicitMail.SslMode.Ssl;
                            smtp.User = id;
                            smtp.Password = password;
                            smtp.AuthenticationMode = AegisImplicitMail.AuthenticationType.Base64;
                            // The callback resets the owner's cursor and shows the error message
                            // if one is reported, otherwise a completion message unless the send
                            // was cancelled.
                            smtp.SendCompleted += (sendere, ee) =>
                            {
                                owner.Cursor = Cursors.Arrow;
                                if (ee.UserState != null) Console.Out.WriteLine(ee.UserState.ToString());
                                if (ee.Error != null)
                                    MessageBox.Show(ee.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                else if (!ee.Cancelled)
                                    MessageBox.Show("메일 발송 완료.", "메일", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            };
                            smtp.SendMail(mail);
                        }
                        // The message is disposed after the chosen send call returns.
                        mail.Dispose();
        }

        /// <summary>
        /// Sets the report the viewer displays; the print, PDF and mail handlers act only once a
        /// DocumentSource has been set this way.
        /// </summary>
        public void SetH1Report(XtraReport report)
        {
            this.documentViewer_Preview.DocumentSource = report;
        }

        /// <summary>
        /// Builds a MIME encoded word from str as UTF-8 bytes in Base64.
        /// </summary>
        static string getEncodeDisplayName(string str)
        {
            //UTF-8로 base64인코딩해서 작성
            //메일 보내는 사람이름(한글지원)
            Encoding enc = Encoding.UTF8;
            // BodyName of UTF-8 lowercased gives "utf-8", so for str "A" (byte 0x41, Base64
            // "QQ==") the result is "=?utf-8?B?QQ==?=".
            return "=?" + enc.BodyName.ToLower() + "?B?" + AegisImplicitMail.TransferEncoder.ToBase64(enc.GetBytes(str)) + "?=";
        }

        #region 사용자 정의 속성
        /* -------------------------------------------------------------------------------------------------------------- */
        /*  다중 발송 여부 속성                                                                                           */
        /* -------------------------------------------------------------------------------------------------------------- */
        #region 다중 발송 여부 속성
        [System.ComponentModel.DisplayName("H1 출력물 다중 발송여부")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("H1 속성")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("페이지별로 발송할지 여부")]
        public bool H1MultiMainSeld
        {
            // Reads and writes the same m_MultiSend flag that the mail button checks, so setting
            // it before ShowDialog changes what that button does.
            get { return m_MultiSend; }
            set { m_MultiSend = value; }
        }
        #endregion
        #endregion
    }
}
