/*
 * Drives CommonPopup's grid context menu on a small popup. Each test builds a GridPopup, opens the
 * menu with Ui.RightClick over a column, presses a bar item with PerformClick, and checks the
 * view's data rows, the view's settings or the calls TestMain records. Drawn rows are read through
 * Ui.GridOf, whose DataGridView columns carry their GridColumn in Tag. xUnit makes a new
 * GridMenuTests per test, so each test gets its own TestMain. Admin mode is on from the
 * constructor until Dispose.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using PublicLib;
using Xunit;

namespace PublicLib.Tests
{
    // a popup with one grid, set up as the program sets up a popup: setPopupInitial
    public class GridPopup : CommonPopup
    {
        public GridControl Grid = new GridControl { Dock = DockStyle.Fill };
        public GridView View;
        /// <summary>
        /// Rows go in as QTY 30, 10, 20, 40 and groups B, A, B, A, so sorting or grouping visibly
        /// changes the order: ascending QTY gives 10, 20, 30, 40 and grouping gives A, A, B, B.
        /// </summary>
        public DataTable Table = new DataTable();
        /// <summary>
        /// Holds only PanelEdit, so ClearBinding given this panel reaches PanelEdit but not
        /// NameEdit.
        /// </summary>
        public Panel Editors = new Panel();
        public TextEdit NameEdit = new TextEdit(), PanelEdit = new TextEdit();
        /// <summary>
        /// Its text must survive ClearBinding; only editors are blanked.
        /// </summary>
        public LabelControl Label = new LabelControl { Text = "품목" };

        /// <summary>
        /// With banded set, the same columns are built as BandedGridColumns under one band of a
        /// BandedGridView, so each menu test can also run on a banded view.
        /// </summary>
        public GridPopup(bool banded = false)
        {
            Name = "GridPopup";
            ClientSize = new System.Drawing.Size(800, 400);
            // CHK_YN is a Y/N text check column using CommonPopup's m_Repository_CheckYN. USE_YN
            // is an integer column whose check edit stores 1 and 0. They are the two kinds of
            // check column the select items must fill.
            Table.Columns.Add("CHK_YN");
            Table.Columns.Add("USE_YN", typeof(int));
            Table.Columns.Add("ITEM_GRP");
            Table.Columns.Add("ITEM_NM");
            Table.Columns.Add("QTY", typeof(int));
            Table.Rows.Add("N", 0, "B", "볼트", 30);
            Table.Rows.Add("N", 0, "A", "너트", 10);
            Table.Rows.Add("N", 0, "B", "와셔", 20);
            Table.Rows.Add("N", 0, "A", "렌치", 40);
            View = banded ? new BandedGridView() : new GridView();
            // TestMain records this view name in its layout save and reset calls.
            View.Name = "gridView_TEST";
            Grid.MainView = View;
            RepositoryItemCheckEdit useEdit = new RepositoryItemCheckEdit { ValueChecked = 1, ValueUnchecked = 0 };
            GridColumn[] columns = {
                Column(banded, "CHK_YN", m_Repository_CheckYN), Column(banded, "USE_YN", useEdit),
                Column(banded, "ITEM_GRP", null), Column(banded, "ITEM_NM", null), Column(banded, "QTY", null) };
            if (banded)
            {
                GridBand band = new GridBand { Caption = "품목" };
                // The cast holds because Column builds BandedGridColumns whenever banded is set.
                foreach (GridColumn column in columns) band.Columns.Add((BandedGridColumn)column);
                ((BandedGridView)View).Bands.Add(band);
            }
            else View.Columns.AddRange(columns);
            Grid.DataSource = Table;
            Controls.Add(Grid);
            // Both editors bind to the same table as the grid, so they follow the current row;
            // NameEdit starts on row 0's text.
            NameEdit.DataBindings.Add("Text", Table, "ITEM_NM");
            PanelEdit.DataBindings.Add("Text", Table, "ITEM_GRP");
            Editors.Controls.Add(PanelEdit);
            Controls.AddRange(new Control[] { Editors, NameEdit, Label });
            Show();
            setPopupInitial();
            setPrnno();
        }

        /// <summary>
        /// A null edit leaves the column's default editor; Visible is set so the column is shown
        /// and exported.
        /// </summary>
        private static GridColumn Column(bool banded, string field, RepositoryItem edit)
        {
            GridColumn column = banded ? new BandedGridColumn() : new GridColumn();
            column.FieldName = field;
            column.ColumnEdit = edit;
            column.Visible = true;
            return column;
        }

        public void Clear(bool nulls, Control parent = null)
        {
            // Calls the one-argument ClearBinding when no parent is given rather than passing null
            // through.
            if (parent == null) ClearBinding(nulls); else ClearBinding(nulls, parent);
        }

        /// <summary>
        /// Goes through the view's data row handles 0 to DataRowCount-1, so values come in the
        /// view's sorted or grouped order and group rows are left out, while Table.Rows stays in
        /// insertion order.
        /// </summary>
        public object[] ColumnValues(string field) { return Enumerable.Range(0, View.DataRowCount).Select(i => View.GetDataRow(i)[field]).ToArray(); }
    }

    public class GridMenuTests : IDisposable
    {
        private readonly TestMain main = new TestMain();
        private GridPopup form;

        /// <summary>
        /// Admin mode makes the layout save item visible; the layout test turns it off to check the
        /// item hides.
        /// </summary>
        public GridMenuTests() { ConstClass._ADMIN_YN = true; }

        public void Dispose()
        {
            // Disposes only the form the test last assigned; a test that opens another popup
            // disposes that one itself.
            if (form != null) form.Dispose();
            main.Dispose();
            // Puts admin mode back so later tests start from the default.
            ConstClass._ADMIN_YN = false;
        }

        /// <summary>
        /// Sets the focused cell; cut, paste and Enter act on it, and some tests use it to show
        /// that the clicked column, not the focused one, is changed.
        /// </summary>
        private void Focus(int row, string field)
        {
            form.View.FocusedRowHandle = row;
            form.View.FocusedColumn = form.View.Columns[field];
        }

        [Fact]
        public void RowNumbers_ShowRowHandlePlusOne_OnGridViewAndBandedGridView()
        {
            // Runs once on a GridView and once on a BandedGridView; each pass makes and disposes
            // its own popup.
            foreach (bool banded in new[] { false, true })
            {
                form = new GridPopup(banded);
                Ui.RightClick(form.Grid, "QTY");
                // m_Prnno is a toggle: it is up before the first click and down after it.
                Assert.False(form.m_Prnno.Down);
                form.m_Prnno.PerformClick();
                DataGridView grid = Ui.GridOf(form.Grid);
                // Numbering adds an H1_SEQ column first, showing each row handle plus one.
                Assert.Equal("H1_SEQ", ((GridColumn)grid.Columns[0].Tag).FieldName);
                Assert.Equal(new[] { "1", "2", "3", "4" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue).ToArray());
                // On a banded view, numbering must also add a second band beside the one built in
                // GridPopup.
                if (banded) Assert.Equal(2, ((BandedGridView)form.View).Bands.Count);

                Ui.RightClick(form.Grid, "QTY");
                Assert.True(form.m_Prnno.Down);
                form.m_Prnno.PerformClick();
                // A second click removes the H1_SEQ column again.
                Assert.NotEqual("H1_SEQ", ((GridColumn)grid.Columns[0].Tag).FieldName);
                form.Dispose();
            }
        }

        [Fact]
        public void Sort_TogglesAscendingAndDescendingOnTheColumn()
        {
            form = new GridPopup();
            Ui.RightClick(form.Grid, "QTY");
            form.m_SortAsc.PerformClick();
            // Ascending on QTY turns the insertion order 30, 10, 20, 40 into 10, 20, 30, 40.
            Assert.Equal(new object[] { 10, 20, 30, 40 }, form.ColumnValues("QTY"));
            Ui.RightClick(form.Grid, "QTY");
            // The pressed state of the sort items shows the column's current sort.
            Assert.True(form.m_SortAsc.Down);
            form.m_SortDesc.PerformClick();
            Assert.Equal(new object[] { 40, 30, 20, 10 }, form.ColumnValues("QTY"));
            Ui.RightClick(form.Grid, "QTY");
            // Clicking the pressed descending item again clears the sort, so rows return to
            // insertion order and the item pops up.
            form.m_SortDesc.PerformClick();
            Assert.False(form.m_SortDesc.Down);
            Assert.Equal(new object[] { 30, 10, 20, 40 }, form.ColumnValues("QTY"));

            // a right click on the header's edge sorts that column, not the focused one
            Focus(0, "ITEM_NM");
            Ui.RightClick(form.Grid, "QTY", edge: true);
            form.m_SortAsc.PerformClick();
            Assert.Equal(new object[] { 10, 20, 30, 40 }, form.ColumnValues("QTY"));
        }

        [Fact]
        public void SelectAllAndNone_SetACheckColumn_ForAllRowsOrTheSelectedOnes()
        {
            form = new GridPopup();
            Ui.RightClick(form.Grid, "ITEM_NM");
            // The select items are hidden on a column that is not a check column and shown on
            // CHK_YN.
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, form.m_SelectAllCheck.Visibility);
            Ui.RightClick(form.Grid, "CHK_YN");
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, form.m_SelectAllCheck.Visibility);
            form.m_SelectAllCheck.PerformClick();
            Assert.Equal(new object[] { "Y", "Y", "Y", "Y" }, form.ColumnValues("CHK_YN"));
            form.m_SelectNoneCheck.PerformClick();
            Assert.Equal(new object[] { "N", "N", "N", "N" }, form.ColumnValues("CHK_YN"));

            Ui.RightClick(form.Grid, "USE_YN");
            form.m_SelectAllCheck.PerformClick();
            // USE_YN gets 1, its check edit's checked value, rather than Y.
            Assert.Equal(new object[] { 1, 1, 1, 1 }, form.ColumnValues("USE_YN"));

            DataGridView grid = Ui.GridOf(form.Grid);
            grid.ClearSelection();
            // Only rows 1 and 3 are selected, so only they change: CHK_YN becomes N, Y, N, Y and
            // USE_YN goes from all 1 to 1, 0, 1, 0.
            grid.Rows[1].Selected = grid.Rows[3].Selected = true;
            Ui.RightClick(form.Grid, "CHK_YN");
            form.m_SelectAllCheck.PerformClick();
            Assert.Equal(new object[] { "N", "Y", "N", "Y" }, form.ColumnValues("CHK_YN"));
            Ui.RightClick(form.Grid, "USE_YN");
            form.m_SelectNoneCheck.PerformClick();
            Assert.Equal(new object[] { 1, 0, 1, 0 }, form.ColumnValues("USE_YN"));

            // grouped: every data row, none of the group rows
            grid.ClearSelection();
            // Selection is cleared before grouping, so the items again act on all rows; grouping
            // by ITEM_GRP adds group rows, which must not be written.
            Ui.RightClick(form.Grid, "ITEM_GRP");
            form.m_GroupColumn.PerformClick();
            Ui.RightClick(form.Grid, "CHK_YN");
            form.m_SelectAllCheck.PerformClick();
            Assert.Equal(new object[] { "Y", "Y", "Y", "Y" }, form.ColumnValues("CHK_YN"));
            form.m_SelectNoneCheck.PerformClick();
            Assert.Equal(new object[] { "N", "N", "N", "N" }, form.ColumnValues("CHK_YN"));
        }

        [Fact]
        public void CutThenPaste_MovesACellsTextThroughTheClipboard_IntoEachSelectedCell()
        {
            form = new GridPopup();
            Focus(0, "ITEM_NM");
            Ui.RightClick(form.Grid, "ITEM_NM");
            form.m_ColumnCut.PerformClick();
            // Cut empties the focused cell to DBNull and puts its text on the clipboard.
            Assert.Equal(DBNull.Value, form.Table.Rows[0]["ITEM_NM"]);
            Assert.Equal("볼트", Clipboard.GetText());

            form.m_MultiSelectCell.PerformClick();
            DataGridView grid = Ui.GridOf(form.Grid);
            Focus(2, "ITEM_NM");
            // Selects the ITEM_NM cells of rows 2 and 3 in multi-cell mode; paste must fill both
            // with the clipboard text.
            grid.CurrentCell.Selected = grid[grid.CurrentCell.ColumnIndex, 3].Selected = true;
            Ui.RightClick(form.Grid, "ITEM_NM");
            // Paste is enabled because the clipboard now holds text.
            Assert.True(form.m_DataPaste.Enabled);
            form.m_DataPaste.PerformClick();
            Assert.Equal(new object[] { DBNull.Value, "너트", "볼트", "볼트" }, form.ColumnValues("ITEM_NM"));

            // text that a number column can't hold: a message, the value kept
            form.m_MultiSelectNone.PerformClick();
            Focus(1, "QTY");
            Ui.RightClick(form.Grid, "QTY");
            // Pasting the text into the integer QTY column brings up exactly one message, answered
            // OK, and row 1 keeps 10.
            Assert.Single(Ui.Modal(form.m_DataPaste.PerformClick, Ui.Answer(DialogResult.OK)));
            Assert.Equal(10, form.Table.Rows[1]["QTY"]);
        }

        [Fact]
        public void Group_AddsGroupRows_AndUngroupAllRemovesThem()
        {
            form = new GridPopup();
            Ui.RightClick(form.Grid, "ITEM_GRP");
            // Ungroup is hidden while nothing is grouped.
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, form.m_UnGroupColumn.Visibility);
            form.m_GroupColumn.PerformClick();
            Ui.RightClick(form.Grid, "QTY");
            form.m_GroupColumn.PerformClick();
            Assert.Equal(new[] { "ITEM_GRP", "QTY" }, form.View.GroupedColumns.Select(c => c.FieldName).ToArray());
            Assert.Equal(new object[] { "A", "A", "B", "B" }, form.ColumnValues("ITEM_GRP"));
            // Two levels of grouping: 4 data rows, 2 group rows for A and B, and 4 for QTY, since
            // each group holds two different quantities, 10 and 40 under A and 30 and 20 under B;
            // that is 10 rows.
            Assert.Equal(4 + 2 + 4, Ui.GridOf(form.Grid).Rows.Count);

            Ui.RightClick(form.Grid, "ITEM_NM");
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, form.m_UnGroupColumn.Visibility);
            // Clicked over the ungrouped ITEM_NM column, ungroup still removes both levels,
            // leaving the 4 data rows.
            form.m_UnGroupColumn.PerformClick();
            Assert.Empty(form.View.GroupedColumns);
            Assert.Equal(4, Ui.GridOf(form.Grid).Rows.Count);
        }

        [Fact]
        public void SaveAndResetLayout_ReachTheMainWindow_AndAPopupRestoresTheSavedLayout()
        {
            form = new GridPopup();
            form.View.Columns["ITEM_GRP"].Visible = false;
            form.View.Columns["QTY"].Width = 123;
            Ui.RightClick(form.Grid, "ITEM_NM");
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, form.m_GridSettingSave.Visibility);
            form.m_GridSettingSave.PerformClick();
            // Saving reaches TestMain with the view's name.
            Assert.Equal("save gridView_TEST", main.Calls.Last());

            // Reset asks for confirmation first; answering Yes sends the popup and view names to
            // TestMain.
            Assert.Contains("최초 배포된 형태로 초기화 하시겠습니까?", Ui.Modal(form.m_GridSettingInit.PerformClick, Ui.Answer(DialogResult.Yes)));
            Assert.Equal("init GridPopup gridView_TEST", main.Calls.Last());

            // A new popup must come up with the hidden ITEM_GRP and the 123 width saved above.
            GridPopup reopened = new GridPopup();
            Assert.False(reopened.View.Columns["ITEM_GRP"].Visible);
            Assert.Equal(123, reopened.View.Columns["QTY"].Width);
            reopened.Dispose();

            // With admin mode off, the save item is hidden.
            ConstClass._ADMIN_YN = false;
            Ui.RightClick(form.Grid, "ITEM_NM");
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, form.m_GridSettingSave.Visibility);
        }

        [Fact]
        public void Footer_SetsTheClickedColumnsSummary()
        {
            form = new GridPopup();
            form.View.OptionsView.ShowFooter = true;
            Focus(1, "ITEM_NM");
            // A footer right click shows the footer items and hides the sort items.
            Ui.RightClick(form.Grid, "QTY", footer: true);
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, form.m_FooterSum.Visibility);
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, form.m_SortAsc.Visibility);
            form.m_FooterSum.PerformClick();
            Assert.Equal(DevExpress.Data.SummaryItemType.Sum, form.View.Columns["QTY"].SummaryItem.SummaryType);
            // Only the clicked QTY gets the sum; the focused ITEM_NM keeps none.
            Assert.Equal(DevExpress.Data.SummaryItemType.None, form.View.Columns["ITEM_NM"].SummaryItem.SummaryType);
            Ui.RightClick(form.Grid, "QTY", footer: true);
            // The pressed footer item shows the current summary; Average replaces Sum, and None
            // clears it and pops Sum up.
            Assert.True(form.m_FooterSum.Down);
            form.m_FooterAvg.PerformClick();
            Assert.Equal(DevExpress.Data.SummaryItemType.Average, form.View.Columns["QTY"].SummaryItem.SummaryType);
            form.m_FooterNone.PerformClick();
            Assert.Equal(DevExpress.Data.SummaryItemType.None, form.View.Columns["QTY"].SummaryItem.SummaryType);
            Assert.False(form.m_FooterSum.Down);
        }

        [Fact]
        public void EnterMovesDown_MovesTheFocusedRow()
        {
            form = new GridPopup();
            Focus(0, "QTY");
            Ui.RightClick(form.Grid, "QTY");
            form.m_EnterMoveDownColumn.PerformClick();
            // Return as it arrives: its key down, then its key press
            DataGridView grid = Ui.GridOf(form.Grid);
            // DataGridView's OnKeyDown and OnKeyPress are protected, so reflection raises them the
            // way a real Return arrives.
            typeof(DataGridView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Enter) });
            typeof(DataGridView).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyPressEventArgs('\r') });
            // With Enter-moves-down turned on, Return moves the focus from row 0 to row 1.
            Assert.Equal(1, form.View.FocusedRowHandle);
        }

        [Fact]
        public void ExportExcelGrid_WritesTheShownColumnsAndRows()
        {
            form = new GridPopup();
            form.View.Columns["USE_YN"].Visible = false;
            // The returned path is the written workbook, which the test deletes at the end.
            string path = form.ExportExcelGrid(form.Grid, false);
            using (XLWorkbook book = new XLWorkbook(path))
            {
                IXLWorksheet sheet = book.Worksheets.First();
                // Row 1 holds the field names of the shown columns only; USE_YN was hidden.
                Assert.Equal(new[] { "CHK_YN", "ITEM_GRP", "ITEM_NM", "QTY" }, Enumerable.Range(1, 4).Select(c => sheet.Cell(1, c).GetString()).ToArray());
                Assert.Equal("렌치", sheet.Cell(5, 3).GetString());
                Assert.Equal(40, sheet.Cell(5, 4).GetValue<int>());
                // The four data rows sit in rows 2 to 5, ending with the last table row, and row 6
                // is empty, so no extra row is written.
                Assert.True(sheet.Cell(6, 1).IsEmpty());
            }
            File.Delete(path);
        }

        [Fact]
        public void ClearBinding_ClearsBindingsAndBlanksEditorsButLabels()
        {
            form = new GridPopup();
            Assert.Equal("볼트", form.NameEdit.Text);
            // With the Editors panel as parent, only PanelEdit loses its binding and is blanked;
            // NameEdit outside the panel keeps its binding.
            form.Clear(true, form.Editors);
            Assert.Empty(form.PanelEdit.DataBindings);
            Assert.Equal("", form.PanelEdit.Text);
            Assert.Single(form.NameEdit.DataBindings);

            form.Clear(true);
            Assert.Empty(form.NameEdit.DataBindings);
            Assert.Equal("", form.NameEdit.Text);
            Assert.Equal("품목", form.Label.Text);
            // Clearing without a parent blanks NameEdit too, while the label keeps its text and
            // the table's data stays unchanged.
            Assert.Equal("볼트", form.Table.Rows[0]["ITEM_NM"]);
        }
    }
}
