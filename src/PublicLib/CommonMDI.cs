/*
 * Provides base forms for MDI child screens: CommonMDI ties each child to the main window's
 * toolbar and keyboard shortcuts, records which menu entry opened it, and warns on close when any
 * bound grid or tree has unsaved rows. Shortcut keys call the overridable search, new, refresh,
 * delete, save, print and excel hooks, which do nothing until a subclass overrides them.
 * setMDIInfo should run before DataSaved is used, since the save flag it stores decides whether
 * DataSaved can change at all.
 */
namespace PublicLib
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    public class CommonMDI : CommonForm
    {
        /// <summary>
        /// The 0/1 flags below mirror the menu's per-action permissions set by setMDIInfo; only
        /// m_SAVE_YN is read in this class, by the DataSaved setter.
        /// </summary>
        public bool m_Searching;
        public bool m_Binding;
        public string m_MenuFile;
        public string m_MenuClass;
        public string m_MenuID;
        public string m_MENU_KOR;
        public string m_MENU_VN;
        public string m_MENU_IND;
        public string m_MENU_CN;
        public string m_MENU_ENG;
        public string m_DUAL_YN;
        public int m_SEARCH_YN;
        public int m_NEW_YN;
        public int m_REFRESH_YN;
        public int m_UPDATE_YN;
        public int m_DELETE_YN;
        public int m_SAVE_YN;
        public int m_PRINT_YN;
        public int m_EXCEL_YN;
        /// <summary>
        /// Starts true so a form that never edits data reports itself as saved.
        /// </summary>
        private bool m_DataSaved;
        public object[] m_Args;

        public CommonMDI()
        {
            this.InitializeComponent();
            this.m_Args = null;
            this.m_Searching = false;
            this.m_Binding = false;
            this.m_DataSaved = true;
            this.m_SEARCH_YN = 0;
            this.m_NEW_YN = 0;
            this.m_REFRESH_YN = 0;
            this.m_UPDATE_YN = 0;
            this.m_DELETE_YN = 0;
            this.m_SAVE_YN = 0;
            this.m_PRINT_YN = 0;
            this.m_EXCEL_YN = 0;
            base.WindowState = FormWindowState.Maximized;
            base.AutoScaleMode = AutoScaleMode.None;
            // Activating a child enables the shared toolbar on the main form and deactivating
            // disables it, so the toolbar follows whichever child has focus.
            this.Activated += (sender, e) => ConstClass._MAIN.EnableToolButton();
            this.Deactivate += (sender, e) => ConstClass._MAIN.DisableToolButton();
            this.FormClosed += delegate (object sender, FormClosedEventArgs e) {
                // Disables the toolbar when at most one MDI child is still listed, meaning no
                // other child is left to own it.
                if (ConstClass._MAIN.MdiChildren.Length <= 1)
                {
                    ConstClass._MAIN.DisableToolButton();
                }
            };
            // The close is checked only when isChanged finds pending DataTable rows; with no
            // changes the close goes ahead.
            this.FormClosing += delegate (object sender, FormClosingEventArgs e) {
                if (this.isChanged())
                {
                    // The prompt and caption come from LangClass, and the Korean text is the
                    // fallback passed to it.
                    DialogResult result = MessageBox.Show((this.Text + " ==> " + LangClass.GetString("COMMON", "COMMON", "Q_CHANGE_SAVE", "변경된 내용이 있습니다. 저장하시겠습니까?")), LangClass.GetString("COMMON", "COMMON", "MESSAGE", "닫기"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    // Answering Yes cancels the close and brings the form back to the front, while
                    // answering No disposes the form and lets the close continue.
                    e.Cancel = result == DialogResult.Yes;
                    if (e.Cancel)
                    {
                        base.Activate();
                    }
                    else
                    {
                        base.Dispose();
                    }
                }
                else
                {
                    e.Cancel = false;
                }
            };
        }

        /// <summary>
        /// Ctrl+F9 handler that walks every nested control and passes the main view of each grid to
        /// UtilClass.DevGetGridInfo.
        /// </summary>
        private void DevGridInfo()
        {
            try
            {
                foreach (Control control in UtilClass.GetAllControlsUsingRecursive(this))
                {
                    // Compares the exact runtime type name, so a subclass of GridControl does not
                    // match.
                    if (control.GetType().ToString() == "DevExpress.XtraGrid.GridControl")
                    {
                        DevExpress.XtraGrid.GridControl grid = (DevExpress.XtraGrid.GridControl)control;
                        // If MainView is not a GridView the cast throws, and the catch below shows
                        // the message instead.
                        UtilClass.DevGetGridInfo((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView);
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.F9 | Keys.Control))
            {
                this.DevGridInfo();
                return true;
            }
            // Only Ctrl+F9 works when the form has a parent, and all other shortcuts are handled
            // only while base.Parent is null. Keys that are not matched fall through to the base
            // handler.
            if (base.Parent == null)
            {
                switch (keyData)
                {
                    case Keys.F3:
                        this.searchProc();
                        return true;

                    case Keys.F5:
                        this.refreshProc();
                        return true;

                    case (Keys.Delete | Keys.Control):
                        this.deleteProc();
                        return true;

                    case (Keys.E | Keys.Control):
                        this.excelProc();
                        return true;

                    case (Keys.N | Keys.Control):
                        this.newProc();
                        return true;

                    case (Keys.P | Keys.Control):
                        this.printProc();
                        return true;

                    case (Keys.S | Keys.Control):
                        this.saveProc();
                        return true;

                    case (Keys.F4 | Keys.Control):
                        base.Close();
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Setting DataSaved stores the value and sets the main save button to the opposite state,
        /// so false enables saving. When m_SAVE_YN is not 1 the set is ignored and the old value
        /// stays.
        /// </summary>
        public bool DataSaved
        {
            get
            {
                return this.m_DataSaved;
            }
            set
            {
                if (this.m_SAVE_YN == 1)
                {
                    this.m_DataSaved = value;
                    ConstClass._MAIN.SetEnableSaveButton(!value);
                }
            }
        }

        /// <summary>
        /// 引数に指定したコントロールに変更があるかチェック
        /// </summary>
        /// <param name="control"></param>
        /// <returns>変更有り/無しを戻す</returns>
        private bool checkChanged(Control control)
        {
            object dataSource = null;
            // Only grids and tree lists are checked; any other control counts as unchanged.
            if (control is DevExpress.XtraGrid.GridControl)
            {
                DevExpress.XtraGrid.GridControl grid = control as DevExpress.XtraGrid.GridControl;
                if (grid.DataSource != null)
                    dataSource = grid.DataSource;
            }
            else if (control is DevExpress.XtraTreeList.TreeList)
            {
                DevExpress.XtraTreeList.TreeList tree = control as DevExpress.XtraTreeList.TreeList;
                if (tree.DataSource != null)
                    dataSource = tree.DataSource;
            }

            if (dataSource == null)
                return false;

            DataTable dtChange;
            // A DataView is checked through its whole underlying Table, not only the rows it
            // shows. Other sources, such as a BindingSource, count as unchanged.
            if (dataSource is DataTable)
            {
                dtChange = (dataSource as DataTable).GetChanges();
            }
            else if (dataSource is DataView)
            {
                dtChange = (dataSource as DataView).Table.GetChanges();
            }
            else
                return false;

            // GetChanges returns null when no rows are added, modified or deleted, so null and an
            // empty table both mean no change.
            if (dtChange != null)
            {
                return (dtChange.Rows.Count > 0);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// コントロールに変更が発生したかどうかをチェック
        /// </summary>
        /// <returns>変更有り/無しを戻す</returns>
        public bool isChanged()
        {
            // Searches depth-first in control order and stops at the first control whose data has
            // pending changes.
            bool bRtn = false;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                bRtn = checkChanged(this.Controls[i]);
                if (!bRtn)
                {
                    bRtn = isChanged(this.Controls[i]);
                    if (bRtn)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Recursive helper for isChanged that checks each child before descending into that
        /// child's own children.
        /// </summary>
        private bool isChanged(Control control)
        {
            bool bRtn = false;
            for (int i = 0; i < control.Controls.Count; i++)
            {
                if (checkChanged(control.Controls[i]))
                    return true;
                bRtn = isChanged(control.Controls[i]);
                if (bRtn)
                    return true;
            }
            return bRtn;
        }

        /// <summary>
        /// Stores the menu entry this form was opened from: file, class, ID, one label per
        /// language, the dual flag, and the 0/1 permission flags.
        /// </summary>
        public void setMDIInfo(
                                            string menuFile, string menuClass, string menuID,
                                            string kor, string vn, string ind, string cn, string eng, string dual_yn,
                          int searchYN, int newYN, int refreshYN, int updateYN, int deleteYN, int saveYN, int printYN, int excelYN)
        {
            m_MenuFile = menuFile;
            m_MenuClass = menuClass;
            m_MenuID = menuID;
            m_MENU_KOR = kor;
            m_MENU_VN = vn;
            m_MENU_IND = ind;
            m_MENU_CN = cn;
            m_MENU_ENG = eng;
            m_DUAL_YN = dual_yn;
            m_SEARCH_YN = searchYN;
            m_NEW_YN = newYN;
            m_REFRESH_YN = refreshYN;
            m_UPDATE_YN = updateYN;
            m_DELETE_YN = deleteYN;
            m_SAVE_YN = saveYN;
            m_PRINT_YN = printYN;
            m_EXCEL_YN = excelYN;
        }

        /// <summary>
        /// True only when both the menu file and the menu class match, as compared by
        /// UtilClass.isEqual.
        /// </summary>
        public bool isEqual(string menuFile, string menuClass)
        {
            if (UtilClass.isEqual(m_MenuFile, menuFile))
            {
                return UtilClass.isEqual(m_MenuClass, menuClass);
            }
            return false;
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Name = "CommonMDI";
            base.ResumeLayout(false);
        }
        /// <summary>
        /// Empty hooks for subclasses to override. The shortcuts call them: F3 search, F5 refresh,
        /// Ctrl+Delete delete, Ctrl+E excel, Ctrl+N new, Ctrl+P print, Ctrl+S save. No shortcut
        /// here calls updateProc.
        /// </summary>
        public virtual void searchProc()
        {
        }

        public virtual void newProc()
        {
        }

        public virtual void refreshProc()
        {
        }

        public virtual void updateProc()
        {
        }

        public virtual void deleteProc()
        {
        }

        public virtual void saveProc()
        {
        }

        public virtual void printProc()
        {
        }

        public virtual void excelProc()
        {
        }
    }
}
