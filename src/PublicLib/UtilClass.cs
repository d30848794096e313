/*
 * Collects static helpers for loose values and WinForms grids. toStr turns null and DBNull into a
 * default value, and isEqual, toBoolean and toInt build on it to compare and convert values that
 * may be empty. The remaining helpers walk a control tree, show a grid view's columns in a message
 * box, and export a grid to an .xlsx file in ConstClass's temp folder, opening the file if asked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace PublicLib
{
    public static class UtilClass
    {
        // 메뉴, 뷰, 필드 이름 비교 (대소문자 무시, null 허용)
        public static bool isEqual(object value, string text)
        {
            // Null and DBNull become null here, so they equal only a null text. For example,
            // isEqual(DBNull.Value, null) and isEqual("y", "Y") are both true.
            return string.Equals(toStr(value, null), text, StringComparison.OrdinalIgnoreCase);
        }

        public static string toStr(object value, string def)
        {
            // DBNull.Value is a single shared instance, so a reference comparison is enough to
            // detect it.
            return value == null || value == DBNull.Value ? def : value.ToString();
        }

        // bool, "Y"/"N", 1/0
        public static bool toBoolean(object value, bool def)
        {
            // Examples: " y " trims to "y" and gives true, "0" gives false, while "yes" and 2
            // match neither test and give def.
            if (value is bool) return (bool)value;
            string text = toStr(value, "").Trim();
            if (isEqual(text, "Y") || text == "1") return true;
            if (isEqual(text, "N") || text == "0") return false;
            return def;
        }

        public static int toInt(object value, int def)
        {
            int result;
            // Examples: " 42 " gives 42, while "4.5", null (which becomes "") and "3000000000"
            // (too large for an int) all give def.
            return int.TryParse(toStr(value, "").Trim(), out result) ? result : def;
        }

        public static bool isNull(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static List<Control> GetAllControlsUsingRecursive(Control control)
        {
            // Returns descendants in depth-first order, with each child followed by all of its own
            // descendants. The starting control itself is left out.
            List<Control> controls = new List<Control>();
            foreach (Control child in control.Controls)
            {
                controls.Add(child);
                controls.AddRange(GetAllControlsUsingRecursive(child));
            }
            return controls;
        }

        // Ctrl+F9: 그리드 컬럼 정보
        public static void DevGetGridInfo(GridView view)
        {
            StringBuilder info = new StringBuilder("VIEW: " + view.Name + "\r\n\r\n");
            foreach (GridColumn col in view.Columns)
                info.AppendLine(col.FieldName + "\t" + col.Caption + "\t" + col.VisibleIndex + "\t" + col.Width);
            MessageBox.Show(info.ToString(), view.Name);
        }

        // 그리드의 보이는 컬럼과 행을 엑셀 파일로 저장
        public static string ExportExcelGrid(GridControl grid, bool bShow)
        {
            // Strings are joined directly, so _TEMP_PATH must end with a path separator. The
            // timestamp down to milliseconds keeps repeated exports of the same view from sharing
            // a name.
            string fileName = ConstClass._TEMP_PATH + ConstClass._TEMP_FILE_HEADER + grid.MainView.Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".xlsx";
            grid.ExportToXlsx(fileName);
            if (bShow)
            {
                try
                {
                    // Opens the file with the program registered for .xlsx. If that fails, the
                    // error and the file name are shown, and the path is still returned.
                    Process.Start(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(fileName + "\r\n\r\n" + ex.Message);
                }
            }
            return fileName;
        }
    }
}
