using System.Net.Mail;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraPrinting;
using DevExpress.DocumentView;
using DevExpress.Printing;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace PublicLib
{
    partial class CommonPreview
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonPreview));
            this.documentViewer_Preview = new DevExpress.XtraPrinting.Preview.DocumentViewer();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton_PrintD = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Open = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Save = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Close = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Fax = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Mail = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Excel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_PDF = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_ZoomOut = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_ZoomIn = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_PrintSetup = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Print = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_DT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_DT.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_CheckYN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Repository
            // 
            this.m_Repository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_Repository_N0,
            this.m_Repository_N1,
            this.m_Repository_N2,
            this.m_Repository_N3,
            this.m_Repository_N4,
            this.m_Repository_DT,
            this.m_Repository_CheckYN});
            // 
            // m_Repository_N0
            // 
            this.m_Repository_N0.Appearance.Options.UseTextOptions = true;
            this.m_Repository_N0.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N0.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_N0.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N0.Mask.EditMask = "n0";
            this.m_Repository_N0.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // 
            // m_Repository_N1
            // 
            this.m_Repository_N1.Appearance.Options.UseTextOptions = true;
            this.m_Repository_N1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N1.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_N1.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N1.Mask.EditMask = "n1";
            this.m_Repository_N1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // 
            // m_Repository_N2
            // 
            this.m_Repository_N2.Appearance.Options.UseTextOptions = true;
            this.m_Repository_N2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N2.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_N2.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N2.Mask.EditMask = "n2";
            this.m_Repository_N2.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // 
            // m_Repository_N3
            // 
            this.m_Repository_N3.Appearance.Options.UseTextOptions = true;
            this.m_Repository_N3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N3.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_N3.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N3.Mask.EditMask = "n3";
            this.m_Repository_N3.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // 
            // m_Repository_N4
            // 
            this.m_Repository_N4.Appearance.Options.UseTextOptions = true;
            this.m_Repository_N4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N4.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_N4.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_Repository_N4.Mask.EditMask = "n4";
            this.m_Repository_N4.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // 
            // m_Repository_DT
            // 
            this.m_Repository_DT.AppearanceDropDown.Options.UseTextOptions = true;
            this.m_Repository_DT.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_Repository_DT.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_DT.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_Repository_DT.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            // 
            // m_Repository_CheckYN
            // 
            this.m_Repository_CheckYN.Appearance.Options.UseTextOptions = true;
            this.m_Repository_CheckYN.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_Repository_CheckYN.AppearanceFocused.Options.UseTextOptions = true;
            this.m_Repository_CheckYN.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // 
            // documentViewer_Preview
            // 
            this.documentViewer_Preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentViewer_Preview.IsMetric = true;
            this.documentViewer_Preview.Location = new System.Drawing.Point(0, 54);
            this.documentViewer_Preview.Name = "documentViewer_Preview";
            this.documentViewer_Preview.Size = new System.Drawing.Size(1615, 834);
            this.documentViewer_Preview.Status = " ";
            this.documentViewer_Preview.TabIndex = 4;
            // 
            // panelControl4
            // 
            this.panelControl4.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl4.Appearance.Options.UseBackColor = true;
            this.panelControl4.Controls.Add(this.simpleButton_PrintD);
            this.panelControl4.Controls.Add(this.simpleButton_Open);
            this.panelControl4.Controls.Add(this.simpleButton_Save);
            this.panelControl4.Controls.Add(this.simpleButton_Close);
            this.panelControl4.Controls.Add(this.simpleButton_Fax);
            this.panelControl4.Controls.Add(this.simpleButton_Mail);
            this.panelControl4.Controls.Add(this.simpleButton_Excel);
            this.panelControl4.Controls.Add(this.simpleButton_PDF);
            this.panelControl4.Controls.Add(this.simpleButton_ZoomOut);
            this.panelControl4.Controls.Add(this.simpleButton_ZoomIn);
            this.panelControl4.Controls.Add(this.simpleButton_PrintSetup);
            this.panelControl4.Controls.Add(this.simpleButton_Print);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(1615, 54);
            this.panelControl4.TabIndex = 5;
            // 
            // simpleButton_PrintD
            // 
            this.simpleButton_PrintD.AllowFocus = false;
            this.simpleButton_PrintD.Appearance.Options.UseFont = true;
            this.simpleButton_PrintD.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_PrintD.Image")));
            this.simpleButton_PrintD.Location = new System.Drawing.Point(276, 6);
            this.simpleButton_PrintD.Name = "simpleButton_PrintD";
            this.simpleButton_PrintD.Size = new System.Drawing.Size(102, 41);
            this.simpleButton_PrintD.TabIndex = 3;
            this.simpleButton_PrintD.Text = "바로출력";
            // 
            // simpleButton_Open
            // 
            this.simpleButton_Open.AllowFocus = false;
            this.simpleButton_Open.Appearance.Options.UseFont = true;
            this.simpleButton_Open.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Open.Image")));
            this.simpleButton_Open.Location = new System.Drawing.Point(12, 6);
            this.simpleButton_Open.Name = "simpleButton_Open";
            this.simpleButton_Open.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_Open.TabIndex = 0;
            this.simpleButton_Open.Text = "열기";
            // 
            // simpleButton_Save
            // 
            this.simpleButton_Save.AllowFocus = false;
            this.simpleButton_Save.Appearance.Options.UseFont = true;
            this.simpleButton_Save.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Save.Image")));
            this.simpleButton_Save.Location = new System.Drawing.Point(100, 6);
            this.simpleButton_Save.Name = "simpleButton_Save";
            this.simpleButton_Save.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_Save.TabIndex = 1;
            this.simpleButton_Save.Text = "저장";
            // 
            // simpleButton_Close
            // 
            this.simpleButton_Close.AllowFocus = false;
            this.simpleButton_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_Close.Appearance.Options.UseFont = true;
            this.simpleButton_Close.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Close.Image")));
            this.simpleButton_Close.Location = new System.Drawing.Point(1519, 6);
            this.simpleButton_Close.Name = "simpleButton_Close";
            this.simpleButton_Close.Size = new System.Drawing.Size(90, 41);
            this.simpleButton_Close.TabIndex = 9;
            this.simpleButton_Close.Text = "닫기";
            // 
            // simpleButton_Fax
            // 
            this.simpleButton_Fax.AllowFocus = false;
            this.simpleButton_Fax.Appearance.Options.UseFont = true;
            this.simpleButton_Fax.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Fax.Image")));
            this.simpleButton_Fax.Location = new System.Drawing.Point(966, 6);
            this.simpleButton_Fax.Name = "simpleButton_Fax";
            this.simpleButton_Fax.Size = new System.Drawing.Size(106, 41);
            this.simpleButton_Fax.TabIndex = 10;
            this.simpleButton_Fax.Text = "FAX 발송";
            // 
            // simpleButton_Mail
            // 
            this.simpleButton_Mail.AllowFocus = false;
            this.simpleButton_Mail.Appearance.Options.UseFont = true;
            this.simpleButton_Mail.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Mail.Image")));
            this.simpleButton_Mail.Location = new System.Drawing.Point(854, 6);
            this.simpleButton_Mail.Name = "simpleButton_Mail";
            this.simpleButton_Mail.Size = new System.Drawing.Size(106, 41);
            this.simpleButton_Mail.TabIndex = 9;
            this.simpleButton_Mail.Text = "메일발송";
            // 
            // simpleButton_Excel
            // 
            this.simpleButton_Excel.AllowFocus = false;
            this.simpleButton_Excel.Appearance.Options.UseFont = true;
            this.simpleButton_Excel.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Excel.Image")));
            this.simpleButton_Excel.Location = new System.Drawing.Point(678, 6);
            this.simpleButton_Excel.Name = "simpleButton_Excel";
            this.simpleButton_Excel.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_Excel.TabIndex = 7;
            this.simpleButton_Excel.Text = "EXCEL";
            // 
            // simpleButton_PDF
            // 
            this.simpleButton_PDF.AllowFocus = false;
            this.simpleButton_PDF.Appearance.Options.UseFont = true;
            this.simpleButton_PDF.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_PDF.Image")));
            this.simpleButton_PDF.Location = new System.Drawing.Point(766, 6);
            this.simpleButton_PDF.Name = "simpleButton_PDF";
            this.simpleButton_PDF.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_PDF.TabIndex = 8;
            this.simpleButton_PDF.Text = "PDF";
            // 
            // simpleButton_ZoomOut
            // 
            this.simpleButton_ZoomOut.AllowFocus = false;
            this.simpleButton_ZoomOut.Appearance.Options.UseFont = true;
            this.simpleButton_ZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_ZoomOut.Image")));
            this.simpleButton_ZoomOut.Location = new System.Drawing.Point(590, 6);
            this.simpleButton_ZoomOut.Name = "simpleButton_ZoomOut";
            this.simpleButton_ZoomOut.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_ZoomOut.TabIndex = 6;
            this.simpleButton_ZoomOut.Text = "축소";
            // 
            // simpleButton_ZoomIn
            // 
            this.simpleButton_ZoomIn.AllowFocus = false;
            this.simpleButton_ZoomIn.Appearance.Options.UseFont = true;
            this.simpleButton_ZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_ZoomIn.Image")));
            this.simpleButton_ZoomIn.Location = new System.Drawing.Point(502, 6);
            this.simpleButton_ZoomIn.Name = "simpleButton_ZoomIn";
            this.simpleButton_ZoomIn.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_ZoomIn.TabIndex = 5;
            this.simpleButton_ZoomIn.Text = "확대";
            // 
            // simpleButton_PrintSetup
            // 
            this.simpleButton_PrintSetup.AllowFocus = false;
            this.simpleButton_PrintSetup.Appearance.Options.UseFont = true;
            this.simpleButton_PrintSetup.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_PrintSetup.Image")));
            this.simpleButton_PrintSetup.Location = new System.Drawing.Point(384, 6);
            this.simpleButton_PrintSetup.Name = "simpleButton_PrintSetup";
            this.simpleButton_PrintSetup.Size = new System.Drawing.Size(112, 41);
            this.simpleButton_PrintSetup.TabIndex = 4;
            this.simpleButton_PrintSetup.Text = "프린터설정";
            // 
            // simpleButton_Print
            // 
            this.simpleButton_Print.AllowFocus = false;
            this.simpleButton_Print.Appearance.Options.UseFont = true;
            this.simpleButton_Print.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Print.Image")));
            this.simpleButton_Print.Location = new System.Drawing.Point(188, 6);
            this.simpleButton_Print.Name = "simpleButton_Print";
            this.simpleButton_Print.Size = new System.Drawing.Size(82, 41);
            this.simpleButton_Print.TabIndex = 2;
            this.simpleButton_Print.Text = "출력";
            // 
            // CommonPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1615, 888);
            this.Controls.Add(this.documentViewer_Preview);
            this.Controls.Add(this.panelControl4);
            this.Name = "CommonPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CommonPreview";
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_N4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_DT.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_DT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Repository_CheckYN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraPrinting.Preview.DocumentViewer documentViewer_Preview;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private SimpleButton simpleButton_Open;
        private SimpleButton simpleButton_Save;
        private SimpleButton simpleButton_Close;
        private SimpleButton simpleButton_Mail;
        private SimpleButton simpleButton_Excel;
        private SimpleButton simpleButton_PDF;
        private SimpleButton simpleButton_ZoomOut;
        private SimpleButton simpleButton_ZoomIn;
        private SimpleButton simpleButton_PrintSetup;
        private SimpleButton simpleButton_Print;
        private SimpleButton simpleButton_Fax;
        private SimpleButton simpleButton_PrintD;
    }
}
