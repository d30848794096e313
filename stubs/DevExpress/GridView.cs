// Stand-in for DevExpress.XtraGrid views (not served by any registry here): a GridView shows its grid's
// DataSource rows in its columns through a Windows Forms DataGridView, sorted, grouped and filtered as
// its columns and options say, and raises the view events from the user's acts on it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public object CellValue { get; internal set; }
        public string DisplayText { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public object Value { get; internal set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ViewCaption { get; set; }
        public virtual GridControl GridControl { get; set; }
        public virtual void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) { }
        public virtual void RestoreLayoutFromStream(Stream stream) { }
        public virtual void CloseEditor() { }
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, unlike DevExpress, which holds back
        /// layout updates between them.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnButton, RowCell, FooterCell, GroupPanel, EmptyRow }

    public class GridHitInfo
    {
        public GridHitTest HitTest { get; internal set; }
        public GridColumn Column { get; internal set; }
        public int RowHandle { get; internal set; }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect }
    public enum GridEditingMode { Default, Inplace, EditForm, EditFormInplace, EditFormInplaceHideCurrentRow }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public bool Allow { get; set; } = true;
        public GridHitInfo HitInfo { get; internal set; }
        public Point Point { get; internal set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    // options whose change the view shows at once
    public class ViewOptions
    {
        internal GridView View;
        protected void Changed() { if (View != null) View.OptionsChanged(); }
    }

    public class GridOptionsView : ViewOptions
    {
        private bool showGroupPanel = true, showAutoFilterRow, showFooter;
        /// <summary>
        /// ColumnAutoWidth is stored but ignored here, so columns keep their own widths; in
        /// DevExpress, true stretches the columns to fill the view's width.
        /// </summary>
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowGroupPanel { get { return showGroupPanel; } set { showGroupPanel = value; Changed(); } }
        public bool ShowAutoFilterRow { get { return showAutoFilterRow; } set { showAutoFilterRow = value; Changed(); } }
        public bool ShowFooter { get { return showFooter; } set { showFooter = value; Changed(); } }
    }

    public class GridOptionsFind : ViewOptions
    {
        private bool alwaysVisible;
        public bool AlwaysVisible { get { return alwaysVisible; } set { alwaysVisible = value; Changed(); } }
    }

    public class GridOptionsSelection : ViewOptions
    {
        private bool multiSelect;
        private GridMultiSelectMode mode;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; Changed(); } }
        public GridMultiSelectMode MultiSelectMode { get { return mode; } set { mode = value; Changed(); } }
    }

    public class GridOptionsBehavior : ViewOptions
    {
        private bool editable = true;
        private EditorShowMode editorShowMode;
        public GridEditingMode EditingMode { get; set; }
        public bool Editable { get { return editable; } set { editable = value; Changed(); } }
        public EditorShowMode EditorShowMode { get { return editorShowMode; } set { editorShowMode = value; Changed(); } }
    }

    public class GridOptionsCustomization : ViewOptions
    {
        private bool allowColumnResizing = true;
        public bool AllowColumnResizing { get { return allowColumnResizing; } set { allowColumnResizing = value; Changed(); } }
    }

    public class GridOptionsNavigation
    {
        public bool EnterMoveNextColumn { get; set; }
    }

    /// <summary>
    /// These flags are stored only: in this stub the edit form opens only through ShowEditForm,
    /// while DevExpress opens it on Enter, F2 or double-click as these flags say.
    /// </summary>
    public class GridOptionsEditForm
    {
        public DefaultBoolean ShowOnEnterKey { get; set; }
        public DefaultBoolean ShowOnF2Key { get; set; }
        public DefaultBoolean ShowOnDoubleClick { get; set; }
    }

    /// <summary>
    /// None of these options has any effect in this stub, which builds no column, footer or group
    /// panel menus of its own, unlike DevExpress.
    /// </summary>
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
        public bool ShowAutoFilterRowItem { get; set; }
        public bool ShowDateTimeGroupIntervalItems { get; set; }
        public bool ShowGroupSortSummaryItems { get; set; }
        public bool ShowSplitItem { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class GridView : BaseView
    {
        internal readonly List<GridColumn> sortedColumns = new List<GridColumn>();
        internal readonly GridViewGrid Grid;
        private readonly Label groupPanel = new Label { Dock = DockStyle.Top, Height = 24, BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight, TextAlign = ContentAlignment.MiddleLeft };
        private readonly TextBox findBox = new TextBox { Dock = DockStyle.Top };
        private readonly FlowLayoutPanel filterRow = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 24, WrapContents = false };
        private readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 22, BackColor = SystemColors.Control };
        private readonly Dictionary<GridColumn, string> autoFilter = new Dictionary<GridColumn, string>();
        private List<DataRow> dataRows = new List<DataRow>();
        private List<int> displayRows = new List<int>();
        private Form editForm;
        private int updating, dataUpdating;
        private DataTable table;

        public GridView()
        {
            AllColumns = new GridColumnCollection { View = this };
            OptionsView = new GridOptionsView { View = this };
            OptionsFind = new GridOptionsFind { View = this };
            OptionsSelection = new GridOptionsSelection { View = this };
            OptionsBehavior = new GridOptionsBehavior { View = this };
            OptionsCustomization = new GridOptionsCustomization { View = this };
            Grid = new GridViewGrid(this);
            findBox.TextChanged += (s, e) => RefreshRows();
            footer.Paint += (s, e) => PaintFooter(e.Graphics);
            footer.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right) return;
                GridColumn column = ColumnAtX(e.X);
                if (column != null) ShowMenu(new GridHitInfo { HitTest = GridHitTest.FooterCell, Column = column }, footer, e.Location);
            };
            Grid.Scroll += (s, e) => footer.Invalidate();
        }

        internal GridColumnCollection AllColumns { get; private set; }
        public GridColumnCollection Columns { get { return AllColumns; } }
        public List<GridColumn> GroupedColumns { get; } = new List<GridColumn>();
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsFind OptionsFind { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int ColumnPanelRowHeight { set { if (value > 0) Grid.ColumnHeadersHeight = value; } }
        public int RowHeight { set { if (value > 0) Grid.RowTemplate.Height = value; } }
        public Form CustomizationForm { get; private set; }
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get { return Grid.EditingControl as DevExpress.XtraEditors.BaseEdit; } }
        public bool IsEditFormVisible { get { return editForm != null && editForm.Visible; } }

        public event MouseEventHandler MouseWheel;
        public event EventHandler ShownEditor;
        public event EventHandler DoubleClick;
        public event KeyPressEventHandler KeyPress;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CellValueChangedEventHandler CellValueChanging;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        // ---- the grid's rows ------------------------------------------------------------------------------

        // the rows shown, group rows among them; the data rows alone
        public int RowCount { get { return displayRows.Count; } }
        public int DataRowCount { get { return dataRows.Count; } }

        public DataRow GetDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < dataRows.Count ? dataRows[rowHandle] : null;
        }

        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        public int FocusedRowHandle
        {
            // With no current cell this stub gives -1, which can also be a group row's handle
            // here; DevExpress gives GridControl.InvalidRowHandle when no row is focused.
            get { return Grid.CurrentCell == null ? -1 : displayRows[Grid.CurrentCell.RowIndex]; }
            set
            {
                int index = displayRows.IndexOf(value);
                if (index < 0 || Grid.Columns.Count == 0) return;
                int column = Grid.CurrentCell == null ? 0 : Grid.CurrentCell.ColumnIndex;
                Grid.CurrentCell = Grid[column, index];
            }
        }

        public GridColumn FocusedColumn
        {
            get { return Grid.CurrentCell == null ? null : (GridColumn)Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag; }
            set
            {
                DataGridViewColumn column = Grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == value);
                if (column == null || Grid.Rows.Count == 0) return;
                List<DataGridViewRow> selected = Grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? Grid.SelectedRows.Cast<DataGridViewRow>().ToList() : null;
                List<DataGridViewCell> cells = Grid.SelectionMode == DataGridViewSelectionMode.CellSelect ? Grid.SelectedCells.Cast<DataGridViewCell>().ToList() : null;
                Grid.CurrentCell = Grid[column.Index, Grid.CurrentCell == null ? 0 : Grid.CurrentCell.RowIndex];
                if (cells != null) { Grid.ClearSelection(); cells.ForEach(c => c.Selected = true); }
                if (selected == null) return;
                Grid.ClearSelection();
                foreach (DataGridViewRow row in selected) row.Selected = true;
            }
        }

        public int TopRowIndex
        {
            get { return Math.Max(0, Grid.FirstDisplayedScrollingRowIndex); }
            set { if (Grid.Rows.Count > 0) Grid.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(value, Grid.Rows.Count - 1)); }
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public int[] GetSelectedRows()
        {
            // Group rows are left out here because their handles are negative, and rows count as
            // selected when any of their cells is. DevExpress also returns the negative handles of
            // selected group rows.
            return Grid.SelectedCells.Cast<DataGridViewCell>().Select(c => displayRows[c.RowIndex]).Where(h => h >= 0).Distinct().OrderBy(h => h).ToArray();
        }

        public GridCell[] GetSelectedCells()
        {
            if (!OptionsSelection.MultiSelect || OptionsSelection.MultiSelectMode != GridMultiSelectMode.CellSelect) return new GridCell[0];
            return Grid.SelectedCells.Cast<DataGridViewCell>().Where(c => displayRows[c.RowIndex] >= 0)
                .Select(c => new GridCell(displayRows[c.RowIndex], (GridColumn)Grid.Columns[c.ColumnIndex].Tag)).ToArray();
        }

        public bool IsCellSelected(int rowHandle, GridColumn column)
        {
            int index = displayRows.IndexOf(rowHandle);
            DataGridViewColumn gridColumn = Grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
            return index >= 0 && gridColumn != null && Grid[gridColumn.Index, index].Selected;
        }

        public void BeginDataUpdate() { dataUpdating++; }
        public void EndDataUpdate() { if (--dataUpdating == 0) RefreshRows(); }
        /// <summary>
        /// Groups in this stub are never collapsed, so this only rebuilds the rows; in DevExpress,
        /// group rows can be collapsed and this call expands them.
        /// </summary>
        public void ExpandAllGroups() { RefreshRows(); }
        public void PostEditor() { Grid.CommitEdit(DataGridViewDataErrorContexts.Commit); }
        public void UpdateCurrentRow() { Grid.EndEdit(); }
        public override void CloseEditor() { Grid.EndEdit(); }
        public void Focus() { Grid.Focus(); }

        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo { RowHandle = -1 };
            if (GridControl == null) return info;
            Point p = Grid.PointToClient(GridControl.PointToScreen(point));
            DataGridView.HitTestInfo hit = Grid.HitTest(p.X, p.Y);
            if (hit.ColumnIndex >= 0) info.Column = (GridColumn)Grid.Columns[hit.ColumnIndex].Tag;
            if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                info.HitTest = Grid.GetColumnDisplayRectangle(hit.ColumnIndex, false).Right - p.X <= 3 ? GridHitTest.ColumnEdge : GridHitTest.Column;
            else if (hit.Type == DataGridViewHitTestType.Cell && displayRows[hit.RowIndex] >= 0)
            {
                info.HitTest = GridHitTest.RowCell;
                info.RowHandle = displayRows[hit.RowIndex];
            }
            return info;
        }

        // ---- commands ------------------------------------------------------------------------------------

        public void BestFitColumns()
        {
            if (!OptionsCustomization.AllowColumnResizing) return;
            Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            updating++;
            foreach (DataGridViewColumn column in Grid.Columns)
                if (!((GridColumn)column.Tag).OptionsColumn.FixedWidth) ((GridColumn)column.Tag).Width = column.Width;
            updating--;
            OptionsChanged();
        }

        // the column chooser: every column, checked when shown
        public void ShowCustomization()
        {
            // This stub's chooser is a checked list of every column, and checking an entry sets
            // its Visible. The DevExpress customization form lists only hidden columns, which the
            // user drags into the view.
            if (CustomizationForm != null) CustomizationForm.Dispose();
            CustomizationForm = new Form { Text = "Customization", FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.Manual, Width = 220, ShowInTaskbar = false };
            CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (GridColumn column in AllColumns) list.Items.Add(column.Caption, column.Visible);
            list.ItemCheck += (s, e) => AllColumns[e.Index].Visible = e.NewValue == CheckState.Checked;
            CustomizationForm.Controls.Add(list);
            CustomizationForm.Show(GridControl == null ? null : GridControl.FindForm());
        }

        // the edit form: the focused row's shown fields, written back on OK
        public void ShowEditForm()
        {
            DataRow row = GetFocusedDataRow();
            if (row == null || OptionsBehavior.EditingMode == GridEditingMode.Default || OptionsBehavior.EditingMode == GridEditingMode.Inplace) return;
            if (editForm != null) editForm.Dispose();
            editForm = new Form { Text = ViewCaption ?? Name, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false };
            TableLayoutPanel panel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            Dictionary<GridColumn, TextBox> boxes = new Dictionary<GridColumn, TextBox>();
            foreach (GridColumn column in ShownColumns())
            {
                panel.Controls.Add(new Label { Text = column.Caption, AutoSize = true, Anchor = AnchorStyles.Left });
                // The edit form here uses plain text boxes and writes their text back as strings,
                // ignoring each column's ColumnEdit; DevExpress builds the edit form from the
                // columns' own editors.
                TextBox box = new TextBox { Width = 200, Text = Convert.ToString(row.Table.Columns.Contains(column.FieldName) ? row[column.FieldName] : ""), ReadOnly = !IsEditable(column) };
                panel.Controls.Add(box);
                boxes[column] = box;
            }
            Button ok = new Button { Text = "Update", DialogResult = DialogResult.OK };
            ok.Click += (s, e) =>
            {
                foreach (KeyValuePair<GridColumn, TextBox> pair in boxes)
                    if (!pair.Value.ReadOnly && row.Table.Columns.Contains(pair.Key.FieldName))
                        row[pair.Key.FieldName] = pair.Value.Text == "" ? (object)DBNull.Value : pair.Value.Text;
                editForm.Close();
            };
            Button cancel = new Button { Text = "Cancel" };
            cancel.Click += (s, e) => editForm.Close();
            panel.Controls.Add(ok);
            panel.Controls.Add(cancel);
            editForm.Controls.Add(panel);
            editForm.Show(GridControl == null ? null : GridControl.FindForm());
        }

        // ---- layout ----------------------------------------------------------------------------------------

        public override void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            // The options argument is ignored. Only each column's name, field, visibility,
            // position, width and sort order are written, in an XML shape of this stub's own.
            // DevExpress layouts also hold grouping, filters, bands and view settings in their own
            // format, so neither can read the other's stream.
            new XElement("GridView", new XAttribute("Name", Name ?? ""),
                AllColumns.Select(c => new XElement("Column",
                    new XAttribute("Name", c.Name ?? ""), new XAttribute("FieldName", c.FieldName),
                    new XAttribute("Visible", c.Visible), new XAttribute("VisibleIndex", c.VisibleIndex),
                    new XAttribute("Width", c.Width), new XAttribute("SortOrder", c.SortOrder))))
                .Save(stream);
        }

        public override void RestoreLayoutFromStream(Stream stream)
        {
            updating++;
            List<KeyValuePair<GridColumn, int>> order = new List<KeyValuePair<GridColumn, int>>();
            foreach (XElement element in XDocument.Load(stream).Root.Elements("Column"))
            {
                string name = (string)element.Attribute("Name");
                GridColumn column = AllColumns.Find(c => !string.IsNullOrEmpty(name) && c.Name == name) ?? AllColumns[(string)element.Attribute("FieldName")];
                if (column == null) continue;
                column.Width = (int)element.Attribute("Width");
                column.SortOrder = (DevExpress.Data.ColumnSortOrder)Enum.Parse(typeof(DevExpress.Data.ColumnSortOrder), (string)element.Attribute("SortOrder"));
                column.Visible = false;
                if ((bool)element.Attribute("Visible")) order.Add(new KeyValuePair<GridColumn, int>(column, (int)element.Attribute("VisibleIndex")));
            }
            foreach (KeyValuePair<GridColumn, int> pair in order.OrderBy(p => p.Value)) pair.Key.VisibleIndex = pair.Value;
            updating--;
            OptionsChanged();
        }

        // ---- showing ---------------------------------------------------------------------------------------

        internal List<GridColumn> VisibleOrder()
        {
            return AllColumns.Where(c => c.visibleIndex >= 0).OrderBy(c => c.visibleIndex).ToList();
        }

        internal virtual List<GridColumn> ShownColumns()
        {
            return VisibleOrder().Where(c => !GroupedColumns.Contains(c)).ToList();
        }

        internal IList<DataRow> DataRows { get { return dataRows; } }

        internal bool IsEditable(GridColumn column)
        {
            return OptionsBehavior.Editable && column.OptionsColumn.AllowEdit;
        }

        internal void Attach(GridControl grid)
        {
            GridControl = grid;
            grid.Controls.Add(Grid);
            grid.Controls.AddRange(new Control[] { filterRow, findBox, groupPanel, footer });
            OptionsChanged();
        }

        internal void DataSourceChanged()
        {
            if (table != null) { table.RowChanged -= TableRowChanged; table.RowDeleted -= TableRowChanged; table.TableCleared -= TableCleared; }
            object source = GridControl == null ? null : GridControl.DataSource;
            table = source is DataView ? ((DataView)source).Table : source as DataTable;
            if (table != null) { table.RowChanged += TableRowChanged; table.RowDeleted += TableRowChanged; table.TableCleared += TableCleared; }
            if (table != null && AllColumns.Count == 0)
            {
                updating++;
                foreach (DataColumn dc in table.Columns) AllColumns.Add(new GridColumn { FieldName = dc.ColumnName, Name = "col" + dc.ColumnName, Visible = true });
                updating--;
            }
            OptionsChanged();
        }

        private void TableCleared(object sender, DataTableClearEventArgs e) { RefreshRows(); }

        private void TableRowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (Grid.Pushing) return;
            int index = displayRows.IndexOf(dataRows.IndexOf(e.Row));
            if (e.Action == DataRowAction.Change && index >= 0 && dataUpdating == 0) FillRow(Grid.Rows[index], e.Row);
            else RefreshRows();
        }

        internal void OptionsChanged()
        {
            if (updating > 0 || GridControl == null) return;
            DataRow focused = GetFocusedDataRow();
            GridColumn focusedColumn = FocusedColumn;
            updating++;
            Grid.EndEdit();
            Grid.Columns.Clear();
            filterRow.Controls.Clear();
            filterRow.Padding = new Padding(Grid.RowHeadersWidth, 0, 0, 0);
            foreach (GridColumn column in ShownColumns())
            {
                RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
                DataGridViewColumn gridColumn = check != null
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                gridColumn.Tag = column;
                gridColumn.HeaderText = column.Caption;
                gridColumn.Width = Math.Max(column.Width, 5);
                gridColumn.ReadOnly = !IsEditable(column);
                // Clicking a header never sorts in this stub; sorting comes only from SortOrder.
                // DevExpress sorts by a column when its header is clicked.
                gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                RepositoryItemTextEdit text = column.ColumnEdit as RepositoryItemTextEdit;
                gridColumn.DefaultCellStyle.Format = !string.IsNullOrEmpty(column.DisplayFormat.FormatString) ? column.DisplayFormat.FormatString : text != null ? text.Mask.EditMask : null;
                if (column.AppearanceCell.Options.UseTextOptions && column.AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default)
                    gridColumn.DefaultCellStyle.Alignment = column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight
                        : column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                Grid.Columns.Add(gridColumn);
                gridColumn.HeaderCell.SortGlyphDirection = column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                TextBox filter = new TextBox { Width = gridColumn.Width, Margin = Padding.Empty, Enabled = column.OptionsFilter.AllowAutoFilter };
                string value;
                if (autoFilter.TryGetValue(column, out value)) filter.Text = value;
                GridColumn filtered = column;
                filter.TextChanged += (s, e) => { autoFilter[filtered] = filter.Text; RefreshRows(); };
                filterRow.Controls.Add(filter);
            }
            if (!OptionsView.ShowAutoFilterRow) autoFilter.Clear();
            Grid.ReadOnly = !OptionsBehavior.Editable;
            Grid.MultiSelect = OptionsSelection.MultiSelect;
            Grid.SelectionMode = OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect
                ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            Grid.EditMode = OptionsBehavior.EditorShowMode == EditorShowMode.Click ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
            Grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            groupPanel.Visible = OptionsView.ShowGroupPanel;
            // Dragging a header onto this panel does nothing in this stub, despite the text;
            // columns are grouped only through GridColumn.Group, while DevExpress groups by such a
            // drag.
            groupPanel.Text = GroupedColumns.Count == 0 ? "Drag a column header here to group by that column" : string.Join("  >  ", GroupedColumns.Select(c => c.Caption));
            findBox.Visible = OptionsFind.AlwaysVisible;
            if (!findBox.Visible) findBox.Text = "";
            filterRow.Visible = OptionsView.ShowAutoFilterRow;
            footer.Visible = OptionsView.ShowFooter;
            updating--;
            RefreshRows();
            Refocus(focused, focusedColumn);
        }

        private void Refocus(DataRow row, GridColumn column)
        {
            if (row != null) FocusedRowHandle = dataRows.IndexOf(row);
            if (column != null) FocusedColumn = column;
        }

        internal void RefreshRows()
        {
            if (updating > 0 || dataUpdating > 0 || GridControl == null) return;
            updating++;
            DataRow focused = GetFocusedDataRow();
            GridColumn focusedColumn = FocusedColumn;
            List<DataRow> selected = GetSelectedRows().Select(GetDataRow).ToList();
            IEnumerable<DataRow> rows = GridControl.DataSource is DataView
                ? ((DataView)GridControl.DataSource).Cast<DataRowView>().Select(v => v.Row)
                : table == null ? Enumerable.Empty<DataRow>() : table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);
            List<GridColumn> shown = ShownColumns();
            string find = findBox.Text.Trim();
            rows = rows.Where(r => find == "" || shown.Any(c => Contains(r, c, find)));
            foreach (KeyValuePair<GridColumn, string> filter in autoFilter)
                if (filter.Value.Trim() != "") rows = rows.Where(r => Contains(r, filter.Key, filter.Value.Trim()));
            List<GridColumn> order = GroupedColumns.Concat(sortedColumns.Where(c => !GroupedColumns.Contains(c))).ToList();
            List<DataRow> list = rows.ToList();
            IOrderedEnumerable<DataRow> ordered = null;
            foreach (GridColumn column in order)
            {
                GridColumn c = column;
                Func<DataRow, object> key = r => Value(r, c);
                bool desc = c.SortOrder == DevExpress.Data.ColumnSortOrder.Descending;
                ordered = ordered == null ? (desc ? list.OrderByDescending(key, ValueComparer.Instance) : list.OrderBy(key, ValueComparer.Instance))
                    : (desc ? ordered.ThenByDescending(key, ValueComparer.Instance) : ordered.ThenBy(key, ValueComparer.Instance));
            }
            dataRows = ordered == null ? list : ordered.ToList();
            displayRows = new List<int>();
            Grid.Rows.Clear();
            object[] previous = null;
            for (int handle = 0; handle < dataRows.Count && Grid.Columns.Count > 0; handle++)
            {
                object[] keys = GroupedColumns.Select(c => Value(dataRows[handle], c)).ToArray();
                int level = 0;
                if (previous != null) while (level < keys.Length && Equals(previous[level], keys[level])) level++;
                for (; level < keys.Length; level++)
                {
                    DataGridViewRow groupRow = Grid.Rows[Grid.Rows.Add()];
                    // A group row's handle here is minus its position among all shown rows, minus
                    // one, so it depends on how many data rows come before it. DevExpress numbers
                    // group rows -1, -2, and so on among group rows only.
                    displayRows.Add(-displayRows.Count - 1);
                    groupRow.ReadOnly = true;
                    groupRow.DefaultCellStyle.BackColor = SystemColors.ControlLight;
                    groupRow.Tag = new string(' ', level * 4) + GroupedColumns[level].Caption + ": " + Convert.ToString(keys[level]);
                }
                previous = keys;
                FillRow(Grid.Rows[Grid.Rows.Add()], dataRows[handle]);
                displayRows.Add(handle);
            }
            updating--;
            Refocus(focused, focusedColumn);
            if (selected.Count > 0 && Grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {
                Grid.ClearSelection();
                foreach (int index in selected.Select(r => displayRows.IndexOf(dataRows.IndexOf(r))).Where(i => i >= 0)) Grid.Rows[index].Selected = true;
            }
            footer.Invalidate();
        }

        private void FillRow(DataGridViewRow row, DataRow data)
        {
            Grid.Pushing = true;
            foreach (DataGridViewCell cell in row.Cells)
            {
                GridColumn column = (GridColumn)Grid.Columns[cell.ColumnIndex].Tag;
                RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
                object value = Value(data, column);
                cell.Value = check == null ? value : Convert.ToString(value) == Convert.ToString(check.ValueChecked);
            }
            Grid.Pushing = false;
        }

        private static object Value(DataRow row, GridColumn column)
        {
            return row.Table.Columns.Contains(column.FieldName) ? row[column.FieldName] : null;
        }

        private static bool Contains(DataRow row, GridColumn column, string text)
        {
            return Convert.ToString(Value(row, column)).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();
            public int Compare(object x, object y)
            {
                bool nx = x == null || x == DBNull.Value, ny = y == null || y == DBNull.Value;
                if (nx || ny) return nx.CompareTo(ny) * -1;
                return x.GetType() == y.GetType() && x is IComparable ? ((IComparable)x).CompareTo(y) : string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }

        // ---- the footer -------------------------------------------------------------------------------

        internal void InvalidateFooter() { footer.Invalidate(); }

        // a column's footer summary over the rows shown, in its display format
        internal string SummaryText(GridColumn column)
        {
            DevExpress.Data.SummaryItemType type = column.SummaryItem.SummaryType;
            // Custom summaries give empty text in this stub; DevExpress raises
            // CustomSummaryCalculate to compute them.
            if (type == DevExpress.Data.SummaryItemType.None || type == DevExpress.Data.SummaryItemType.Custom) return "";
            List<object> values = dataRows.Select(r => Value(r, column)).Where(v => v != null && v != DBNull.Value).ToList();
            object result;
            if (type == DevExpress.Data.SummaryItemType.Count) result = values.Count;
            else if (type == DevExpress.Data.SummaryItemType.Min || type == DevExpress.Data.SummaryItemType.Max)
            {
                List<object> ordered = values.OrderBy(v => v, ValueComparer.Instance).ToList();
                result = ordered.Count == 0 ? null : type == DevExpress.Data.SummaryItemType.Min ? ordered[0] : ordered[ordered.Count - 1];
            }
            else
            {
                List<decimal> numbers = new List<decimal>();
                foreach (object v in values) { decimal d; if (decimal.TryParse(Convert.ToString(v), out d)) numbers.Add(d); }
                result = type == DevExpress.Data.SummaryItemType.Sum ? numbers.Sum() : numbers.Count == 0 ? 0m : numbers.Average();
            }
            string format = column.SummaryItem.DisplayFormat;
            if (result == null) return "";
            if (string.IsNullOrEmpty(format)) return Convert.ToString(result);
            return format.Contains("{0") ? string.Format(format, result) : result is IFormattable ? ((IFormattable)result).ToString(format, null) : result.ToString();
        }

        private void PaintFooter(Graphics g)
        {
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                Rectangle rect = Grid.GetColumnDisplayRectangle(column.Index, false);
                if (rect.Width == 0) continue;
                g.DrawRectangle(SystemPens.ControlDark, rect.X, 1, rect.Width - 1, footer.Height - 3);
                TextRenderer.DrawText(g, SummaryText((GridColumn)column.Tag), Grid.Font, new Rectangle(rect.X + 2, 2, rect.Width - 4, footer.Height - 4), Grid.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }
        }

        private GridColumn ColumnAtX(int x)
        {
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                Rectangle rect = Grid.GetColumnDisplayRectangle(column.Index, false);
                if (rect.Width > 0 && x >= rect.Left && x < rect.Right) return (GridColumn)column.Tag;
            }
            return null;
        }

        // ---- the user's acts on the grid ---------------------------------------------------------------

        internal void ShowMenu(GridHitInfo hit, Control source, Point location)
        {
            if (PopupMenuShowing == null || GridControl == null) return;
            // Only the event is raised here, and the Allow value that handlers set is never read.
            // DevExpress also builds a default menu for the spot that was hit, hands it to
            // handlers in e.Menu, and shows it unless Allow is set to false.
            PopupMenuShowing(this, new PopupMenuShowingEventArgs { HitInfo = hit, Point = GridControl.PointToClient(source.PointToScreen(location)) });
        }

        internal void OnCellStyle(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= displayRows.Count || e.ColumnIndex < 0) return;
            int handle = displayRows[e.RowIndex];
            GridColumn column = (GridColumn)Grid.Columns[e.ColumnIndex].Tag;
            if (CustomDrawCell != null && handle >= 0)
            {
                // Handlers can only change the text shown, and check box columns ignore even that.
                // DevExpress hands CustomDrawCell a Graphics and a Handled flag so handlers can
                // paint the cell themselves.
                RowCellCustomDrawEventArgs draw = new RowCellCustomDrawEventArgs { RowHandle = handle, Column = column, CellValue = e.Value, DisplayText = Convert.ToString(e.Value) };
                CustomDrawCell(this, draw);
                if (draw.DisplayText != Convert.ToString(e.Value) && !(Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)) { e.Value = draw.DisplayText; e.FormattingApplied = true; }
            }
            if (RowCellStyle != null && handle >= 0)
            {
                // Only BackColor from the handler's appearance is used, plus white selected text
                // on dark colours; ForeColor, Font and other appearance settings are ignored,
                // unlike DevExpress.
                AppearanceObject appearance = new AppearanceObject { BackColor = e.CellStyle.BackColor };
                RowCellStyle(this, new RowCellStyleEventArgs { RowHandle = handle, Column = column, Appearance = appearance });
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = appearance.BackColor;
                if (appearance.BackColor.GetBrightness() < 0.5f) e.CellStyle.SelectionForeColor = Color.White;
            }
        }

        internal void OnCellEdited(int rowIndex, int columnIndex, object value)
        {
            DataRow row = GetDataRow(displayRows[rowIndex]);
            GridColumn column = (GridColumn)Grid.Columns[columnIndex].Tag;
            if (row == null || !row.Table.Columns.Contains(column.FieldName)) return;
            RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
            if (check != null) value = true.Equals(value) ? check.ValueChecked : check.ValueUnchecked;
            // This stub raises CellValueChanging once, when the edited value is committed and just
            // before it is written to the row. DevExpress raises it while the editor's value
            // changes, before the value is posted.
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs { RowHandle = displayRows[rowIndex], Column = column, Value = value });
            try
            {
                Grid.Pushing = true;
                row[column.FieldName] = value == null || (value is string && (string)value == "") ? DBNull.Value : value;
            }
            catch (Exception) { }
            finally { Grid.Pushing = false; }
            FillRow(Grid.Rows[rowIndex], row);
        }

        internal void OnColumnsReordered()
        {
            if (updating > 0) return;
            updating++;
            List<GridColumn> order = Grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => (GridColumn)c.Tag).ToList();
            foreach (GridColumn column in VisibleOrder()) if (!order.Contains(column)) order.Add(column);
            for (int i = 0; i < order.Count; i++) order[i].visibleIndex = i;
            updating--;
        }

        internal void OnColumnResized(DataGridViewColumn column)
        {
            if (updating > 0) return;
            updating++;
            ((GridColumn)column.Tag).Width = column.Width;
            updating--;
            footer.Invalidate();
        }

        internal void RaiseMouseWheel(MouseEventArgs e) { MouseWheel(this, e); }
        internal bool HasMouseWheel { get { return MouseWheel != null; } }
        internal void RaiseKeyPress(KeyPressEventArgs e) { if (KeyPress != null) KeyPress(this, e); }
        internal void RaiseDoubleClick() { if (DoubleClick != null) DoubleClick(this, EventArgs.Empty); }
        internal void RaiseShownEditor() { if (ShownEditor != null) ShownEditor(this, EventArgs.Empty); }
    }

    // the Windows Forms grid that a GridView draws into
    internal class GridViewGrid : DataGridView
    {
        private readonly GridView view;
        internal bool Pushing;

        public GridViewGrid(GridView view)
        {
            this.view = view;
            Dock = DockStyle.Fill;
            AllowUserToAddRows = AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            RowHeadersWidth = 24;
            BackgroundColor = SystemColors.Window;
            CellFormatting += (s, e) => { if (e.RowIndex >= 0) view.OnCellStyle(e); };
            CellValueChanged += (s, e) => { if (!Pushing && e.RowIndex >= 0) view.OnCellEdited(e.RowIndex, e.ColumnIndex, this[e.ColumnIndex, e.RowIndex].Value); };
            CurrentCellDirtyStateChanged += (s, e) => { if (CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellDirty) CommitEdit(DataGridViewDataErrorContexts.Commit); };
            ColumnDisplayIndexChanged += (s, e) => view.OnColumnsReordered();
            ColumnWidthChanged += (s, e) => view.OnColumnResized(e.Column);
            EditingControlShowing += (s, e) => view.RaiseShownEditor();
            KeyPress += (s, e) => { if (e.KeyChar != '\r') view.RaiseKeyPress(e); }; // Enter reaches the view through ProcessDialogKey
            DoubleClick += (s, e) => view.RaiseDoubleClick();
            DataError += (s, e) => e.ThrowException = false;
            SelectionChanged += (s, e) => Invalidate();
            // a group row: its text across the whole row
            CellPainting += (s, e) =>
            {
                string text = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : Rows[e.RowIndex].Tag as string;
                if (text == null) return;
                e.PaintBackground(e.CellBounds, false);
                e.Graphics.SetClip(e.CellBounds);
                TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(RowHeadersWidth - HorizontalScrollingOffset + 4, e.CellBounds.Y, 2000, e.CellBounds.Height), ForeColor, TextFormatFlags.VerticalCenter);
                e.Graphics.ResetClip();
                e.Handled = true;
            };
            MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || view.GridControl == null) return;
                view.ShowMenu(view.CalcHitInfo(view.GridControl.PointToClient(PointToScreen(e.Location))), this, e.Location);
            };
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // With any MouseWheel handler attached, this stub never scrolls the grid. DevExpress
            // still scrolls unless the handler marks the event handled.
            if (view.HasMouseWheel) view.RaiseMouseWheel(e);
            else base.OnMouseWheel(e);
        }

        // Enter: to the next column when the view says so, and to the view's KeyPress
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData != Keys.Enter) return base.ProcessDialogKey(keyData);
            EndEdit();
            if (view.OptionsNavigation.EnterMoveNextColumn && CurrentCell != null)
            {
                int column = CurrentCell.ColumnIndex + 1, row = CurrentCell.RowIndex;
                if (column >= Columns.Count) { column = 0; row = Math.Min(row + 1, Rows.Count - 1); }
                CurrentCell = this[column, row];
            }
            view.RaiseKeyPress(new KeyPressEventArgs('\r'));
            return true;
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.KeyData == Keys.Enter ? ProcessDialogKey(Keys.Enter) : base.ProcessDataGridViewKey(e);
        }
    }
}
