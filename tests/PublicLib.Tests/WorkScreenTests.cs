/*
 * xUnit tests of PublicLib work screens. They open modules through TestMain, drive keys and
 * closing on KeyScreen, and localize a LocaleForm. xUnit builds a new class instance per test, so
 * each test gets a fresh, shown TestMain with the run path set to the test output folder and debug
 * mode off. Dispose turns debug mode off again and disposes the main window. Statics such as
 * culture and locale mode that a test changes are restored in that test's finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PublicLib;
using Xunit;

namespace PublicLib.Tests
{
    // a work screen with a grid, as a module writes one
    public class KeyScreen : CommonMDI
    {
        public List<string> Procs = new List<string>();
        public GridControl Grid = new GridControl { Dock = DockStyle.Fill };
        public GridView View = new GridView { Name = "gridView_KEY" };

        public KeyScreen()
        {
            // The view is attached before the grid joins the form, so the form sees the grid with
            // its named view.
            Grid.MainView = View;
            Controls.Add(Grid);
        }

        public bool Press(Keys keys)
        {
            // An empty message suffices because only keys is examined; the result tells whether
            // the screen handled the key.
            Message msg = new Message();
            return ProcessCmdKey(ref msg, keys);
        }

        public override void searchProc() { Procs.Add("search"); }
        public override void refreshProc() { Procs.Add("refresh"); }
        public override void newProc() { Procs.Add("new"); }
        public override void deleteProc() { Procs.Add("delete"); }
        public override void saveProc() { Procs.Add("save"); }
        public override void printProc() { Procs.Add("print"); }
        public override void excelProc() { Procs.Add("excel"); }
    }

    public class LocaleForm : CommonForm
    {
        public LocaleForm() { Name = "LocaleForm"; }
    }

    public class WorkScreenTests : IDisposable
    {
        private readonly TestMain main = new TestMain();
        /// <summary>
        /// Exactly one trailing separator, so plain concatenation forms file paths: "C:\out\" is
        /// trimmed to "C:\out" and then becomes "C:\out\" again.
        /// </summary>
        private readonly string here = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;

        public WorkScreenTests()
        {
            ConstClass._RUN_PATH = here;
            ConstClass._DEBUG_MODE = false;
            main.Show();
        }

        public void Dispose()
        {
            ConstClass._DEBUG_MODE = false;
            main.Dispose();
        }

        /// <summary>
        /// Builds the layout text of a five-column view with one column hidden and one given width,
        /// the rest at 60.
        /// </summary>
        private static string Layout(string hidden, string field, int width)
        {
            GridControl grid = new GridControl();
            GridView view = new GridView { Name = "gridView_ITEM" };
            grid.MainView = view;
            foreach (string name in new[] { "CHK_YN", "ITEM_CD", "ITEM_NM", "QTY", "PRICE" })
                view.Columns.Add(new GridColumn { FieldName = name, Visible = name != hidden, Width = name == field ? width : 60 });
            MemoryStream stream = new MemoryStream();
            view.SaveLayoutToStream(stream, DevExpress.Utils.OptionsLayoutBase.FullLayout);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        [Fact]
        public void RunWorkForm_OpensTheModulesScreenWithItsInfoTitleAndLayout()
        {
            // Stored before opening so loadLayout finds it. With ITEM_NM hidden, the visible order
            // is CHK_YN 0, ITEM_CD 1, QTY 2, which the VisibleIndex assert below checks.
            main.Layouts.Rows.Add("H1Sample", "SampleForm", "gridView_ITEM", Layout("ITEM_NM", "QTY", 150));
            // the module open elsewhere for reading only
            using (new FileStream(here + "H1Sample.dll", FileMode.Open, FileAccess.Read, FileShare.Read))
                main.Open("H1Sample", "SampleForm");

            CommonMDI form = (CommonMDI)main.MdiChildren.Single();
            Assert.Equal("H1Sample.SampleForm", form.GetType().FullName);
            Assert.Equal("SampleForm", form.Name);
            Assert.Equal("샘플 화면", form.Text);
            Assert.Equal("M0001", form.m_MenuID);
            // The names differ from the real ones only in case, so the comparison must ignore
            // case.
            Assert.True(form.isEqual("h1sample", "SAMPLEFORM"));
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            GridView view = (GridView)Ui.All(form).OfType<GridControl>().Single().MainView;
            Assert.False(view.Columns["ITEM_NM"].Visible);
            Assert.Equal(150, view.Columns["QTY"].Width);
            Assert.Equal(2, view.Columns["QTY"].VisibleIndex);
            form.Close();
        }

        [Fact]
        public void RunWorkForm_ThrowsForAMissingModule_AndReadsTheModulePathInDebugMode()
        {
            Exception missing = Assert.Throws<Exception>(() => main.Open("H1Missing", "SampleForm"));
            Assert.StartsWith("해당 메뉴의 실행파일이 존재하지 않습니다.", missing.Message);

            // Pointing the run path at a missing folder makes the normal lookup fail. Debug mode,
            // with the module named in upper case and its module path set to the output folder,
            // then lets it open.
            ConstClass._RUN_PATH = Path.Combine(Path.GetTempPath(), "no-run-path") + Path.DirectorySeparatorChar;
            Assert.Throws<Exception>(() => main.Open("H1Sample", "SampleForm"));
            ConstClass._DEBUG_MODE = true;
            ConstClass._DEBUG_LIST = new List<string> { "H1SAMPLE" };
            ConstClass._MODULE_PATH = here;
            main.Open("H1Sample", "SampleForm");
            Assert.Single(main.MdiChildren);
        }

        [Fact]
        public void CommonMDI_OnItsOwn_KeysReachTheScreensProcs()
        {
            KeyScreen screen = new KeyScreen();
            screen.Show();
            // Key order matches the expected order of Procs below.
            foreach (Keys key in new[] { Keys.F3, Keys.F5, Keys.Control | Keys.N, Keys.Control | Keys.Delete, Keys.Control | Keys.S, Keys.Control | Keys.P, Keys.Control | Keys.E })
                Assert.True(screen.Press(key));
            Assert.Equal(new[] { "search", "refresh", "new", "delete", "save", "print", "excel" }, screen.Procs);
            Assert.False(screen.Press(Keys.F6));
            // Ctrl+F4 is expected to close and dispose the screen.
            screen.Press(Keys.Control | Keys.F4);
            Assert.True(screen.IsDisposed);
        }

        [Fact]
        public void CommonMDI_AsMdiChild_ActivationDrivesTheToolbar()
        {
            KeyScreen first = new KeyScreen { MdiParent = main }, second = new KeyScreen { MdiParent = main };
            first.Show();
            Ui.Pump();
            // Showing the first child activates it, and the main window is asked to enable the
            // toolbar.
            Assert.Equal("enable", main.Calls.Last());
            second.Show();
            Ui.Pump();
            Assert.Contains("disable", main.Calls);
            main.Calls.Clear();
            second.Close();
            // With m_SAVE_YN set, each change of DataSaved is passed to SetEnableSaveButton as its
            // negation.
            first.m_SAVE_YN = 1;
            first.DataSaved = false;
            Assert.Equal("save button True", main.Calls.Last());
            first.DataSaved = true;
            Assert.Equal("save button False", main.Calls.Last());
            first.Close();
            Ui.Pump();
            // Once the last child closes, the toolbar is disabled.
            Assert.Equal("disable", main.Calls.Last());
        }

        [Fact]
        public void CommonMDI_AsksBeforeClosingWithChangedRows()
        {
            KeyScreen screen = new KeyScreen();
            DataTable table = new DataTable();
            table.Columns.Add("NAME");
            table.Rows.Add("a");
            // Accepting changes makes the row unchanged, so an untouched screen raises no
            // question, as the empty Modal result shows.
            table.AcceptChanges();
            screen.Grid.DataSource = table;
            screen.Show();
            Assert.Empty(Ui.Modal(() => { }, Ui.Answer(DialogResult.Yes)));

            table.Rows[0]["NAME"] = "b";
            // Answering Yes keeps the screen open, and only the No answer lets it be disposed.
            List<string> asked = Ui.Modal(screen.Close, Ui.Answer(DialogResult.Yes));
            Assert.Contains("변경된 내용이 있습니다. 저장하시겠습니까?", asked.Single());
            Assert.False(screen.IsDisposed);

            Ui.Modal(screen.Close, Ui.Answer(DialogResult.No));
            Assert.True(screen.IsDisposed);
        }

        [Fact]
        public void SetH1Language_SwitchesTheCultureAndLocalizesTitleAndGridMenu()
        {
            // Culture and locale mode are process-wide, so they are restored in finally for later
            // tests.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            ConstClass._LOCALE_MODE = true;
            LangClass._VIEW = CoreTests.LanguageView();
            try
            {
                LocaleForm form = new LocaleForm();
                LangClass.SetH1Language("en-US", form);
                Assert.Equal("en-US", Thread.CurrentThread.CurrentCulture.Name);
                Assert.True(ConstClass._IS_ENG && !ConstClass._IS_KOR);
                Assert.Equal("Locale screen", form.Text);
                Assert.Equal("Show group panel", form.m_ShowGroupPanel.Caption);
                Assert.Equal("Split", form.m_Split.Caption);
                // This caption is expected to keep its Korean text while its neighbours turn
                // English.
                Assert.Equal("세로", form.m_SplitVert.Caption);
                Assert.Equal("Average", form.m_FooterAvg.Caption);
            }
            finally
            {
                ConstClass._LOCALE_MODE = false;
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
