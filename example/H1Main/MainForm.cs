/*
 * Builds the main window, which hosts work screens as MDI children and keeps grid layouts in
 * memory for as long as the process runs. Main starts it. The constructor records the window and
 * the program folder in ConstClass, adds the four layout columns and builds the toolbar. The
 * search, print and excel buttons start disabled and are switched together by the EnableToolButton
 * and DisableToolButton overrides. A click on one of them is passed to the active child's matching
 * method. saveLayout and initLayout share the layouts table, and loadLayout reads from it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PublicLib;

namespace H1Main
{
    // the caller's main window: opens the H1Sample module's screen and keeps grid layouts in memory
    public class MainForm : MainClass
    {
        /// <summary>
        /// Each row is one saved grid layout, keyed by namespace, class and grid view, with every
        /// column holding text. Nothing is written to disk, so all layouts are lost when the
        /// process ends.
        /// </summary>
        private readonly DataTable layouts = new DataTable();
        private readonly ToolStripButton searchButton = new ToolStripButton("조회");
        private readonly ToolStripButton printButton = new ToolStripButton("출력");
        private readonly ToolStripButton excelButton = new ToolStripButton("엑셀");

        public MainForm()
        {
            Text = "H1";
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            ConstClass._MAIN = this;
            ConstClass._RUN_PATH = AppDomain.CurrentDomain.BaseDirectory;
            ConstClass._ADMIN_YN = true;
            foreach (string name in new[] { "NAME_SPACE", "CLASS_NAME", "GRID_VIEW", "LAYOUT_DATA" }) layouts.Columns.Add(name);

            ToolStrip tools = new ToolStrip();
            ToolStripButton openButton = new ToolStripButton("샘플 화면");
            // The module "H1Sample" and class "SampleForm" match the SampleForm type below; the
            // other arguments are passed to runWorkForm as they stand.
            openButton.Click += (s, e) => runWorkForm("H1Sample", "SampleForm", "M0001", "샘플 화면", "Mau", "Contoh", "样品", "Sample", "N", 1, 1, 1, 1, 1, 1, 1, 1);
            // If no child is active, or the active child is not a CommonMDI, the click does
            // nothing.
            searchButton.Click += (s, e) => { if (ActiveMdiChild is CommonMDI) ((CommonMDI)ActiveMdiChild).searchProc(); };
            printButton.Click += (s, e) => { if (ActiveMdiChild is CommonMDI) ((CommonMDI)ActiveMdiChild).printProc(); };
            excelButton.Click += (s, e) => { if (ActiveMdiChild is CommonMDI) ((CommonMDI)ActiveMdiChild).excelProc(); };
            tools.Items.AddRange(new ToolStripItem[] { openButton, new ToolStripSeparator(), searchButton, printButton, excelButton });
            Controls.Add(tools);
            DisableToolButton();
        }

        public override void EnableToolButton() { searchButton.Enabled = printButton.Enabled = excelButton.Enabled = true; }
        public override void DisableToolButton() { searchButton.Enabled = printButton.Enabled = excelButton.Enabled = false; }

        public override DataTable loadLayout(string nameSpace, string className)
        {
            // ToTable copies the matching rows into a new table, so a caller's changes never reach
            // the stored layouts. When nothing matches, the result is an empty table with the four
            // columns.
            DataView view = new DataView(layouts, "NAME_SPACE = '" + nameSpace + "' and CLASS_NAME = '" + className + "'", "", DataViewRowState.CurrentRows);
            return view.ToTable();
        }

        public override void saveLayout(string nameSpace, string className, string gridView, string str)
        {
            // Deleting the row for the same namespace, class and grid first means that saving
            // twice leaves one row, which holds the latest string.
            initLayout(nameSpace, className, gridView);
            layouts.Rows.Add(nameSpace, className, gridView, str);
        }

        public override void initLayout(string nameSpace, string className, string gridView)
        {
            // Select returns an array snapshot, so removing rows inside this loop does not disturb
            // the enumeration. Removing them while enumerating layouts.Rows directly would throw.
            foreach (DataRow row in layouts.Select("NAME_SPACE = '" + nameSpace + "' and CLASS_NAME = '" + className + "' and GRID_VIEW = '" + gridView + "'"))
                layouts.Rows.Remove(row);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs, the clipboard and drag and
        /// drop.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
