// Stand-in for DevExpress.XtraGrid columns and bands (not served by any registry here): what a column
// and a band hold, kept on the view that shows them.
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        /// <summary>
        /// This stub applies FormatString on its own. In DevExpress, a display format also needs
        /// FormatType set to something other than None before FormatString takes effect.
        /// </summary>
        public string FormatString { get; set; } = "";
    }
}

namespace DevExpress.XtraGrid
{
    public class GridColumnSummaryItem
    {
        internal DevExpress.XtraGrid.Columns.GridColumn Column;
        private DevExpress.Data.SummaryItemType summaryType = DevExpress.Data.SummaryItemType.None;
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public DevExpress.Data.SummaryItemType SummaryType
        {
            get { return summaryType; }
            set { summaryType = value; if (Column.View != null) Column.View.InvalidateFooter(); }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool FixedWidth { get; set; }
        /// <summary>
        /// AllowMove and AllowSort are stored but have no effect in this stub: the user can drag
        /// any column, and clicking a header never sorts. In DevExpress, AllowMove false keeps a
        /// column in place and AllowSort controls sorting by header click.
        /// </summary>
        public bool AllowMove { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        /// <summary>
        /// AllowFilter is stored but unused here, because the stub draws no filter button in column
        /// headers; only AllowAutoFilter matters, since it enables the column's auto filter box. In
        /// DevExpress, AllowFilter controls that header filter button.
        /// </summary>
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn : Component
    {
        internal GridView View;
        internal int visibleIndex = -1;
        private string caption, fieldName = "";
        private int width = 75;
        private DevExpress.Data.ColumnSortOrder sortOrder;
        private RepositoryItem columnEdit;

        public GridColumn()
        {
            SummaryItem = new GridColumnSummaryItem { Column = this };
        }

        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public GridColumnSummaryItem SummaryItem { get; private set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                if (!value) { visibleIndex = -1; Renumber(); }
                else VisibleIndex = int.MaxValue;
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                if (View == null) { visibleIndex = value < 0 ? -1 : value; return; }
                List<GridColumn> order = View.VisibleOrder();
                order.Remove(this);
                visibleIndex = -1;
                if (value >= 0) order.Insert(System.Math.Min(value, order.Count), this);
                for (int i = 0; i < order.Count; i++) order[i].visibleIndex = i;
                Changed();
            }
        }

        public DevExpress.Data.ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (View == null) return;
                View.sortedColumns.Remove(this);
                if (value != DevExpress.Data.ColumnSortOrder.None) View.sortedColumns.Add(this);
                Changed();
            }
        }

        public void Group()
        {
            if (View == null || View.GroupedColumns.Contains(this)) return;
            View.GroupedColumns.Add(this);
            Changed();
        }

        public void UnGroup()
        {
            if (View == null || !View.GroupedColumns.Remove(this)) return;
            Changed();
        }

        private void Renumber()
        {
            if (View == null) return;
            List<GridColumn> order = View.VisibleOrder();
            for (int i = 0; i < order.Count; i++) order[i].visibleIndex = i;
            Changed();
        }

        internal void Changed()
        {
            if (View != null) View.OptionsChanged();
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        internal GridView View;

        public GridColumn this[string fieldName]
        {
            get { return Find(c => string.Equals(c.FieldName, fieldName, System.StringComparison.OrdinalIgnoreCase)); }
        }

        public new void Add(GridColumn column)
        {
            base.Add(column);
            column.View = View;
            if (column.SortOrder != DevExpress.Data.ColumnSortOrder.None) View.sortedColumns.Add(column);
            if (column.visibleIndex >= 0) column.VisibleIndex = column.visibleIndex;
            View.OptionsChanged();
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class OptionsBand
    {
        public bool AllowMove { get; set; } = true;
    }

    public class BandedGridColumn : DevExpress.XtraGrid.Columns.GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
    }

    public class BandedGridColumnCollection
    {
        private readonly DevExpress.XtraGrid.Columns.GridColumnCollection columns;
        internal BandedGridColumnCollection(DevExpress.XtraGrid.Columns.GridColumnCollection columns) { this.columns = columns; }
        public BandedGridColumn this[string fieldName] { get { return columns[fieldName] as BandedGridColumn; } }
        public BandedGridColumn this[int index] { get { return columns[index] as BandedGridColumn; } }
        public int Count { get { return columns.Count; } }
        public void Add(BandedGridColumn column) { columns.Add(column); }
    }

    public class GridBandColumnCollection : List<BandedGridColumn>
    {
        internal GridBand Band;

        public new void Add(BandedGridColumn column)
        {
            base.Add(column);
            column.OwnerBand = Band;
            if (Band.View != null) Band.View.Columns.Add(column);
        }
    }

    public class GridBand : Component
    {
        internal BandedGridView View;
        private bool visible = true;
        private int visibleIndex;

        public GridBand() { Columns = new GridBandColumnCollection { Band = this }; }

        /// <summary>
        /// Band captions and header appearance are never drawn in this stub, which shows no band
        /// headers; DevExpress draws them above their columns.
        /// </summary>
        public string Caption { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public GridBandColumnCollection Columns { get; private set; }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = value;
                if (View == null) return;
                List<GridBand> order = new List<GridBand>(View.Bands);
                order.Remove(this);
                order.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
                order.Insert(System.Math.Max(0, System.Math.Min(value, order.Count)), this);
                for (int i = 0; i < order.Count; i++) order[i].visibleIndex = i;
                Changed();
            }
        }

        private void Changed()
        {
            if (View != null) View.OptionsChanged();
        }
    }

    public class GridBandCollection : List<GridBand>
    {
        internal BandedGridView View;

        public new void Add(GridBand band) { Insert(Count, band); }

        public new void Insert(int index, GridBand band)
        {
            base.Insert(index, band);
            band.View = View;
            foreach (BandedGridColumn column in band.Columns)
                if (!View.AllColumns.Contains(column)) View.AllColumns.Add(column);
            band.VisibleIndex = index;
        }

        public void AddRange(GridBand[] bands)
        {
            foreach (GridBand band in bands) Add(band);
        }
    }

    public class BandedGridView : GridView
    {
        public BandedGridView()
        {
            Bands = new GridBandCollection { View = this };
            Columns = new BandedGridColumnCollection(AllColumns);
        }

        public GridBandCollection Bands { get; private set; }
        public new BandedGridColumnCollection Columns { get; private set; }

        // banded: the columns of the visible bands, band by band
        internal override List<DevExpress.XtraGrid.Columns.GridColumn> ShownColumns()
        {
            List<DevExpress.XtraGrid.Columns.GridColumn> shown = new List<DevExpress.XtraGrid.Columns.GridColumn>();
            List<GridBand> bands = Bands.FindAll(b => b.Visible);
            bands.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            foreach (GridBand band in bands)
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in base.ShownColumns())
                    if (((BandedGridColumn)column).OwnerBand == band) shown.Add(column);
            return shown;
        }
    }
}
