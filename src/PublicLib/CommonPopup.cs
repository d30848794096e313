/*
 * Provides a base popup form. A subclass calls setPopupInitial to apply saved grid layouts,
 * localize its text, and initialize its grids.
 */
namespace PublicLib
{
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class CommonPopup : CommonForm
    {
        public CommonPopup()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.ClientSize = new Size(284, 261);
            base.Name = "CommonPopup";
            base.ResumeLayout(false);
        }

        public void setPopupInitial()
        {
            // Saved layouts are looked up by the runtime namespace and form Name, and a null
            // result skips the layout step.
            DataTable layoutLoad = ConstClass._MAIN.loadLayout(base.GetType().Namespace, base.Name);
            if (layoutLoad != null)
            {
                for (int i = 0; i < layoutLoad.Rows.Count; i++)
                {
                    string grid = layoutLoad.Rows[i]["GRID_VIEW"].ToString();
                    string data = layoutLoad.Rows[i]["LAYOUT_DATA"].ToString();
                    // Each saved row, with its grid view name and layout data, is offered to every
                    // top-level control of the form.
                    for (int j = 0; j < base.Controls.Count; j++)
                    {
                        ConstClass._MAIN.setGridLayout(base.Controls[j], grid, data);
                    }
                }
            }
            LangClass.SetH1Locale(this);
            // The runtime type name is passed as both arguments.
            this.GridControlInitial(base.GetType().Name, base.GetType().Name);
        }
    }
}
