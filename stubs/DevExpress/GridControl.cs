// Stand-in for DevExpress.XtraGrid's GridControl, GridSplitContainer and XtraTreeList's TreeList (not served
// by any registry here): a control that shows its DataSource's rows through its main view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class ViewCollection : List<BaseView>
    {
        internal GridControl Grid;
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
            {
                if (Contains(view)) continue;
                Add(view);
                if (view.GridControl == null) view.GridControl = Grid;
            }
        }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            ViewCollection = new ViewCollection { Grid = this };
        }

        public ViewCollection ViewCollection { get; private set; }
        public ViewCollection Views { get { return ViewCollection; } }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object MenuManager { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        /// <summary>
        /// In this stub FocusedView always returns the main view. In DevExpress it is the view that
        /// has focus, which can be a detail view.
        /// </summary>
        public BaseView FocusedView { get { return MainView; } }

        public BaseView MainView
        {
            get
            {
                if (mainView == null) MainView = new GridView { Name = "gridView1" };
                return mainView;
            }
            set
            {
                mainView = value;
                ViewCollection.AddRange(new[] { value });
                if (value is GridView) ((GridView)value).Attach(this);
            }
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (MainView is GridView) ((GridView)MainView).DataSourceChanged();
            }
        }

        // the main view's shown columns and rows, written to an .xlsx file
        public void ExportToXlsx(string filePath)
        {
            GridView view = (GridView)MainView;
            List<GridColumn> columns = view.ShownColumns();
            List<object[]> rows = new List<object[]> { columns.Select(c => (object)c.Caption).ToArray() };
            rows.AddRange(view.DataRows.Select(r => columns.Select(c => r.Table.Columns.Contains(c.FieldName) ? r[c.FieldName] : null).ToArray()));
            DevExpress.Printing.XlsxExport.Write(filePath, string.IsNullOrEmpty(view.ViewCaption) ? "Sheet1" : view.ViewCaption, rows);
        }

        /// <summary>
        /// BeginInit and EndInit are empty in this stub, whereas DevExpress's grid holds back
        /// layout and data updates between them.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    // a grid and, on ShowSplitView, a second grid over the same rows beside it or below it
    public class GridSplitContainer : Panel
    {
        private readonly SplitGroupPanel panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
        private readonly SplitGroupPanel panel2 = new SplitGroupPanel { Visible = false };
        private readonly Splitter splitter = new Splitter { Visible = false };
        private GridControl grid;

        public GridSplitContainer()
        {
            Controls.AddRange(new Control[] { panel1, splitter, panel2 });
        }

        public bool Horizontal { get; set; } = true;
        public bool IsSplitViewVisible { get { return panel2.Visible; } }

        public GridControl Grid
        {
            get { return grid; }
            set
            {
                grid = value;
                grid.Dock = DockStyle.Fill;
                panel1.Controls.Add(grid);
            }
        }

        public void ShowSplitView()
        {
            if (grid == null || IsSplitViewVisible) return;
            GridView source = (GridView)grid.MainView;
            GridView view = new GridView { Name = source.Name + "_split" };
            foreach (GridColumn c in source.ShownColumns())
                view.Columns.Add(new GridColumn { FieldName = c.FieldName, Caption = c.Caption, Width = c.Width, ColumnEdit = c.ColumnEdit, Visible = true });
            GridControl second = new GridControl { Dock = DockStyle.Fill };
            second.MainView = view;
            second.DataSource = grid.DataSource;
            panel2.Controls.Add(second);
            panel2.Dock = splitter.Dock = Horizontal ? DockStyle.Right : DockStyle.Bottom;
            panel2.Width = Width / 2;
            panel2.Height = Height / 2;
            panel2.Visible = splitter.Visible = true;
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeList : UserControl
    {
        /// <summary>
        /// In this stub TreeList only stores DataSource and shows no nodes, unlike DevExpress's
        /// TreeList, which builds its tree from the data source.
        /// </summary>
        public object DataSource { get; set; }
    }
}
