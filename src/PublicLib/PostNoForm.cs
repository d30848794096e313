/*
 * Shows a postal-code search dialog. FindProc takes the query from the search box, fetches an XML
 * result list over HTTP into a DataSet, renames its columns to the grid's field names and adds a
 * boolean SEL_FIELD column for ticking. Ticking a box, pressing Enter, double-clicking or pressing
 * the confirm button marks one row and calls CheckProc to clear SEL_FIELD on every other row.
 * ConfirmProc then stores the first ticked row in ResultRow and closes the form with
 * DialogResult.Yes, and callers read ResultRow after that result.
 */
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace PublicLib
{
    public partial class PostNoForm : XtraForm
    {
        /// <summary>
        /// Set only by ConfirmProc, just before the form closes with DialogResult.Yes.
        /// </summary>
        public DataRow ResultRow;
        public PostNoForm()
        {
            this.InitializeComponent();
            // ConstClass._MAIN must be set before this form is built, because the icon is read
            // from it.
            this.Icon = ConstClass._MAIN.Icon;
            this.simpleButton_SEARCH.Click += (s, e) => this.FindProc();
            this.textEdit_SEARCH.KeyPress += (s, e) =>
            {
                // Only Enter starts a search; any other key is typed into the box as usual.
                if ('\r' != e.KeyChar) return;
                this.FindProc();
            };
            this.simpleButton_YES.Click += (s, e) =>
            {
                if (this.gridControl_GRID.DataSource == null) return;
                DataRow tRow = null;
                // A row ticked in the check column takes priority over the focused row.
                foreach (DataRow row in ((DataTable)this.gridControl_GRID.DataSource).Rows)
                {
                    if (UtilClass.toBoolean(row["SEL_FIELD"], false))
                    {
                        tRow = row;
                        break;
                    }
                }
                // When nothing is ticked, the focused row is ticked instead. PostEditor and
                // UpdateCurrentRow write that value into the DataRow, so ConfirmProc's scan finds
                // it.
                if (tRow == null)
                {
                    tRow = this.gridView_GRID.GetFocusedDataRow();
                    if (tRow != null)
                    {
                        tRow["SEL_FIELD"] = true;
                        this.gridView_GRID.PostEditor();
                        this.gridView_GRID.UpdateCurrentRow();
                        this.CheckProc(tRow);
                        this.ConfirmProc();
                    }
                    else
                    {
                        MessageBox.Show("주소를 검색하여 선택하십시오.");
                    }
                }
                else this.ConfirmProc();
            };
            this.gridView_GRID.KeyPress += (s, e) =>
            {
                if ('\r' != e.KeyChar) return;
                DataRow row = this.gridView_GRID.GetFocusedDataRow();
                if (row == null) return;
                row["SEL_FIELD"] = true;
                this.gridView_GRID.PostEditor();
                this.gridView_GRID.UpdateCurrentRow();
                this.CheckProc(row);
                this.ConfirmProc();
            };
            this.gridView_GRID.DoubleClick += (s, e) =>
            {
                if (this.gridControl_GRID.DataSource == null) return;
                DataRow row = this.gridView_GRID.GetFocusedDataRow();
                // The hit test stops double-clicks on headers or empty space from choosing
                // whichever row has focus.
                if (!this.gridView_GRID.CalcHitInfo(this.gridControl_GRID.PointToClient(MousePosition)).InRowCell || row == null) return;
                row["SEL_FIELD"] = true;
                this.gridView_GRID.PostEditor();
                this.gridView_GRID.UpdateCurrentRow();
                this.CheckProc(row);
                this.ConfirmProc();
            };
            this.gridView_GRID.CellValueChanging += (s, e) =>
            {
                // Only a change to true in the check column clears the other rows, and unticking
                // leaves them alone, so at most one row stays ticked.
                if (this.gridControl_GRID.DataSource == null || !UtilClass.isEqual(e.Column.FieldName, "SEL_FIELD") || !UtilClass.toBoolean(e.Value, false)) return;
                this.CheckProc(this.gridView_GRID.GetDataRow(e.RowHandle));
            };
        }
        /// <summary>
        /// Keeps the selection single by setting SEL_FIELD to false on every row except argRow.
        /// </summary>
        private void CheckProc(DataRow argRow)
        {
            if (this.gridControl_GRID.DataSource == null) return;
            foreach (DataRow row in ((DataTable)this.gridControl_GRID.DataSource).Rows)
            {
                if (!row.Equals(argRow))
                    row["SEL_FIELD"] = false;
            }
        }
        /// <summary>
        /// Failures are shown in a message box instead of being thrown, so the dialog stays open
        /// after a failed confirm.
        /// </summary>
        private void ConfirmProc()
        {
            try
            {
                if (this.gridControl_GRID.DataSource == null)
                    throw new Exception("조회를 먼저 하십시오");
                foreach (DataRow row in ((DataTable)this.gridControl_GRID.DataSource).Rows)
                {
                    // Takes the first ticked row in table order.
                    if (UtilClass.toBoolean(row["SEL_FIELD"], false))
                    {
                        this.ResultRow = row;
                        this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                        this.Close();
                        return;
                    }
                }
                throw new Exception("선택된 주소가 없습니다.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public void FindProc()
        {
            try
            {
                string txtFind = this.textEdit_SEARCH.Text.Trim();
                // A query that is empty or only whitespace is rejected before any request is sent.
                if(txtFind.Equals(""))
                {
                    MessageBox.Show("찾으실 도로명 주소를 입력하십시오!");
                    return;
                }
                this.Cursor = Cursors.WaitCursor;
                // The trimmed query is URL-escaped and sent as the search word, and one page of up
                // to 50 results is requested.
                XmlReader XMLPost = XmlReader.Create("http://openapi.epost.go.kr/postal/retrieveNewAdressAreaCdSearchAllService/retrieveNewAdressAreaCdSearchAllService/getNewAddressListAreaCdSearchAll?ServiceKey=YOUR_SERVICE_KEY&countPerPage=50&currentPage=1&srchwrd=" + Uri.EscapeDataString(txtFind));
                DataSet ds = new DataSet();
                try { ds.ReadXml(XMLPost); }
                finally { XMLPost.Close(); }
                // The grid is cleared before the result is checked, so a failed search never
                // leaves the previous list available for selection.
                this.gridControl_GRID.DataSource = null;
                if (ds.Tables.Count < 1)
                    throw new Exception("데이터셋 조회 오류");
                // When the response has only one table, the grid stays empty and no message is
                // shown.
                if (ds.Tables.Count > 1)
                {
                    DataTable table = ds.Tables["newAddressListAreaCdSearchAll"];
                    //추가 후 표시
                    table.Columns.Add(new DataColumn("SEL_FIELD", typeof(bool)));
                    // Renaming the columns to the grid columns' FieldName values binds the
                    // response data to the existing columns.
                    table.Columns["zipNo"].ColumnName = "POST_NO";
                    table.Columns["lnmAdres"].ColumnName = "ADDR1";
                    table.Columns["rnAdres"].ColumnName = "OLD_ADDR";
                    this.gridControl_GRID.DataSource = table;
                    this.gridControl_GRID.Focus();
                    this.gridView_GRID.Focus();
                }
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;
                // The exception text is added to the message only when a debugger is attached.
                MessageBox.Show("예기치 않은 오류가 발생하였습니다." + (Debugger.IsAttached ? "\n\n" + ex.Message : ""), "메시지");
            }
        }
    }
}
