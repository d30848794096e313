/*
 * Exercises CommonPreview: showing a grid through showPreview, printing, page setup, zoom, saving
 * and opening .prnx files, PDF and Excel export, and the fax and mail send prompts. The internal
 * helpers Items, ReportPreview and DocumentOf build a two-row report preview and reach its printed
 * document. MailTests reuses them. Print output is checked by capturing Console.Out around the
 * print button. Each test owns a temp folder that Dispose deletes.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.DocumentView;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using PublicLib;
using Xunit;

namespace PublicLib.Tests
{
    public class PreviewTests : IDisposable
    {
        private readonly TestMain main = new TestMain();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "preview-" + Guid.NewGuid().ToString("N"));

        public PreviewTests() { Directory.CreateDirectory(folder); }

        public void Dispose()
        {
            main.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The rows stay in this order, and printed documents put a header row first. That makes
        /// document Rows[1] 볼트 and Rows[2] 너트; in the Excel sheet the title is in row 1, the
        /// headers in row 2 and 너트 in row 4.
        /// </summary>
        internal static DataTable Items()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ITEM_NM");
            table.Columns.Add("QTY", typeof(int));
            table.Rows.Add("볼트", 30);
            table.Rows.Add("너트", 10);
            return table;
        }

        /// <summary>
        /// The report's Name "ItemReport" is what the tests later expect as the document title. The
        /// preview is shown before it is returned so its buttons can be clicked.
        /// </summary>
        internal static CommonPreview ReportPreview(bool mail, bool fax)
        {
            CommonPreview preview = new CommonPreview("품목 보고서", mail, fax);
            preview.SetH1Report(new XtraReport { Name = "ItemReport", DataSource = Items() });
            preview.Show();
            return preview;
        }

        /// <summary>
        /// Single throws unless the form holds exactly one DocumentViewer.
        /// </summary>
        internal static Document DocumentOf(Form preview) { return Ui.All(preview).OfType<DocumentViewer>().Single().PrintingSystem.Document; }

        private static void Click(CommonPreview preview, string button, Func<Form, bool> handle)
        {
            // The collected list is thrown away; tests that need the message texts call Ui.Modal
            // themselves.
            Ui.Modal(Ui.Field<SimpleButton>(preview, button).PerformClick, handle);
        }

        [Fact]
        public void ShowPreview_ShowsTheGridsTitleCaptionsAndRows_OnA4()
        {
            GridControl grid = new GridControl();
            GridView view = new GridView();
            grid.MainView = view;
            grid.DataSource = Items();
            // Only QTY gets a caption, so the expected header row is "ITEM_NM" followed by "수량".
            view.Columns["QTY"].Caption = "수량";
            Document document = null;
            bool buttonsShown = true;
            StringWriter printed = new StringWriter();
            TextWriter console = Console.Out;
            // When showPreview is called with true, the test expects a landscape A4 page with the
            // PDF and Mail buttons hidden.
            Ui.Modal(() => CommonPreview.showPreview(grid, "품목 목록", true), form =>
            {
                document = DocumentOf(form);
                // Console is redirected only around the print click, and the finally block
                // restores it even when the click throws.
                Console.SetOut(printed);
                try { Ui.Field<SimpleButton>(form, "simpleButton_PrintD").PerformClick(); }
                finally { Console.SetOut(console); }
                buttonsShown = Ui.Field<SimpleButton>(form, "simpleButton_PDF").Visible || Ui.Field<SimpleButton>(form, "simpleButton_Mail").Visible;
                form.Close();
                return true;
            });
            Assert.Equal("품목 목록", document.Title);
            Assert.Equal(new[] { "ITEM_NM", "수량" }, document.Rows[0]);
            Assert.Equal(new[] { "너트", "10" }, document.Rows[2]);
            Assert.True(document.PageSettings.Landscape);
            Assert.Equal(System.Drawing.Printing.PaperKind.A4, document.PageSettings.PaperKind);
            Assert.False(buttonsShown);
            Assert.Contains("너트", printed.ToString());
        }

        [Fact]
        public void SaveThenOpen_RoundTripsAPrnxFile()
        {
            string path = Path.Combine(folder, "items.prnx");
            CommonPreview first = ReportPreview(false, false);
            Click(first, "simpleButton_PrintSetup", form =>
            {
                // Setting the only NumericUpDown to 30 is expected to give margins of 30 on all
                // four sides, as checked after reopening.
                Ui.All(form).OfType<NumericUpDown>().Single().Value = 30;
                form.AcceptButton.PerformClick();
                return true;
            });
            Click(first, "simpleButton_Save", form => Ui.ChooseFile(form, path));
            Assert.True(File.Exists(path));

            // The second preview starts from an empty report named "Empty". After Open, its title
            // and rows must match the saved file, which shows the .prnx file was actually loaded.
            CommonPreview second = new CommonPreview("빈 보고서", false, false);
            second.SetH1Report(new XtraReport { Name = "Empty" });
            second.Show();
            Click(second, "simpleButton_Open", form => Ui.ChooseFile(form, path));
            Assert.Equal("ItemReport", DocumentOf(second).Title);
            Assert.Equal(DocumentOf(first).Rows, DocumentOf(second).Rows);
            Assert.Equal(new System.Drawing.Printing.Margins(30, 30, 30, 30), DocumentOf(second).PageSettings.Margins);
            first.Dispose();
            second.Dispose();
        }

        [Fact]
        public void PdfAndExcel_WriteTheDocumentAndOfferToOpenIt()
        {
            string pdf = Path.Combine(folder, "items.pdf"), xlsx = Path.Combine(folder, "items.xlsx");
            CommonPreview preview = ReportPreview(true, false);
            // Message boxes get No, which declines the offer to open the written file; every other
            // form is treated as the file dialog and given the path.
            Func<Form, string, bool> answer = (form, path) => Ui.IsMessage(form) ? Ui.Answer(DialogResult.No)(form) : Ui.ChooseFile(form, path);
            Click(preview, "simpleButton_PDF", form => answer(form, pdf));
            // This needs pdftotext on the PATH. "-layout" keeps columns on one line so the pattern
            // 볼트\s+30 can match, and "-" sends the text to standard output.
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            // Standard output is read to the end before WaitForExit, so a full output pipe cannot
            // block the child process.
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            Assert.Contains("ItemReport", text);
            Assert.Matches(@"볼트\s+30", text);

            Click(preview, "simpleButton_Excel", form => answer(form, xlsx));
            using (XLWorkbook book = new XLWorkbook(xlsx))
            {
                IXLWorksheet sheet = book.Worksheets.First();
                Assert.Equal("ItemReport", sheet.Cell(1, 1).GetString());
                Assert.Equal("QTY", sheet.Cell(2, 2).GetString());
                Assert.Equal("너트", sheet.Cell(4, 1).GetString());
            }
            preview.Dispose();
        }

        [Fact]
        public void PrintButtons_PrintZoomAndSetUpThePage()
        {
            CommonPreview preview = ReportPreview(false, false);
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try { Ui.Field<SimpleButton>(preview, "simpleButton_PrintD").PerformClick(); }
            finally { Console.SetOut(console); }
            Assert.Contains("볼트", printed.ToString());

            Click(preview, "simpleButton_PrintSetup", form =>
            {
                // Ticking the only CheckBox in the setup form is expected to switch the page to
                // landscape.
                Ui.All(form).OfType<CheckBox>().Single().Checked = true;
                form.AcceptButton.PerformClick();
                return true;
            });
            Assert.True(DocumentOf(preview).PageSettings.Landscape);

            DocumentViewer viewer = Ui.All(preview).OfType<DocumentViewer>().Single();
            float zoom = viewer.Zoom;
            // One zoom in must raise the zoom above its starting value. Two zoom outs after that
            // must bring it below the start.
            Ui.Field<SimpleButton>(preview, "simpleButton_ZoomIn").PerformClick();
            Assert.True(viewer.Zoom > zoom);
            Ui.Field<SimpleButton>(preview, "simpleButton_ZoomOut").PerformClick();
            Ui.Field<SimpleButton>(preview, "simpleButton_ZoomOut").PerformClick();
            Assert.True(viewer.Zoom < zoom);
            preview.Dispose();
        }

        [Fact]
        public void FaxAndMultiSendMail_AskThenCloseWithTheirSendType()
        {
            CommonPreview preview = ReportPreview(true, true);
            // Answering No must leave m_SendType empty; answering Yes sets "FAX" and closes the
            // form with DialogResult.Yes.
            Assert.Contains("팩스를 전송하시겠습니까?", Ui.Modal(Ui.Field<SimpleButton>(preview, "simpleButton_Fax").PerformClick, Ui.Answer(DialogResult.No)));
            Assert.Equal("", preview.m_SendType);
            Click(preview, "simpleButton_Fax", Ui.Answer(DialogResult.Yes));
            Assert.Equal("FAX", preview.m_SendType);
            Assert.Equal(DialogResult.Yes, preview.DialogResult);

            preview = ReportPreview(true, true);
            // With H1MultiMainSeld set, the mail button asks for confirmation and then closes with
            // send type "EMAIL", instead of opening the mail form.
            preview.H1MultiMainSeld = true;
            Assert.Contains("메일을 발송하시겠습니까?", Ui.Modal(Ui.Field<SimpleButton>(preview, "simpleButton_Mail").PerformClick, Ui.Answer(DialogResult.Yes)));
            Assert.Equal("EMAIL", preview.m_SendType);
            Assert.Equal(DialogResult.Yes, preview.DialogResult);
        }
    }
}
