/*
 * Hosts work screens as MDI children: runWorkForm loads a screen class from a module DLL, sets its
 * menu info and caption, restores saved grid layouts and localizes it before showing it maximized.
 * setGridLayout searches the control tree for the grid view named by each layout row. The virtual
 * members are empty or return null here and derived classes can override them; with the base
 * loadLayout, no layout is restored.
 */
using System;
using System.Text;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using System.IO;
using System.Data;

namespace PublicLib
{
    public class MainClass : XtraForm
    {
        protected void runWorkForm(string menuFile, string menuClass, string menuID, string kor, string vn, string ind, string cn, string eng, string dual_yn, int searchYN, int newYN, int refreshYN, int updateYN, int deleteYN, int saveYN, int printYN, int excelYN, params object[] args)
        {
            string runtimePath = ConstClass._RUN_PATH;

            // In debug mode, modules listed in _DEBUG_LIST, compared upper-cased and trimmed, load
            // from _MODULE_PATH instead of _RUN_PATH.
            if (ConstClass._DEBUG_MODE && (ConstClass._DEBUG_LIST.IndexOf(menuFile.ToUpper().Trim()) >= 0))
                runtimePath = ConstClass._MODULE_PATH;

            // The path is a plain concatenation, so the configured folder must end with a
            // separator.
            string workModulePath = runtimePath + menuFile + ".dll";

            if (!File.Exists(workModulePath))
                throw new Exception("해당 메뉴의 실행파일이 존재하지 않습니다.\r\n\r\n실행파일: " + workModulePath);

            FileStream fs = new FileStream(workModulePath, FileMode.Open, FileAccess.Read);

            byte[] byteArray = new byte[fs.Length];
            int readLen = (int)fs.Length;

            fs.Read(byteArray, 0, readLen);
            fs.Close();

            // Loading from a byte array leaves no lock on the DLL file; the type name is
            // namespace-qualified and matched ignoring case, and a missing type throws.
            CommonMDI form = Activator.CreateInstance(System.Reflection.Assembly.Load(byteArray).GetType(menuFile + "." + menuClass, true, true)) as CommonMDI;

            // form info
            form.setMDIInfo(menuFile, menuClass, menuID, kor, vn, ind, cn, eng, dual_yn, searchYN, newYN, refreshYN, updateYN, deleteYN, saveYN, printYN, excelYN);

            // Name must equal menuClass because LangClass uses form.Name as the MENU_CLASS lookup
            // key.
            form.Name = menuClass;

            if (!ConstClass._LOCALE_MODE || !form.H1LocaleEnabled)
                form.Text = kor;

            // 레이아웃 정보를 서버로부터 가져옴
            DataTable dt = loadLayout(menuFile, menuClass);

            if (dt != null)
            {
                // Each row names one grid view, and every top-level control is searched for it.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string gridView = dt.Rows[i]["GRID_VIEW"].ToString();
                    string layoutData = dt.Rows[i]["LAYOUT_DATA"].ToString();

                    // 등록된 배치 정보 처리
                    for (int j = 0; j < form.Controls.Count; j++)
                        setGridLayout(form.Controls[j], gridView, layoutData);
                }
            }

            // Localization runs after the layouts are restored and before the form is attached and
            // shown.
            if (form.H1LocaleEnabled)
                LangClass.SetH1Locale(form);

            form.MdiParent = this;
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }


        public bool setGridLayout(Control control, string viewName, string layoutData)
        {
            bool rtn = false;

            if (control is GridControl)
            {
                GridControl grd = control as GridControl;
                // The layout text is written into a memory stream as UTF-8 and rewound to the
                // start before restoring.
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);

                MemoryStream ms = new MemoryStream();
                ms.Write(byteArray, 0, byteArray.Length);

                // Only the first view with a matching name is restored; a grid without one returns
                // false without searching its own child controls.
                for (int i = 0; i < grd.Views.Count; i++)
                {
                    if (UtilClass.isEqual(grd.Views[i].Name, viewName))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        grd.Views[i].RestoreLayoutFromStream(ms);
                        return true;
                    }
                }
            }
            else
            {
                // The depth-first search stops at the first control that restored a view.
                for (int i = 0; i < control.Controls.Count; i++)
                {
                    rtn = setGridLayout(control.Controls[i], viewName, layoutData);

                    if (rtn)
                        return true;
                }
            }

            return rtn;
        }

        // buttonDisabled
        public virtual void DisableToolButton()
        {
        }

        // buttonEnabled
        public virtual void EnableToolButton()
        {
        }

        public virtual ResultClass GetCustEmailList(string search)
        {
            return null;
        }

        public virtual void runWorkForm(string nameSpace, string className, params object[] args)
        {
        }

        public virtual void SetEnableSaveButton(bool yn)
        {
        }

        public virtual DataTable loadLayout(string nameSpace, string className)
        {
            return null;
        }

        public virtual void saveLayout(string nameSpace, string className, string gridView, string str)
        {
        }

        public virtual void initLayout(string nameSpace, string className, string gridView)
        {
        }
    }
}
