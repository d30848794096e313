/*
 * Defines a work screen built on CommonMDI that shows one item grid in a split container. When the
 * form loads, it hands its grid setup to the inherited GridControlInitial and setPrnno. The
 * searchProc, printProc and excelProc overrides are the methods that MainForm's toolbar calls on
 * the active child. searchProc binds a fixed five-row table to the grid. The print and export
 * overrides pass the same grid to CommonPreview and ExportExcelGrid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PublicLib;

namespace H1Sample
{
    // a work screen: one grid of items, filled by 조회
    public class SampleForm : CommonMDI
    {
        private readonly GridControl gridControl_ITEM = new GridControl();
        /// <summary>
        /// UtilClass.DevGetGridInfo and UtilClass.ExportExcelGrid read a view's Name, so this is
        /// the name they show and put into file names.
        /// </summary>
        private readonly GridView gridView_ITEM = new GridView { Name = "gridView_ITEM" };

        public SampleForm()
        {
            gridControl_ITEM.MainView = gridView_ITEM;
            // Each FieldName must equal a column name of the table that searchProc builds, or that
            // column stays empty.
            gridView_ITEM.Columns.AddRange(new[] {
                new GridColumn { FieldName = "CHK_YN", Caption = "선택", ColumnEdit = m_Repository_CheckYN, Width = 50, Visible = true },
                new GridColumn { FieldName = "ITEM_CD", Caption = "품목코드", Width = 90, Visible = true },
                new GridColumn { FieldName = "ITEM_NM", Caption = "품목명", Width = 160, Visible = true },
                new GridColumn { FieldName = "QTY", Caption = "수량", ColumnEdit = m_Repository_N0, Width = 70, Visible = true },
                new GridColumn { FieldName = "PRICE", Caption = "단가", ColumnEdit = m_Repository_N0, Width = 90, Visible = true } });
            gridView_ITEM.OptionsView.ShowFooter = true;
            GridSplitContainer split = new GridSplitContainer { Dock = DockStyle.Fill };
            split.Grid = gridControl_ITEM;
            Controls.Add(split);
            // This work runs on Load rather than in the constructor, so m_MenuFile and m_MenuClass
            // are read when the form is first shown, not when it is built.
            Load += (s, e) =>
            {
                GridControlInitial(m_MenuFile, m_MenuClass);
                setPrnno();
            };
        }

        public override void searchProc()
        {
            DataTable table = new DataTable("ITEM");
            table.Columns.Add("CHK_YN");
            table.Columns.Add("ITEM_CD");
            table.Columns.Add("ITEM_NM");
            // QTY and PRICE are typed as int and decimal so that they sort and sum as numbers. The
            // other columns default to string, so CHK_YN holds the text "N".
            table.Columns.Add("QTY", typeof(int));
            table.Columns.Add("PRICE", typeof(decimal));
            table.Rows.Add("N", "A-100", "볼트 M8", 120, 35m);
            table.Rows.Add("N", "A-200", "너트 M8", 80, 20m);
            table.Rows.Add("N", "B-110", "와셔 8mm", 300, 5m);
            table.Rows.Add("N", "B-120", "스프링 와셔", 150, 8m);
            table.Rows.Add("N", "C-300", "육각 렌치", 12, 4500m);
            // AcceptChanges marks all five rows as Unchanged, so change tracking sees only the
            // edits made after the search.
            table.AcceptChanges();
            // Every search binds a new table, which discards any edits made to the previous one.
            gridControl_ITEM.DataSource = table;
        }

        public override void printProc()
        {
            CommonPreview.showPreview(gridControl_ITEM, Text, false);
        }

        public override void excelProc()
        {
            ExportExcelGrid(gridControl_ITEM);
        }
    }
}
