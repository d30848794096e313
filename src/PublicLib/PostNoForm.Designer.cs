namespace PublicLib
{
    partial class PostNoForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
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

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostNoForm));
            this.gridControl_GRID = new DevExpress.XtraGrid.GridControl();
            this.gridView_GRID = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit_CHECK = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton_CANCEL = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_YES = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.textEdit_SEARCH = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton_SEARCH = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_GRID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_GRID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit_CHECK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_SEARCH.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl_GRID
            // 
            this.gridControl_GRID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_GRID.Location = new System.Drawing.Point(0, 31);
            this.gridControl_GRID.MainView = this.gridView_GRID;
            this.gridControl_GRID.Name = "gridControl_GRID";
            this.gridControl_GRID.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit_CHECK});
            this.gridControl_GRID.Size = new System.Drawing.Size(572, 263);
            this.gridControl_GRID.TabIndex = 1;
            this.gridControl_GRID.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_GRID});
            // 
            // gridView_GRID
            // 
            this.gridView_GRID.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.gridView_GRID.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.White;
            this.gridView_GRID.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridView_GRID.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridView_GRID.ColumnPanelRowHeight = 25;
            this.gridView_GRID.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.gridView_GRID.GridControl = this.gridControl_GRID;
            this.gridView_GRID.Name = "gridView_GRID";
            this.gridView_GRID.OptionsMenu.EnableColumnMenu = false;
            this.gridView_GRID.OptionsMenu.EnableFooterMenu = false;
            this.gridView_GRID.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView_GRID.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridView_GRID.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView_GRID.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView_GRID.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView_GRID.OptionsMenu.ShowSplitItem = false;
            this.gridView_GRID.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView_GRID.OptionsView.ColumnAutoWidth = false;
            this.gridView_GRID.OptionsView.ShowGroupPanel = false;
            this.gridView_GRID.RowHeight = 25;
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn1.AppearanceCell.Options.UseFont = true;
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn1.AppearanceHeader.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn1.AppearanceHeader.Options.UseFont = true;
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn1.Caption = "선택";
            this.gridColumn1.ColumnEdit = this.repositoryItemCheckEdit_CHECK;
            this.gridColumn1.FieldName = "SEL_FIELD";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 44;
            // 
            // repositoryItemCheckEdit_CHECK
            // 
            this.repositoryItemCheckEdit_CHECK.AutoHeight = false;
            this.repositoryItemCheckEdit_CHECK.DisplayValueChecked = "선택";
            this.repositoryItemCheckEdit_CHECK.DisplayValueUnchecked = "선택X";
            this.repositoryItemCheckEdit_CHECK.Name = "repositoryItemCheckEdit_CHECK";
            this.repositoryItemCheckEdit_CHECK.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn2.AppearanceCell.Options.UseFont = true;
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.AppearanceHeader.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn2.AppearanceHeader.Options.UseFont = true;
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.Caption = "우편번호";
            this.gridColumn2.FieldName = "POST_NO";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 64;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn3.AppearanceCell.Options.UseFont = true;
            this.gridColumn3.AppearanceHeader.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn3.AppearanceHeader.Options.UseFont = true;
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn3.Caption = "주소";
            this.gridColumn3.FieldName = "ADDR1";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            this.gridColumn3.Width = 320;
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceCell.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn4.AppearanceCell.Options.UseFont = true;
            this.gridColumn4.AppearanceHeader.Font = new System.Drawing.Font("굴림체", 9F);
            this.gridColumn4.AppearanceHeader.Options.UseFont = true;
            this.gridColumn4.Caption = "지번주소";
            this.gridColumn4.FieldName = "OLD_ADDR";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 3;
            this.gridColumn4.Width = 320;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButton_CANCEL);
            this.panelControl1.Controls.Add(this.simpleButton_YES);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 294);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(572, 33);
            this.panelControl1.TabIndex = 2;
            // 
            // simpleButton_CANCEL
            // 
            this.simpleButton_CANCEL.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton_CANCEL.Appearance.Font = new System.Drawing.Font("굴림체", 9F);
            this.simpleButton_CANCEL.Appearance.Options.UseFont = true;
            this.simpleButton_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton_CANCEL.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_CANCEL.Image")));
            this.simpleButton_CANCEL.Location = new System.Drawing.Point(501, 5);
            this.simpleButton_CANCEL.Name = "simpleButton_CANCEL";
            this.simpleButton_CANCEL.Size = new System.Drawing.Size(61, 23);
            this.simpleButton_CANCEL.TabIndex = 1;
            this.simpleButton_CANCEL.Text = "취소";
            // 
            // simpleButton_YES
            // 
            this.simpleButton_YES.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.simpleButton_YES.Appearance.Font = new System.Drawing.Font("굴림체", 9F);
            this.simpleButton_YES.Appearance.Options.UseFont = true;
            this.simpleButton_YES.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_YES.Image")));
            this.simpleButton_YES.Location = new System.Drawing.Point(10, 5);
            this.simpleButton_YES.Name = "simpleButton_YES";
            this.simpleButton_YES.Size = new System.Drawing.Size(61, 23);
            this.simpleButton_YES.TabIndex = 0;
            this.simpleButton_YES.Text = "확인";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.textEdit_SEARCH);
            this.panelControl2.Controls.Add(this.labelControl2);
            this.panelControl2.Controls.Add(this.simpleButton_SEARCH);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(572, 31);
            this.panelControl2.TabIndex = 0;
            // 
            // textEdit_SEARCH
            // 
            this.textEdit_SEARCH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEdit_SEARCH.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.textEdit_SEARCH.Location = new System.Drawing.Point(66, 2);
            this.textEdit_SEARCH.Name = "textEdit_SEARCH";
            this.textEdit_SEARCH.Properties.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.textEdit_SEARCH.Properties.Appearance.Font = new System.Drawing.Font("굴림체", 9F);
            this.textEdit_SEARCH.Properties.Appearance.Options.UseBorderColor = true;
            this.textEdit_SEARCH.Properties.Appearance.Options.UseFont = true;
            this.textEdit_SEARCH.Properties.AutoHeight = false;
            this.textEdit_SEARCH.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.textEdit_SEARCH.Properties.NullValuePrompt = "도로명 주소를 입력하여 찾으십시오. 예)세종로 17";
            this.textEdit_SEARCH.Properties.NullValuePromptShowForEmptyValue = true;
            this.textEdit_SEARCH.Size = new System.Drawing.Size(435, 27);
            this.textEdit_SEARCH.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("굴림체", 9F);
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelControl2.Location = new System.Drawing.Point(2, 2);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Padding = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.labelControl2.Size = new System.Drawing.Size(64, 27);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "주소찾기";
            // 
            // simpleButton_SEARCH
            // 
            this.simpleButton_SEARCH.AllowFocus = false;
            this.simpleButton_SEARCH.Appearance.Font = new System.Drawing.Font("굴림체", 9F);
            this.simpleButton_SEARCH.Appearance.Options.UseFont = true;
            this.simpleButton_SEARCH.Dock = System.Windows.Forms.DockStyle.Right;
            this.simpleButton_SEARCH.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_SEARCH.Image")));
            this.simpleButton_SEARCH.Location = new System.Drawing.Point(501, 2);
            this.simpleButton_SEARCH.Name = "simpleButton_SEARCH";
            this.simpleButton_SEARCH.Size = new System.Drawing.Size(69, 27);
            this.simpleButton_SEARCH.TabIndex = 1;
            this.simpleButton_SEARCH.Text = "찾기";
            // 
            // PostNoForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.simpleButton_CANCEL;
            this.ClientSize = new System.Drawing.Size(572, 327);
            this.Controls.Add(this.gridControl_GRID);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Font = new System.Drawing.Font("굴림체", 9F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PostNoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "우편번호 찾기";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_GRID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_GRID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit_CHECK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_SEARCH.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl_GRID;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_GRID;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton_CANCEL;
        private DevExpress.XtraEditors.SimpleButton simpleButton_YES;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButton_SEARCH;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit_CHECK;
        public DevExpress.XtraEditors.TextEdit textEdit_SEARCH;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
