/*
 * Tests the postal-code search form against a local EPost.EPostServer. The constructor starts that
 * server and installs it as WebRequest.DefaultWebProxy, so WebRequest calls that set no proxy of
 * their own go to it. Searches run from the button, from Enter in the keyword box, or through
 * FindProc. Results land in the grid's DataSource as a DataTable, and the tests check its rows,
 * the one-checked-row rule and ResultRow after OK or Enter. Dispose restores the proxy saved at
 * construction before stopping the server.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using PublicLib;
using Xunit;

namespace PublicLib.Tests
{
    public class PostNoTests : IDisposable
    {
        private readonly TestMain main = new TestMain();
        private readonly EPost.EPostServer server = new EPost.EPostServer(0);
        /// <summary>
        /// The default proxy is captured before the constructor replaces it, so Dispose can put it
        /// back.
        /// </summary>
        private readonly IWebProxy proxy = WebRequest.DefaultWebProxy;
        private readonly PostNoForm form;

        public PostNoTests()
        {
            server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);
            form = new PostNoForm();
            form.Show();
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = proxy;
            server.Stop();
            form.Dispose();
            main.Dispose();
        }

        /// <summary>
        /// This stays null until a search fills the grid; the empty-keyword test relies on that.
        /// </summary>
        private DataTable Rows { get { return (DataTable)Ui.Field<GridControl>(form, "gridControl_GRID").DataSource; } }
        /// <summary>
        /// The DataGridView indexer is [column, row], so Grid[0, 3] means column 0 of the fourth
        /// row.
        /// </summary>
        private DataGridView Grid { get { return Ui.GridOf(Ui.Field<GridControl>(form, "gridControl_GRID")); } }

        private static void Press(Control control, char key)
        {
            // OnKeyPress is protected on Control, so reflection raises it as if the key had been
            // typed. '\r' stands for Enter.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyPressEventArgs(key) });
        }

        private void Search(string keyword)
        {
            form.textEdit_SEARCH.Text = keyword;
            Ui.Field<SimpleButton>(form, "simpleButton_SEARCH").PerformClick();
        }

        [Fact]
        public void Search_ListsTheMatchingAddressesOnly()
        {
            Search("세종대로");
            // The expected order is the order the server returns, so reordering the rows would
            // fail this check.
            Assert.Equal(new[] { "03172", "04524", "04519", "03154" }, Rows.Rows.Cast<DataRow>().Select(r => r["POST_NO"]).ToArray());
            Assert.Equal(4, Grid.Rows.Count);

            form.textEdit_SEARCH.Text = "테헤란로 152";
            // Enter in the keyword box must run the same search as the search button.
            Press(form.textEdit_SEARCH, '\r');
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal("06236", row["POST_NO"]);
            Assert.Equal("서울특별시 강남구 테헤란로 152 (역삼동)", row["ADDR1"]);
            Assert.Equal("서울특별시 강남구 역삼동 737", row["OLD_ADDR"]);

            // more windows searching one after another, each answered
            for (int i = 0; i < 3; i++)
                using (PostNoForm another = new PostNoForm())
                {
                    another.Show();
                    another.textEdit_SEARCH.Text = "대학로";
                    // Assert.Empty expects no message box while FindProc runs. Opening three
                    // windows in a row checks that each later search is also answered.
                    Assert.Empty(Ui.Modal(another.FindProc, Ui.Answer(DialogResult.OK)));
                    Assert.Equal("34126", ((DataTable)Ui.Field<GridControl>(another, "gridControl_GRID").DataSource).Rows[0]["POST_NO"]);
                }
        }

        [Fact]
        public void CheckingASecondRowUnchecksTheFirst_AndOkReturnsTheCheckedRow()
        {
            Search("세종대로");
            // Column 0 is the check column. Checking row 1 and then row 3 must leave only row 3
            // checked, as the next assertion shows.
            Grid[0, 1].Value = true;
            Grid[0, 3].Value = true;
            Assert.Equal(new object[] { false, false, false, true }, Rows.Rows.Cast<DataRow>().Select(r => r["SEL_FIELD"]).ToArray());
            Ui.Field<SimpleButton>(form, "simpleButton_YES").PerformClick();
            // Row 3 of the 세종대로 results is 03154, the checked row that OK returns.
            Assert.Equal("03154", form.ResultRow["POST_NO"]);
            Assert.Equal(DialogResult.Yes, form.DialogResult);
        }

        [Fact]
        public void OkOrEnterWithNoneChecked_ReturnTheFocusedRow()
        {
            Search("세종대로");
            // With nothing checked, focusing row 2 makes OK return that row (04519) and mark its
            // SEL_FIELD true.
            Grid.CurrentCell = Grid[2, 2];
            Ui.Field<SimpleButton>(form, "simpleButton_YES").PerformClick();
            Assert.Equal("04519", form.ResultRow["POST_NO"]);
            Assert.Equal(true, form.ResultRow["SEL_FIELD"]);

            PostNoForm second = new PostNoForm();
            second.Show();
            second.textEdit_SEARCH.Text = "테헤란로";
            // FindProc is called directly, with no button click.
            second.FindProc();
            DataGridView grid = Ui.GridOf(Ui.Field<GridControl>(second, "gridControl_GRID"));
            // Row 1 of the 테헤란로 results is 06236.
            grid.CurrentCell = grid[1, 1];
            // ProcessDialogKey is protected, so reflection sends Enter to the grid the way the
            // keyboard would.
            typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Enter });
            Assert.Equal("06236", second.ResultRow["POST_NO"]);
            Assert.Equal(DialogResult.Yes, second.DialogResult);
        }

        [Fact]
        public void AnEmptyKeyword_AsksForOne()
        {
            // A keyword of spaces only counts as empty: exactly one prompt appears and no search
            // runs, so Rows stays null.
            Assert.Equal(new[] { "찾으실 도로명 주소를 입력하십시오!" }, Ui.Modal(() => Search("  "), Ui.Answer(DialogResult.OK)));
            Assert.Null(Rows);
        }
    }
}
