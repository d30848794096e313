// Stand-in for DevExpress.XtraEditors (not served by any registry here): the editors and forms
// PublicLib calls, each built on its Windows Forms counterpart.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum StyleIndeterminate { Unchecked, Checked, Inactive }
    public enum BorderStyles { Default, Simple, Flat, NoBorder }
    public class SpinEventArgs : EventArgs { }
    public delegate void SpinEventHandler(object sender, SpinEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, DateTimeAdvancingCaret, RegEx, Simple }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            // This stub shows the standard Windows Forms message box, whereas DevExpress's
            // XtraMessageBox draws its own skinned dialog.
            return MessageBox.Show(text);
        }
    }

    public static class WindowsFormsSettings
    {
        public static Font DefaultFont { get; set; }
    }

    // BaseEdit: an editor whose value is its text
    public class BaseEdit : TextBox
    {
        public event SpinEventHandler Spin;

        /// <summary>
        /// EditValue is always the text string in this stub and is never null. In DevExpress it
        /// holds a value of the editor's own type, such as a DateTime in a DateEdit, and can be
        /// null.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        // the mouse wheel over a focused editor spins its value
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Spin != null) Spin(this, new SpinEventArgs());
        }
    }

    public class TextEdit : BaseEdit
    {
        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>
    /// These four editors are plain text boxes in this stub, without the drop-down list, calendar
    /// or time spinner they have in DevExpress.
    /// </summary>
    public class ComboBoxEdit : TextEdit { }
    public class LookUpEdit : TextEdit { }
    public class DateEdit : TextEdit { }
    public class TimeEdit : TextEdit { }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get; set; }
    }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        // a button that takes no focus stays out of the tab order
        public bool AllowFocus
        {
            get { return TabStop; }
            set { TabStop = value; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void BeginInit() { }
        public void EndInit()
        {
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
        }
    }

    public class SplitGroupPanel : Panel { }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public DevExpress.XtraEditors.Mask.MaskType MaskType { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>
        /// This stub stores the mask but never applies it to input, unlike DevExpress, which limits
        /// typing to the mask.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();
        public BorderStyles BorderStyle { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemTextEdit
    {
        public bool AllowMouseWheel { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public RepositoryItem CalendarTimeProperties { get; } = new RepositoryItem();
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string DisplayValueChecked { get; set; }
        public string DisplayValueUnchecked { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
    }

    public class RepositoryItemCollection : System.Collections.Generic.List<RepositoryItem> { }

    public class PersistentRepository : Component
    {
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}
