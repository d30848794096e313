/*
 * TestMain plays the host main window for PublicLib tests: it keeps saved grid layouts in an
 * in-memory table and logs each toolbar or layout call as a string in Calls, so tests can assert
 * on what the library asked for. Ui drives WinForms from test code. Modal runs an action while a
 * timer answers the modal windows it opens. The walking and reflection helpers find controls and
 * private fields, fake a right click, and pump queued messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using PublicLib;

namespace PublicLib.Tests
{
    // the caller's main window, as the H1 main program joins PublicLib: records what the library asks of it
    public class TestMain : MainClass
    {
        public DataTable Layouts = new DataTable();
        public List<string> Calls = new List<string>();

        public TestMain()
        {
            IsMdiContainer = true;
            // Column order matches the argument order of saveLayout's Rows.Add, and loadLayout
            // filters on the first two columns.
            foreach (string name in new[] { "NAME_SPACE", "CLASS_NAME", "GRID_VIEW", "LAYOUT_DATA" }) Layouts.Columns.Add(name);
            // Registered globally at construction, so any later-built form that reaches
            // ConstClass._MAIN finds this window.
            ConstClass._MAIN = this;
        }

        public void Open(string menuFile, string menuClass)
        {
            // Fixed menu id "M0001", with the Korean title first among the titles; tests check the
            // opened form's m_MenuID and Text against these.
            runWorkForm(menuFile, menuClass, "M0001", "샘플 화면", "Mau", "Contoh", "样品", "Sample", "N", 1, 1, 1, 1, 1, 1, 1, 1);
        }

        public override DataTable loadLayout(string nameSpace, string className)
        {
            // Copies the matching rows into a new table; with no match it returns an empty table
            // that still has the four columns.
            return new DataView(Layouts, "NAME_SPACE = '" + nameSpace + "' and CLASS_NAME = '" + className + "'", "", DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// Appends rather than replaces, so saving the same grid twice leaves two rows and
        /// loadLayout returns both.
        /// </summary>
        public override void saveLayout(string nameSpace, string className, string gridView, string str) { Layouts.Rows.Add(nameSpace, className, gridView, str); Calls.Add("save " + gridView); }
        public override void initLayout(string nameSpace, string className, string gridView) { Calls.Add("init " + className + " " + gridView); }
        public override void EnableToolButton() { Calls.Add("enable"); }
        public override void DisableToolButton() { Calls.Add("disable"); }
        public override void SetEnableSaveButton(bool yn) { Calls.Add("save button " + yn); }
    }

    internal static class Ui
    {
        // runs act while handle answers each modal window it opens (message boxes, dialogs); gives the message boxes' texts
        public static List<string> Modal(Action act, Func<Form, bool> handle)
        {
            // Forms already answered are kept in done so later ticks skip them; a handler that
            // returns false sees the same form again next tick, and its text is recorded again.
            List<string> texts = new List<string>();
            HashSet<Form> done = new HashSet<Form>();
            Exception error = null;
            // A WinForms timer ticks on the UI thread only while messages are pumped, and a modal
            // ShowDialog inside act runs such a loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !done.Contains(f)).ToList())
                {
                    string text = MessageText(form);
                    if (text != null) texts.Add(text);
                    try
                    {
                        if (handle(form)) done.Add(form);
                    }
                    catch (Exception ex)
                    {
                        // A failing handler still marks the form done and cancels it, so act can
                        // return and the error is rethrown afterwards.
                        error = ex;
                        done.Add(form);
                        form.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            // Catches exceptions raised inside UI event handlers during act, which would otherwise
            // not reach the test.
            ThreadExceptionEventHandler failed = (s, e) => error = e.Exception;
            Application.ThreadException += failed;
            timer.Start();
            try { act(); }
            finally
            {
                // Cleanup runs even when act throws, so no timer or handler outlives this call.
                timer.Dispose();
                Application.ThreadException -= failed;
            }
            // The message lists each handled form with all its descendant controls' types and
            // texts, to show what the dialog held.
            if (error != null) throw new Exception("dialog: " + error.Message + " in " + string.Join(", ", done.Select(f => f.GetType().Name + ":" + string.Join("/", All(f).Select(c => c.GetType().Name + "'" + c.Text + "'")))), error);
            return texts;
        }

        public static string MessageText(Form form)
        {
            // Returns null for any form whose own type declares no such instance field, so only
            // message boxes yield text.
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(form);
        }

        public static bool IsMessage(Form form) { return MessageText(form) != null; }

        // a message box answered, any other window closed with the answer
        public static Func<Form, bool> Answer(DialogResult answer)
        {
            // Setting DialogResult on a modal form closes it; returning true keeps Modal from
            // touching it again.
            return form => { form.DialogResult = answer; return true; };
        }

        // a file dialog given a file name and accepted
        public static bool ChooseFile(Form form, string path)
        {
            // Exact type match skips ComboBox subclasses; if no such box or Save/Open button
            // exists, First throws and Modal cancels the dialog.
            ComboBox name = All(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            Button ok = All(form).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open");
            name.Text = path;
            ok.PerformClick();
            return true;
        }

        public static IEnumerable<Control> All(Control control)
        {
            // Depth-first and pre-order: each control comes before its own children.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control below in All(child)) yield return below;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // An absent field makes GetField return null and the call throw; a wrong T fails the
            // cast.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static DataGridView GridOf(GridControl grid) { return All(grid).OfType<DataGridView>().First(); }

        // the user's right click on a column header, its right edge, or its footer cell
        public static void RightClick(GridControl grid, string fieldName, bool footer = false, bool edge = false)
        {
            DataGridView dgv = GridOf(grid);
            DataGridViewColumn column = dgv.Columns.Cast<DataGridViewColumn>().First(c => ((GridColumn)c.Tag).FieldName == fieldName);
            // Row index -1 selects the column's header cell.
            Rectangle rect = dgv.GetCellDisplayRectangle(column.Index, -1, false);
            Control target = dgv;
            // Five pixels in from the header's left, or two short of its right edge; for a header
            // at X=100, width 80, edge gives x=178.
            Point point = new Point(edge ? rect.Right - 2 : rect.X + 5, rect.Y + 5);
            if (footer)
            {
                target = grid.Controls.OfType<Panel>().First(p => p.Dock == DockStyle.Bottom);
                // Footer clicks go to the bottom-docked panel, keeping the column's left offset, 5
                // pixels down inside the panel.
                point = new Point(rect.X + 5, 5);
            }
            // Calls the protected OnMouseUp directly, so MouseUp handlers run without real mouse
            // input or focus.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, new object[] { new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0) });
        }

        public static void Pump()
        {
            // Five passes let messages posted while handling earlier ones, such as MDI activation,
            // be processed too.
            for (int i = 0; i < 5; i++) Application.DoEvents();
        }
    }
}
