// Stand-in for DevExpress printing and reports (not served by any registry here). A renderer and a printer
// are not rebuilt: a printing system holds a plain document (a title and rows of cells, laid out in pages of
// text lines under its page settings); the viewer draws those lines; Print writes them to standard output;
// the exports write a small PDF of the lines and an .xlsx of the cells (through ClosedXML).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.DocumentView;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.DocumentView
{
    // paper (portrait size in hundredths of an inch), orientation and margins: no printer is needed to hold them
    public class DocumentPageSettings
    {
        public static readonly Dictionary<PaperKind, Size> Papers = new Dictionary<PaperKind, Size> {
            { PaperKind.A4, new Size(827, 1169) }, { PaperKind.A3, new Size(1169, 1654) }, { PaperKind.B5, new Size(717, 1012) },
            { PaperKind.Letter, new Size(850, 1100) }, { PaperKind.Legal, new Size(850, 1400) } };

        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public Size PaperSize { get { return Papers[PaperKind]; } }
        // the page as it lies, landscape or not
        public Size PageSize { get { return Landscape ? new Size(PaperSize.Height, PaperSize.Width) : PaperSize; } }
    }

    public class Document
    {
        public string Title { get; set; } = "";
        public List<string[]> Rows { get; } = new List<string[]>();
        public DocumentPageSettings PageSettings { get; } = new DocumentPageSettings();

        // the rows as they fall on pages, each page headed by the title and the first row (the captions)
        public List<List<string[]>> Pages()
        {
            int height = PageSettings.PageSize.Height - PageSettings.Margins.Top - PageSettings.Margins.Bottom;
            int perPage = Math.Max(3, height / 17 - 2);
            List<string[]> head = new List<string[]>();
            if (Title != "") head.Add(new[] { Title });
            if (Rows.Count > 0) head.Add(Rows[0]);
            List<List<string[]>> pages = new List<List<string[]>>();
            for (int i = 1; i < Rows.Count || pages.Count == 0; i += perPage)
                pages.Add(head.Concat(Rows.Skip(i).Take(perPage)).ToList());
            return pages;
        }

        // the pages as text lines, each column padded to its widest cell (a wide character counts twice)
        public List<List<string>> PageLines()
        {
            int[] widths = new int[Rows.Count == 0 ? 0 : Rows.Max(r => r.Length)];
            foreach (string[] row in Rows)
                for (int i = 0; i < row.Length; i++) widths[i] = Math.Max(widths[i], Width(row[i]));
            return Pages().Select(p => p.Select(r => r.Length == 1 && r[0] == Title && Title != "" ? Title
                : string.Concat(r.Select((c, i) => (c ?? "") + new string(' ', widths[i] - Width(c) + 2))).TrimEnd()).ToList()).ToList();
        }

        public static bool IsWide(char c) { return c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFF00 && c <= 0xFF60)); }
        public static int Width(string text) { return (text ?? "").Sum(c => IsWide(c) ? 2 : 1); }
    }
}

namespace DevExpress.Printing
{
    public static class XlsxExport
    {
        public static void Write(string path, string sheetName, IEnumerable<object[]> rows)
        {
            using (ClosedXML.Excel.XLWorkbook book = new ClosedXML.Excel.XLWorkbook())
            {
                ClosedXML.Excel.IXLWorksheet sheet = book.Worksheets.Add(sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName);
                int r = 1;
                foreach (object[] row in rows)
                {
                    for (int c = 0; c < row.Length; c++)
                        sheet.Cell(r, c + 1).Value = row[c] == null || row[c] == DBNull.Value ? "" : row[c];
                    r++;
                }
                book.SaveAs(path);
            }
        }
    }

    // a small PDF writer: one page per page of lines, a monospaced Type0 font whose codes are UTF-16 units
    // mapped back to text by a ToUnicode CMap, so that any text reads back
    public static class PdfExport
    {
        public static void Write(string path, Document document)
        {
            Size size = document.PageSettings.PageSize;
            int w = size.Width * 72 / 100, h = size.Height * 72 / 100;
            List<List<string>> pages = document.PageLines();
            List<string> objects = new List<string>();
            int pagesObj = 2, fontObj = 3, first = 6;
            StringBuilder cmap = new StringBuilder("/CIDInit /ProcSet findresource begin 12 dict begin begincmap /CMapName /UCS2 def 1 begincodespacerange <0000> <FFFF> endcodespacerange\n256 beginbfrange\n");
            for (int hi = 0; hi < 256; hi++) cmap.AppendFormat("<{0:X2}00> <{0:X2}FF> <{0:X2}00>\n", hi);
            cmap.Append("endbfrange endcmap CMapName currentdict /CMap defineresource pop end end");
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Count " + pages.Count + " /Kids [" + string.Join(" ", pages.Select((p, i) => (first + i * 2) + " 0 R")) + "] >>");
            objects.Add("<< /Type /Font /Subtype /Type0 /BaseFont /NanumGothicCoding /Encoding /Identity-H /DescendantFonts [4 0 R] /ToUnicode 5 0 R >>");
            objects.Add("<< /Type /Font /Subtype /CIDFontType2 /BaseFont /NanumGothicCoding /CIDSystemInfo << /Registry (Adobe) /Ordering (Identity) /Supplement 0 >> /FontDescriptor << /Type /FontDescriptor /FontName /NanumGothicCoding /Flags 33 /FontBBox [0 -200 1000 800] /ItalicAngle 0 /Ascent 800 /Descent -200 /CapHeight 700 /StemV 80 >> /DW 500 /W [4352 4447 1000 11904 42191 1000 44032 55203 1000 63744 64255 1000 65280 65376 1000] /CIDToGIDMap /Identity >>");
            objects.Add(Stream(cmap.ToString()));
            foreach (List<string> page in pages)
            {
                StringBuilder text = new StringBuilder("BT /F1 9 Tf 11 TL " + 36 + " " + (h - 40) + " Td\n");
                foreach (string line in page)
                    text.Append("<" + string.Concat(line.Select(c => ((int)c).ToString("X4"))) + "> Tj T*\n");
                text.Append("ET");
                objects.Add("<< /Type /Page /Parent " + pagesObj + " 0 R /MediaBox [0 0 " + w + " " + h + "] /Resources << /Font << /F1 " + fontObj + " 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add(Stream(text.ToString()));
            }
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                Encoding latin = Encoding.GetEncoding("ISO-8859-1");
                List<long> offsets = new List<long>();
                Action<string> put = s => { byte[] b = latin.GetBytes(s); file.Write(b, 0, b.Length); };
                put("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(file.Position);
                    put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = file.Position;
                put("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
                put("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }

        private static string Stream(string content)
        {
            return "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream";
        }
    }
}

namespace DevExpress.XtraPrinting
{
    public enum BrickAlignment { None, Near, Center, Far }

    public class PageHeaderArea
    {
        public List<string> Content { get; } = new List<string>();
        public BrickAlignment LineAlignment { get; set; }
    }

    public class PageHeaderFooter
    {
        public PageHeaderArea Header { get; } = new PageHeaderArea();
    }

    public class PrintingSystem : Component
    {
        private Document document = new Document();

        public event EventHandler DocumentChanged;

        public Document Document
        {
            get { return document; }
            set { document = value; if (DocumentChanged != null) DocumentChanged(this, EventArgs.Empty); }
        }

        // .prnx here: the document as XML
        public void SaveDocument(string filePath)
        {
            new XElement("Document", new XAttribute("Title", document.Title),
                new XAttribute("Landscape", document.PageSettings.Landscape),
                new XAttribute("PaperKind", document.PageSettings.PaperKind),
                new XAttribute("Margins", new MarginsConverter().ConvertToInvariantString(document.PageSettings.Margins)),
                document.Rows.Select(r => new XElement("Row", r.Select(c => new XElement("Cell", c ?? "")))))
                .Save(filePath);
        }

        public void LoadDocument(string filePath)
        {
            XElement root = XDocument.Load(filePath).Root;
            Document loaded = new Document { Title = (string)root.Attribute("Title") };
            loaded.PageSettings.Landscape = (bool)root.Attribute("Landscape");
            loaded.PageSettings.PaperKind = (PaperKind)Enum.Parse(typeof(PaperKind), (string)root.Attribute("PaperKind"));
            loaded.PageSettings.Margins = (Margins)new MarginsConverter().ConvertFromInvariantString((string)root.Attribute("Margins"));
            loaded.Rows.AddRange(root.Elements("Row").Select(r => r.Elements("Cell").Select(c => c.Value).ToArray()));
            Document = loaded;
        }

        /// <summary>
        /// The written PDF names its font but embeds no font program, so a reader shows the text in
        /// a substitute font. DevExpress's PDF export embeds the fonts the document uses.
        /// </summary>
        public void ExportToPdf(string filePath) { DevExpress.Printing.PdfExport.Write(filePath, document); }

        public void ExportToXlsx(string filePath)
        {
            IEnumerable<object[]> rows = document.Rows.Select(r => r.Cast<object>().ToArray());
            if (document.Title != "") rows = new[] { new object[] { document.Title } }.Concat(rows);
            DevExpress.Printing.XlsxExport.Write(filePath, "Sheet1", rows);
        }

        // the printer is a device: printing writes the pages' lines to standard output
        public void Print()
        {
            List<List<string>> pages = document.PageLines();
            for (int i = 0; i < pages.Count; i++)
            {
                Console.Out.WriteLine("--- page " + (i + 1) + "/" + pages.Count + " ---");
                foreach (string line in pages[i]) Console.Out.WriteLine(line);
            }
            Console.Out.Flush();
        }

        public void PrintDlg()
        {
            using (System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog { PrinterSettings = new PrinterSettings(), UseEXDialog = true })
                if (dialog.ShowDialog() == DialogResult.OK) Print();
        }

        // the page setup dialog (Windows Forms' own needs an installed printer): paper, orientation, margins
        public void PageSetup()
        {
            DocumentPageSettings settings = document.PageSettings;
            using (Form dialog = new Form { Text = "Page Setup", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 150), MinimizeBox = false, MaximizeBox = false })
            {
                ComboBox paper = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 10), Width = 150 };
                paper.Items.AddRange(DocumentPageSettings.Papers.Keys.Cast<object>().ToArray());
                paper.SelectedItem = settings.PaperKind;
                CheckBox landscape = new CheckBox { Text = "Landscape", Checked = settings.Landscape, Location = new Point(90, 40), AutoSize = true };
                NumericUpDown margin = new NumericUpDown { Maximum = 300, Value = settings.Margins.Left, Location = new Point(90, 70), Width = 70 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 110) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(170, 110) };
                dialog.Controls.AddRange(new Control[] { new Label { Text = "Paper", Location = new Point(10, 13), AutoSize = true }, paper, landscape,
                    new Label { Text = "Margins", Location = new Point(10, 73), AutoSize = true }, margin, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog() != DialogResult.OK) return;
                settings.PaperKind = (PaperKind)paper.SelectedItem;
                settings.Landscape = landscape.Checked;
                // One box's value goes to all four margins, so margins that differed come back
                // equal after OK. DevExpress's page setup dialog edits each margin on its own.
                settings.Margins = new Margins((int)margin.Value, (int)margin.Value, (int)margin.Value, (int)margin.Value);
                Document = document;
            }
        }
    }

    public class PrintableComponentLink
    {
        public PrintableComponentLink(PrintingSystem printingSystem) { PrintingSystem = printingSystem; }

        public PrintingSystem PrintingSystem { get; private set; }
        public object Component { get; set; }
        public bool Landscape { get; set; }
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public object PageHeaderFooter { get; } = new PageHeaderFooter();

        // the grid's main view: the header's text, the shown columns' captions and the rows' display texts
        public void CreateDocument()
        {
            // The header's Content entries are joined into one title, which the viewer centres,
            // and LineAlignment is never read. In DevExpress, the Content entries fill the left,
            // centre and right parts of the page header on each page.
            Document document = new Document { Title = string.Join("  ", ((PageHeaderFooter)PageHeaderFooter).Header.Content.Where(c => !string.IsNullOrEmpty(c))) };
            document.PageSettings.Landscape = Landscape;
            // A paper kind outside the five sizes in Papers is dropped here, and the page stays
            // A4. DevExpress lays out pages for any PaperKind.
            if (DocumentPageSettings.Papers.ContainsKey(PaperKind)) document.PageSettings.PaperKind = PaperKind;
            GridView view = ((GridControl)Component).MainView as GridView;
            List<GridColumn> columns = view.ShownColumns();
            document.Rows.Add(columns.Select(c => c.Caption).ToArray());
            foreach (DataRow row in view.DataRows)
                document.Rows.Add(columns.Select(c => Text(row, c)).ToArray());
            PrintingSystem.Document = document;
        }

        private static string Text(DataRow row, GridColumn column)
        {
            object value = row.Table.Columns.Contains(column.FieldName) ? row[column.FieldName] : null;
            string format = column.DisplayFormat.FormatString;
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit edit = column.ColumnEdit as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit;
            if (string.IsNullOrEmpty(format) && edit != null) format = edit.Mask.EditMask;
            return value is IFormattable && !string.IsNullOrEmpty(format) ? ((IFormattable)value).ToString(format, null) : Convert.ToString(value);
        }
    }
}

namespace DevExpress.XtraPrinting.Preview
{
    // draws its printing system's document, page under page, at its zoom
    public class DocumentViewer : Panel
    {
        private PrintingSystem printingSystem;
        private object documentSource;
        private float zoom = 1f;

        public DocumentViewer()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.AppWorkspace;
        }

        public bool IsMetric { get; set; }
        public string Status { get; set; }
        public float Zoom { get { return zoom; } set { zoom = Math.Max(0.1f, Math.Min(5f, value)); Relayout(); } }

        public PrintingSystem PrintingSystem
        {
            get { return printingSystem; }
            set
            {
                if (printingSystem != null) printingSystem.DocumentChanged -= OnDocumentChanged;
                printingSystem = value;
                if (printingSystem != null) printingSystem.DocumentChanged += OnDocumentChanged;
                Relayout();
            }
        }

        // a report, or the printing system that was set
        public object DocumentSource
        {
            get { return documentSource ?? printingSystem; }
            set
            {
                documentSource = value;
                DevExpress.XtraReports.UI.XtraReport report = value as DevExpress.XtraReports.UI.XtraReport;
                if (report == null) return;
                report.CreateDocument();
                PrintingSystem = report.PrintingSystem;
            }
        }

        public void ZoomIn() { Zoom = zoom * 1.25f; }
        public void ZoomOut() { Zoom = zoom / 1.25f; }

        private void OnDocumentChanged(object sender, EventArgs e) { Relayout(); }

        private Size PageSize()
        {
            Size page = printingSystem.Document.PageSettings.PageSize;
            return new Size((int)(page.Width * zoom), (int)(page.Height * zoom));
        }

        private void Relayout()
        {
            if (printingSystem == null) return;
            Size page = PageSize();
            AutoScrollMinSize = new Size(page.Width + 40, (page.Height + 20) * printingSystem.Document.Pages().Count + 20);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (printingSystem == null) return;
            Size page = PageSize();
            Margins margins = printingSystem.Document.PageSettings.Margins;
            using (Font font = new Font(Font.FontFamily, 9f * zoom))
            {
                List<float> columns = new List<float>();
                foreach (string[] row in printingSystem.Document.Rows)
                    for (int i = 0; i < row.Length; i++)
                    {
                        if (columns.Count <= i) columns.Add(0);
                        columns[i] = Math.Max(columns[i], e.Graphics.MeasureString(row[i] ?? "", font).Width + 12 * zoom);
                    }
                int top = 20 + AutoScrollPosition.Y;
                foreach (List<string[]> rows in printingSystem.Document.Pages())
                {
                    Rectangle rect = new Rectangle(20 + AutoScrollPosition.X, top, page.Width, page.Height);
                    e.Graphics.FillRectangle(Brushes.White, rect);
                    e.Graphics.DrawRectangle(Pens.Black, rect);
                    float y = rect.Top + margins.Top * zoom;
                    foreach (string[] row in rows)
                    {
                        float x = rect.Left + margins.Left * zoom;
                        bool title = row.Length == 1 && row[0] == printingSystem.Document.Title;
                        for (int i = 0; i < row.Length; i++)
                        {
                            e.Graphics.DrawString(row[i], font, Brushes.Black, title ? rect.Left + (rect.Width - e.Graphics.MeasureString(row[i], font).Width) / 2 : x, y);
                            x += i < columns.Count ? columns[i] : 0;
                        }
                        y += 17 * zoom;
                    }
                    top += page.Height + 20;
                }
            }
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    // a report over its DataSource table: its name as the title, the table's column names and rows
    public class XtraReport : Component
    {
        public XtraReport() { PrintingSystem = new PrintingSystem(); }

        public string Name { get; set; } = "";
        public object DataSource { get; set; }
        public PrintingSystem PrintingSystem { get; private set; }

        public void CreateDocument()
        {
            Document document = new Document { Title = Name };
            DataTable table = DataSource is DataView ? ((DataView)DataSource).ToTable() : DataSource as DataTable;
            if (table != null)
            {
                document.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => c.Caption).ToArray());
                foreach (DataRow row in table.Rows) document.Rows.Add(row.ItemArray.Select(v => Convert.ToString(v)).ToArray());
            }
            PrintingSystem.Document = document;
        }

        public void Print() { PrintingSystem.Print(); }
        public void PrintDialog() { PrintingSystem.PrintDlg(); }
        public void ShowPageSetupDialog() { PrintingSystem.PageSetup(); }
        public void ExportToPdf(string path) { PrintingSystem.ExportToPdf(path); }
        public void ExportToXlsx(string path) { PrintingSystem.ExportToXlsx(path); }
    }
}
