/*
 * Gives every derived form a shared set of DevExpress grid editors and one grid context menu that
 * works on whichever grid view opened it. The constructor builds seven repository editors: five
 * numeric masks with 0 to 4 decimals, a date editor and a Y/N check editor. It also builds the bar
 * items, adds them to one PopupMenu and wires each item's click handler. GridControlInitial walks
 * the form's controls and hooks each GridView. The view's PopupMenuShowing handler sets item
 * visibility and check state from the hit test, then makes the view the menu's Activator.
 * BeforePopup copies that Activator into m_PopupObject, which every click handler reads. The
 * remaining helpers draw row numbers, clear data bindings and export a grid.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


namespace PublicLib
{
    /// <summary>
    /// Derived forms inherit the editors and the menu from the constructor, but their grids only
    /// get the menu and key behaviour after GridControlInitial has run over their controls.
    /// </summary>
    public class CommonForm : XtraForm
    {
        /// <summary>
        /// Collects the seven editors created in the constructor. The separate fields below expose
        /// each one individually.
        /// </summary>
        public PersistentRepository m_Repository;
        /// <summary>
        /// Numeric editors whose masks "n0" to "n4" follow the .NET "n" format, with group
        /// separators and a fixed number of decimals. For example, with "n2", 1234.5 shows as
        /// "1,234.50" in an en-US culture. All five are right-aligned both when shown and while
        /// being edited.
        /// </summary>
        protected RepositoryItemTextEdit m_Repository_N0;
        protected RepositoryItemTextEdit m_Repository_N1;
        protected RepositoryItemTextEdit m_Repository_N2;
        protected RepositoryItemTextEdit m_Repository_N3;
        protected RepositoryItemTextEdit m_Repository_N4;
        /// <summary>
        /// Date editor that refuses null input and ignores the mouse wheel. Its mask uses the
        /// culture's short-date pattern "d".
        /// </summary>
        public RepositoryItemDateEdit m_Repository_DT;
        /// <summary>
        /// Check editor for string columns that store "Y" or "N" rather than booleans. A null value
        /// is drawn unchecked.
        /// </summary>
        protected RepositoryItemCheckEdit m_Repository_CheckYN;

        /// <summary>
        /// Owns every bar item below. The grid controls are pointed at it as their MenuManager in
        /// GridControlSetupDetail.
        /// </summary>
        public BarManager m_BarManager;
        /// <summary>
        /// A single menu instance is shared by every grid on the form. Handlers tell the grids
        /// apart only through m_PopupObject.
        /// </summary>
        public PopupMenu m_GridPopupMenu;
        /// <summary>
        /// Check-style items here show their pressed state through Down. PopupMenuShowing resets
        /// Down from the clicked view each time, so the state always reflects that view and never a
        /// previous one.
        /// </summary>
        public BarButtonItem m_Prnno, m_SortAsc, m_SortDesc;
        public BarButtonItem m_SplitHorz, m_SplitVert;
        public BarButtonItem m_GroupColumn, m_UnGroupColumn, m_ShowGroupPanel;
        public BarButtonItem m_ColumnBestFit, m_ShowFindPanel;
        public BarButtonItem m_GridSetting, m_GridSettingSave, m_GridSettingInit;
        public BarButtonItem m_ShowEditForm;
        public BarButtonItem m_ShowFilterRow;
        public BarButtonItem m_DoubleClickEdit;
        public BarButtonItem m_MultiSelectRow;
        public BarButtonItem m_MultiSelectCell;
        public BarButtonItem m_MultiSelectNone;
        public BarButtonItem m_EnterMoveRightColumn;
        public BarButtonItem m_EnterMoveDownColumn;
        public BarButtonItem m_ColumnCopy, m_ColumnCut, m_DataPaste;
        public BarButtonItem m_SelectAllCheck, m_SelectNoneCheck;
        public BarButtonItem m_ExcelSave;
        public BarSubItem m_Split;
        public BarSubItem m_MultiSelect;
        public BarSubItem m_EnterMove;
        public BarButtonItem m_FooterSum;
        public BarButtonItem m_FooterMax;
        public BarButtonItem m_FooterMin;
        public BarButtonItem m_FooterAvg;
        public BarButtonItem m_FooterCount;
        public BarButtonItem m_FooterNone;

        /// <summary>
        /// The view that opened the menu, captured in BeforePopup. It is not cleared when the menu
        /// closes. Every item handler casts it and returns early unless it is a GridView.
        /// </summary>
        private object m_PopupObject;

        /// <summary>
        /// Component container that owns the BarManager and the PopupMenu, so they share its
        /// lifetime.
        /// </summary>
        private System.ComponentModel.Container m_Container;

        /// <summary>
        /// Sets only the default size and name. Everything else is built by hand in the constructor
        /// after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // CommonForm
            // 
            ClientSize = new System.Drawing.Size(284, 261);
            Name = "CommonForm";
            ResumeLayout(false);
        }

        /// <summary>
        /// Backing fields for H1GridMenuEnabled and H1LocaleEnabled. They start false and are
        /// switched on in the constructor.
        /// </summary>
        private bool m_GridMenuEnabled = false;
        private bool m_LocaleEnabled = false;

        /// <summary>
        /// Builds everything in a fixed order: editors, container and bar manager, items, menu,
        /// then the click handlers. The handlers close over the item fields, so those fields must
        /// already hold their objects when the lambdas run.
        /// </summary>
        public CommonForm()
        {
            // Runs first so the form's size and name exist before anything else is attached. The
            // two flags are set afterwards to true, which matches their DefaultValue attributes.
            InitializeComponent();

            m_GridMenuEnabled = true;
            m_LocaleEnabled = true;

            // The repository and its items are created before they are configured and then added
            // to m_Repository at the end of this block.
            m_Repository = new PersistentRepository();
            m_Repository_N0 = new RepositoryItemTextEdit();
            m_Repository_N1 = new RepositoryItemTextEdit();
            m_Repository_N2 = new RepositoryItemTextEdit();
            m_Repository_N3 = new RepositoryItemTextEdit();
            m_Repository_N4 = new RepositoryItemTextEdit();
            m_Repository_DT = new RepositoryItemDateEdit();
            m_Repository_CheckYN = new RepositoryItemCheckEdit();

            // 
            // m_Repository_N0
            // 
            m_Repository_N0.Appearance.Options.UseTextOptions = true;
            // UseTextOptions must be true, or the HAlignment setting is ignored. The same pairing
            // repeats for the focused appearance, so numbers stay right-aligned while being typed.
            m_Repository_N0.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N0.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_N0.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // Numeric mask type with the "n0" pattern: whole numbers with group separators. Typing
            // a decimal point has no effect under this pattern.
            m_Repository_N0.Mask.EditMask = "n0";
            m_Repository_N0.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_Repository_N0.Name = "m_Repository_N0";
            // 
            // m_Repository_N1
            // 
            m_Repository_N1.Appearance.Options.UseTextOptions = true;
            m_Repository_N1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N1.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_N1.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N1.Mask.EditMask = "n1";
            m_Repository_N1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_Repository_N1.Name = "m_Repository_N1";
            // 
            // m_Repository_N2
            // 
            m_Repository_N2.Appearance.Options.UseTextOptions = true;
            m_Repository_N2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N2.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_N2.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N2.Mask.EditMask = "n2";
            m_Repository_N2.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_Repository_N2.Name = "m_Repository_N2";
            // 
            // m_Repository_N3
            // 
            m_Repository_N3.Appearance.Options.UseTextOptions = true;
            m_Repository_N3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N3.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_N3.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N3.Mask.EditMask = "n3";
            m_Repository_N3.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_Repository_N3.Name = "m_Repository_N3";
            // 
            // m_Repository_N4
            // 
            m_Repository_N4.Appearance.Options.UseTextOptions = true;
            m_Repository_N4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N4.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_N4.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            m_Repository_N4.Mask.EditMask = "n4";
            m_Repository_N4.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_Repository_N4.Name = "m_Repository_N4";
            //
            // m_Repository_DT
            //
            m_Repository_DT.AllowMouseWheel = false;
            // With AllowNullInput set to False, the user cannot clear the date to null from this
            // editor.
            m_Repository_DT.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            m_Repository_DT.AppearanceDropDown.Options.UseTextOptions = true;
            m_Repository_DT.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            m_Repository_DT.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_DT.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // The DateTimeAdvancingCaret mask moves the caret to the next date part once the
            // current one is complete. The "d" pattern gives the culture's short date.
            m_Repository_DT.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            m_Repository_DT.Mask.EditMask = "d";
            m_Repository_DT.Name = "m_Repository_DT";
            // 
            // m_Repository_CheckYN
            // 
            m_Repository_CheckYN.Appearance.Options.UseTextOptions = true;
            m_Repository_CheckYN.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            m_Repository_CheckYN.AppearanceFocused.Options.UseTextOptions = true;
            m_Repository_CheckYN.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // DisplayValue sets the text shown for each state, and ValueChecked/ValueUnchecked set
            // what is written to the data source. Both are the strings "Y" and "N", so the bound
            // column is expected to hold strings.
            m_Repository_CheckYN.DisplayValueChecked = "Y";
            m_Repository_CheckYN.DisplayValueUnchecked = "N";
            m_Repository_CheckYN.Name = "m_Repository_CheckYN";
            // Null or unmatched values show as unchecked instead of the grayed indeterminate
            // state.
            m_Repository_CheckYN.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            m_Repository_CheckYN.ValueChecked = "Y";
            m_Repository_CheckYN.ValueUnchecked = "N";

            // Registers each editor with the repository so that grids using m_Repository can
            // reference them.
            m_Repository.Items.Add(m_Repository_N0);
            m_Repository.Items.Add(m_Repository_N1);
            m_Repository.Items.Add(m_Repository_N2);
            m_Repository.Items.Add(m_Repository_N3);
            m_Repository.Items.Add(m_Repository_N4);
            m_Repository.Items.Add(m_Repository_DT);
            m_Repository.Items.Add(m_Repository_CheckYN);

            // The container must exist before the BarManager and PopupMenu, which are created
            // inside it.
            m_Container = new System.ComponentModel.Container();
            m_BarManager = new BarManager(m_Container);
            // Attaching the manager to this form lets it process the form's bar item shortcuts and
            // popups.
            m_BarManager.Form = this;
            // Only the items are created here. Captions, tags and styles are set further down,
            // after they are registered with the manager.
            m_Prnno = new BarButtonItem();
            m_SortAsc = new BarButtonItem();
            m_SortDesc = new BarButtonItem();
            m_SelectAllCheck = new BarButtonItem();
            m_SelectNoneCheck = new BarButtonItem();
            m_ColumnCopy = new BarButtonItem();
            m_ColumnCut = new BarButtonItem();
            m_DataPaste = new BarButtonItem();
            m_SplitHorz = new BarButtonItem();
            m_SplitVert = new BarButtonItem();
            m_Split = new BarSubItem();
            m_GroupColumn = new BarButtonItem();
            m_UnGroupColumn = new BarButtonItem();
            m_ShowGroupPanel = new BarButtonItem();
            m_ShowEditForm = new BarButtonItem();
            m_ShowFilterRow = new BarButtonItem();
            m_DoubleClickEdit = new BarButtonItem();
            m_MultiSelect = new BarSubItem();
            m_MultiSelectRow = new BarButtonItem();
            m_MultiSelectCell = new BarButtonItem();
            m_MultiSelectNone = new BarButtonItem();
            m_EnterMove = new BarSubItem();
            m_EnterMoveRightColumn = new BarButtonItem();
            m_EnterMoveDownColumn = new BarButtonItem();
            m_ColumnBestFit = new BarButtonItem();
            m_ShowFindPanel = new BarButtonItem();
            m_GridSetting = new BarButtonItem();
            m_GridSettingSave = new BarButtonItem();
            m_GridSettingInit = new BarButtonItem();
            m_ExcelSave = new BarButtonItem();
            m_FooterSum = new BarButtonItem();
            m_FooterMax = new BarButtonItem();
            m_FooterMin = new BarButtonItem();
            m_FooterCount = new BarButtonItem();
            m_FooterAvg = new BarButtonItem();
            m_FooterNone = new BarButtonItem();
            // Items must belong to the manager before menu links to them are added and before the
            // popup can show them.
            m_BarManager.Items.AddRange(new BarItem[] {
            this.m_Prnno,
            this.m_SortAsc,
            this.m_SortDesc,
            this.m_SelectAllCheck,
            this.m_SelectNoneCheck,
            this.m_ColumnCopy,
            this.m_ColumnCut,
            this.m_DataPaste,
            this.m_Split,
            this.m_SplitHorz,
            this.m_SplitVert,
            this.m_GroupColumn,
            this.m_UnGroupColumn,
            this.m_ShowGroupPanel,
            this.m_ShowEditForm,
            this.m_ShowFilterRow,
            this.m_DoubleClickEdit,
            this.m_MultiSelect,
            this.m_MultiSelectRow,
            this.m_MultiSelectCell,
            this.m_MultiSelectNone,
            this.m_EnterMove,
            this.m_EnterMoveRightColumn,
            this.m_EnterMoveDownColumn,
            this.m_ColumnBestFit,
            this.m_ShowFindPanel,
            this.m_GridSetting,
            this.m_GridSettingSave,
            this.m_GridSettingInit,
            this.m_FooterSum,
            this.m_FooterMax,
            this.m_FooterMin,
            this.m_FooterCount,
            this.m_FooterAvg,
            this.m_FooterNone,
            this.m_ExcelSave});

            // 
            // m_Prnno
            // 
            m_Prnno.Caption = "행번호 보기";
            // Check style lets Down represent the current row-number state. The click handler
            // reads Down to decide whether the number column is shown or hidden.
            m_Prnno.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            // Tag keeps a key string in the same style as the keys passed to LangClass.GetString
            // when the popup relabels the group panel and find panel items.
            m_Prnno.Tag = "COMMON_BAR_ITEM_SHOW_PRNNO";
            m_Prnno.Id = 31;
            m_Prnno.Name = "m_Prnno";

            // 
            // m_SortAsc
            // 
            m_SortAsc.Caption = "오름차순 정렬";
            m_SortAsc.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_SortAsc.Tag = "COMMON_BAR_ITEM_SORT_ASC";
            m_SortAsc.Id = 0;
            m_SortAsc.Name = "m_SortAsc";

            // 
            // m_SortDesc
            // 
            m_SortDesc.Caption = "내림차순 정렬";
            m_SortDesc.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_SortDesc.Tag = "COMMON_BAR_ITEM_SORT_DESC";
            m_SortDesc.Id = 1;
            m_SortDesc.Name = "m_SortDesc";

            // 
            // m_SelectAllCheck (현재 셀 열, 모두 Y로!!)
            // 
            m_SelectAllCheck.Caption = "모두 선택";
            m_SelectAllCheck.Tag = "SELECT_ALL";
            m_SelectAllCheck.Id = 28;
            m_SelectAllCheck.Name = "m_SelectAllCheck";
            //
            // m_SelectNoneCheck (현재 셀 열, 모두 N로!!)
            // 
            m_SelectNoneCheck.Caption = "모두 선택 해제";
            m_SelectNoneCheck.Tag = "SELECT_NONE";
            m_SelectNoneCheck.Id = 29;
            m_SelectNoneCheck.Name = "m_SelectNoneCheck";

            // 
            // m_ColumnCopy
            // 
            m_ColumnCopy.Caption = "복사";
            m_ColumnCopy.Tag = "COPY";
            m_ColumnCopy.Id = 28;
            m_ColumnCopy.Name = "m_ColumnCopy";
            // 
            // m_ColumnCut
            // 
            m_ColumnCut.Caption = "잘라내기";
            m_ColumnCut.Tag = "CUT";
            m_ColumnCut.Id = 29;
            m_ColumnCut.Name = "m_ColumnCut";
            // 
            // m_DataPaste
            // 
            m_DataPaste.Caption = "붙여넣기";
            m_DataPaste.Tag = "PASTE";
            m_DataPaste.Id = 30;
            m_DataPaste.Name = "m_DataPaste";
            // 
            // m_SplitHorz
            // 
            m_SplitHorz.Caption = "가로";
            m_SplitHorz.Tag = "HORIZONTAL";
            m_SplitHorz.Id = 3;
            m_SplitHorz.Name = "m_SplitHorz";
            // 
            // m_SplitVert
            // 
            m_SplitVert.Caption = "세로";
            m_SplitVert.Tag = "VERTICAL";
            m_SplitVert.Id = 4;
            m_SplitVert.Name = "m_SplitVert";
            // 
            // m_Split
            // 
            m_Split.Caption = "화면분리";
            // Submenu that holds the horizontal and vertical split commands. The popup hides it
            // when the grid is not inside a split container or the split view is already shown.
            m_Split.Tag = "COMMON_BAR_ITEM_SPLIT";
            m_Split.Id = 2;
            m_Split.ItemLinks.Add(m_SplitHorz);
            m_Split.ItemLinks.Add(m_SplitVert);
            m_Split.Name = "m_Split";
            // 
            // m_GroupColumn
            // 
            m_GroupColumn.Caption = "그룹";
            m_GroupColumn.Tag = "GROUP";
            m_GroupColumn.Id = 5;
            m_GroupColumn.Name = "m_GroupColumn";
            // 
            // m_UnGroupColumn
            // 
            m_UnGroupColumn.Caption = "그룹해제";
            m_UnGroupColumn.Tag = "UNGROUP";
            m_UnGroupColumn.Id = 6;
            m_UnGroupColumn.Name = "m_UnGroupColumn";
            // 
            // m_ShowGroupPanel
            // 
            m_ShowGroupPanel.Caption = "그룹창 보이기";
            m_ShowGroupPanel.Tag = "COMMON_BAR_ITEM_GROUP_PANEL";
            m_ShowGroupPanel.Id = 7;
            m_ShowGroupPanel.Name = "m_ShowGroupPanel";
            // 
            // m_ShowEditForm
            // 
            m_ShowEditForm.Caption = "편집용 폼 보이기";
            m_ShowEditForm.Tag = "COMMON_BAR_ITEM_SHOW_EDIT_FORM";
            m_ShowEditForm.Id = 18;
            m_ShowEditForm.Name = "m_ShowEditForm";
            // 
            // m_ShowFilterRow
            // 
            m_ShowFilterRow.Caption = "필터 행 보이기";
            m_ShowFilterRow.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_ShowFilterRow.Tag = "COMMON_BAR_ITEM_SHOW_FILTER_ROW";
            m_ShowFilterRow.Id = 19;
            m_ShowFilterRow.Name = "m_ShowFilterRow";
            // 
            // m_DoubleClickEdit
            // 
            m_DoubleClickEdit.Caption = "더블클릭으로 셀 편집";
            m_DoubleClickEdit.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_DoubleClickEdit.Tag = "COMMON_BAR_ITEM_DOUBLE_CLICK_EDIT";
            m_DoubleClickEdit.Id = 20;
            m_DoubleClickEdit.Name = "m_DoubleClickEdit";
            // 
            // m_MultiSelect
            // 
            m_MultiSelect.Caption = "다중선택모드";
            // Submenu for the three selection modes. Exactly one of its children is shown pressed,
            // computed from the view's MultiSelect and MultiSelectMode each time the popup opens.
            m_MultiSelect.Tag = "COMMON_BAR_ITEM_MULTI_SELECT";
            m_MultiSelect.Id = 21;
            m_MultiSelect.ItemLinks.Add(m_MultiSelectRow);
            m_MultiSelect.ItemLinks.Add(m_MultiSelectCell);
            m_MultiSelect.ItemLinks.Add(m_MultiSelectNone);
            m_MultiSelect.Name = "m_MultiSelect";
            // 
            // m_MultiSelectRow
            // 
            m_MultiSelectRow.Caption = "행";
            m_MultiSelectRow.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_MultiSelectRow.Tag = "COMMON_BAR_ITEM_MULTI_SELECT_ROW";
            m_MultiSelectRow.Id = 22;
            m_MultiSelectRow.Name = "m_MultiSelectRow";
            // 
            // m_MultiSelectCell
            // 
            m_MultiSelectCell.Caption = "셀";
            m_MultiSelectCell.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_MultiSelectCell.Tag = "COMMON_BAR_ITEM_MULTI_SELECT_CELL";
            m_MultiSelectCell.Id = 23;
            m_MultiSelectCell.Name = "m_MultiSelectCell";
            // 
            // m_MultiSelectNone
            // 
            m_MultiSelectNone.Caption = "없음";
            m_MultiSelectNone.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_MultiSelectNone.Tag = "NONE";
            m_MultiSelectNone.Id = 24;
            m_MultiSelectNone.Name = "m_MultiSelectNone";
            // 
            // m_EnterMove
            // 
            m_EnterMove.Caption = "엔터키 이동";
            // Submenu for the two Enter-key behaviours. Their Down states are opposites, both
            // derived from EnterMoveNextColumn.
            m_EnterMove.Tag = "COMMON_BAR_ITEM_ENTER_MOVE";
            m_EnterMove.Id = 25;
            m_EnterMove.ItemLinks.Add(m_EnterMoveRightColumn);
            m_EnterMove.ItemLinks.Add(m_EnterMoveDownColumn);
            m_EnterMove.Name = "m_EnterMove";
            // 
            // m_EnterMoveRightColumn
            // 
            m_EnterMoveRightColumn.Caption = "엔터를 누르면 오른쪽셀로 이동";
            m_EnterMoveRightColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_EnterMoveRightColumn.Tag = "COMMON_BAR_ITEM_ENTER_MOVE_RIGHT_COLUMN";
            m_EnterMoveRightColumn.Id = 26;
            m_EnterMoveRightColumn.Name = "m_EnterMoveRightColumn";
            // 
            // m_EnterMoveDownColumn
            // 
            m_EnterMoveDownColumn.Caption = "엔터를 누르면 아래셀로 이동";
            m_EnterMoveDownColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_EnterMoveDownColumn.Tag = "COMMON_BAR_ITEM_ENTER_MOVE_DOWN_COLUMN";
            m_EnterMoveDownColumn.Id = 27;
            m_EnterMoveDownColumn.Name = "m_EnterMoveDownColumn";
            // 
            // m_ColumnBestFit
            // 
            m_ColumnBestFit.Caption = "셀 너비 자동맞춤";
            m_ColumnBestFit.Tag = "COMMON_BAR_ITEM_BEST_FIT";
            m_ColumnBestFit.Id = 8;
            m_ColumnBestFit.Name = "m_ColumnBestFit";
            // 
            // m_ShowFindPanel
            // 
            m_ShowFindPanel.Caption = "검색창 보이기";
            m_ShowFindPanel.Tag = "COMMON_BAR_ITEM_FIND_PANEL";
            m_ShowFindPanel.Id = 9;
            m_ShowFindPanel.Name = "m_ShowFindPanel";
            // 
            // m_GridSetting
            // 
            m_GridSetting.Caption = "그리드 항목 설정";
            m_GridSetting.Tag = "COMMON_BAR_ITEM_GRID_SETTING";
            m_GridSetting.Id = 16;
            m_GridSetting.Name = "m_GridSetting";
            // 
            // m_GridSettingSave
            // 
            m_GridSettingSave.Caption = "그리드 설정 저장";
            m_GridSettingSave.Tag = "COMMON_BAR_ITEM_GRID_SETTING_SAVE";
            m_GridSettingSave.Id = 17;
            m_GridSettingSave.Name = "m_GridSettingSave";
            // 
            // m_GridSettingInit
            // 
            m_GridSettingInit.Caption = "그리드 항목 초기화";
            m_GridSettingInit.Tag = "COMMON_BAR_ITEM_GRID_SETTING_INIT";
            m_GridSettingInit.Id = 18;
            m_GridSettingInit.Name = "m_GridSettingInit";
            // 
            // m_ExcelSave
            // 
            m_ExcelSave.Caption = "엑셀 저장";
            m_ExcelSave.Tag = "COMMON_BAR_ITEM_EXCEL_SAVE";
            m_ExcelSave.Id = 32;
            m_ExcelSave.Name = "m_ExcelSave";

            // The popup is created in the same container and bound to the same manager, so it can
            // show the items registered above.
            m_GridPopupMenu = new PopupMenu(m_Container);
            m_GridPopupMenu.Manager = this.m_BarManager;
            m_GridPopupMenu.Name = "m_GridPopupMenu";
            // 
            // m_GridPopupMenu
            // 
            m_GridPopupMenu.ItemLinks.Add(m_Prnno);
            // The second argument true begins a new link group, which draws a separator before
            // this item. The same applies to every link added with true below.
            m_GridPopupMenu.ItemLinks.Add(m_SortAsc, true);
            m_GridPopupMenu.ItemLinks.Add(m_SortDesc);
            m_GridPopupMenu.ItemLinks.Add(m_SelectAllCheck, true);
            m_GridPopupMenu.ItemLinks.Add(m_SelectNoneCheck);
            m_GridPopupMenu.ItemLinks.Add(m_ColumnCopy, true);
            m_GridPopupMenu.ItemLinks.Add(m_ColumnCut);
            m_GridPopupMenu.ItemLinks.Add(m_DataPaste);
            m_GridPopupMenu.ItemLinks.Add(m_Split, true);
            m_GridPopupMenu.ItemLinks.Add(m_GroupColumn, true);
            m_GridPopupMenu.ItemLinks.Add(m_UnGroupColumn);
            m_GridPopupMenu.ItemLinks.Add(m_ShowGroupPanel);
            m_GridPopupMenu.ItemLinks.Add(m_ShowEditForm);
            m_GridPopupMenu.ItemLinks.Add(m_ColumnBestFit, true);
            m_GridPopupMenu.ItemLinks.Add(m_ShowFindPanel);
            m_GridPopupMenu.ItemLinks.Add(m_ShowFilterRow);
            m_GridPopupMenu.ItemLinks.Add(m_DoubleClickEdit);
            m_GridPopupMenu.ItemLinks.Add(m_MultiSelect);
            m_GridPopupMenu.ItemLinks.Add(m_EnterMove);
            m_GridPopupMenu.ItemLinks.Add(m_GridSetting, true);
            m_GridPopupMenu.ItemLinks.Add(m_GridSettingSave);
            m_GridPopupMenu.ItemLinks.Add(m_GridSettingInit);
            // Footer summary items share this menu with the header items. PopupMenuShowing makes
            // only the footer group visible for footer clicks and hides it for header clicks.
            m_GridPopupMenu.ItemLinks.Add(m_FooterSum);
            m_GridPopupMenu.ItemLinks.Add(m_FooterMax);
            m_GridPopupMenu.ItemLinks.Add(m_FooterMin);
            m_GridPopupMenu.ItemLinks.Add(m_FooterCount);
            m_GridPopupMenu.ItemLinks.Add(m_FooterAvg);
            m_GridPopupMenu.ItemLinks.Add(m_FooterNone, true);
            m_GridPopupMenu.ItemLinks.Add(m_ExcelSave, true);

            // 
            // m_FooterSum
            // 
            m_FooterSum.Caption = "합계";
            // Each footer type item is check-style. Its Down is set from the clicked column's
            // SummaryType when the popup opens on a footer cell.
            m_FooterSum.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_FooterSum.Tag = "SUM";
            m_FooterSum.Id = 10;
            m_FooterSum.Name = "m_FooterSum";
            // 
            // m_FooterMax
            // 
            m_FooterMax.Caption = "최대";
            m_FooterMax.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_FooterMax.Tag = "MAX";
            m_FooterMax.Id = 11;
            m_FooterMax.Name = "m_FooterMax";
            // 
            // m_FooterMin
            // 
            m_FooterMin.Caption = "최소";
            m_FooterMin.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_FooterMin.Tag = "MIN";
            m_FooterMin.Id = 12;
            m_FooterMin.Name = "m_FooterMin";
            // 
            // m_FooterCount
            // 
            m_FooterCount.Caption = "갯수";
            m_FooterCount.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_FooterCount.Tag = "COUNT";
            m_FooterCount.Id = 13;
            m_FooterCount.Name = "m_FooterCount";
            // 
            // m_FooterAvg
            // 
            m_FooterAvg.Caption = "평균";
            m_FooterAvg.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            m_FooterAvg.Tag = "AVERAGE";
            m_FooterAvg.Id = 14;
            m_FooterAvg.Name = "m_FooterAvg";
            // 
            // m_FooterNone
            // 
            m_FooterNone.Caption = "없음";
            // This item is not check-style. Its handler instead clears Down on the five summary
            // type items.
            m_FooterNone.Tag = "COMMON_BAR_ITEM_FOOTER_NONE";
            m_FooterNone.Id = 15;
            m_FooterNone.Name = "m_FooterNone";

            // Activator is the view assigned just before ShowPopup in PopupMenuShowing. Copying it
            // here gives all click handlers the view that was right-clicked.
            m_GridPopupMenu.BeforePopup += delegate (object sender, System.ComponentModel.CancelEventArgs e) {
                m_PopupObject = m_GridPopupMenu.Activator;
            };
            // Shows or hides a fixed 40-pixel "NO" column bound to field H1_SEQ. The data table
            // and the grid column are created on first use and reused afterwards.
            m_Prnno.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                // BandedGridView derives from GridView, so it must be tested first. Otherwise
                // banded views would fall into the plain branch and get a column without a band.
                if (m_PopupObject is BandedGridView)
                {
                    BandedGridView view = (BandedGridView)m_PopupObject;
                    GridControl grid = view.GridControl;
                    // Without a grid or a data source, no table exists to receive the H1_SEQ
                    // field, so nothing is created.
                    if (grid == null || grid.DataSource == null) return;
                    if (grid.DataSource is System.Data.DataTable)
                    {
                        System.Data.DataTable dt = (System.Data.DataTable)grid.DataSource;
                        // Adds an int column to the underlying table only if it is missing. Its
                        // values stay null; the visible numbers come from setDisplayPrnno's
                        // CustomDrawCell handler, which draws RowHandle plus one.
                        if (dt.Columns.IndexOf("H1_SEQ") < 0) dt.Columns.Add("H1_SEQ", typeof(int));
                    }
                    else if (grid.DataSource is System.Data.DataView)
                    {
                        // For a DataView source, the column goes on the view's underlying Table,
                        // so every view of that table gains the field.
                        System.Data.DataTable dt = ((System.Data.DataView)grid.DataSource).Table;
                        if (dt.Columns.IndexOf("H1_SEQ") < 0) dt.Columns.Add("H1_SEQ", typeof(int));
                    }
                    // In a banded view, a column needs its own band to appear at the far left, so
                    // a new band is inserted at index 0 to hold it.
                    if (view.Columns["H1_SEQ"] == null)
                    {
                        GridBand bd = new GridBand();
                        view.Bands.Insert(0, bd);
                        bd.VisibleIndex = 0;
                        bd.Visible = true;
                        bd.Caption = " ";
                        bd.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bd.AppearanceHeader.Options.UseTextOptions = true;
                        bd.OptionsBand.AllowMove = false;
                        // The column is added to the band before its properties are set. It cannot
                        // be edited, sorted, filtered or resized, and its band cannot be moved.
                        BandedGridColumn bcol = new BandedGridColumn();
                        bd.Columns.Add(bcol);
                        bcol.Visible = true;
                        bcol.OptionsColumn.AllowEdit = false;
                        bcol.OptionsColumn.FixedWidth = true;
                        bcol.Width = 40;
                        bcol.FieldName = "H1_SEQ";
                        bcol.Caption = "NO";
                        bcol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bcol.AppearanceCell.Options.UseTextOptions = true;
                        bcol.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bcol.AppearanceHeader.Options.UseTextOptions = true;
                        bcol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                        bcol.OptionsFilter.AllowAutoFilter = false;
                        bcol.OptionsFilter.AllowFilter = false;
                    }
                    // Visibility is switched on the owning band rather than the column.
                    // VisibleIndex 0 keeps the number band leftmost each time it is reshown.
                    if (m_Prnno.Down)
                    {
                        view.Columns["H1_SEQ"].OwnerBand.VisibleIndex = 0;
                        view.Columns["H1_SEQ"].OwnerBand.Visible = true;
                    }
                    else view.Columns["H1_SEQ"].OwnerBand.Visible = false;
                }
                else if (m_PopupObject is GridView)
                {
                    // Plain grid view: the same table step as the banded branch, then a single
                    // column without a band.
                    GridView view = (GridView)m_PopupObject;
                    GridControl grid = view.GridControl;
                    if (grid == null || grid.DataSource == null) return;
                    if (grid.DataSource is System.Data.DataTable)
                    {
                        System.Data.DataTable dt = (System.Data.DataTable)grid.DataSource;
                        if (dt.Columns.IndexOf("H1_SEQ") < 0) dt.Columns.Add("H1_SEQ", typeof(int));
                    }
                    else if (grid.DataSource is System.Data.DataView)
                    {
                        System.Data.DataTable dt = ((System.Data.DataView)grid.DataSource).Table;
                        if (dt.Columns.IndexOf("H1_SEQ") < 0) dt.Columns.Add("H1_SEQ", typeof(int));
                    }
                    if (view.Columns["H1_SEQ"] == null)
                    {
                        // The column also blocks moving, so the number column cannot be dragged
                        // away from the left edge while shown.
                        GridColumn gcol = new GridColumn();
                        view.Columns.Add(gcol);
                        gcol.Visible = true;
                        gcol.OptionsColumn.AllowEdit = false;
                        gcol.OptionsColumn.FixedWidth = true;
                        gcol.Width = 40;
                        gcol.FieldName = "H1_SEQ";
                        gcol.Caption = "NO";
                        gcol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        gcol.AppearanceCell.Options.UseTextOptions = true;
                        gcol.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        gcol.AppearanceHeader.Options.UseTextOptions = true;
                        gcol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                        gcol.OptionsColumn.AllowMove = false;
                        gcol.OptionsFilter.AllowAutoFilter = false;
                        gcol.OptionsFilter.AllowFilter = false;
                    }
                    // Visible is set before VisibleIndex 0, so the column is back in the visible
                    // set before it is placed first.
                    if (m_Prnno.Down)
                    {
                        view.Columns["H1_SEQ"].Visible = true;
                        view.Columns["H1_SEQ"].VisibleIndex = 0;
                    }
                    else view.Columns["H1_SEQ"].Visible = false;
                }
            };
            // Toggles ascending order on the focused column. PopupMenuShowing focuses the clicked
            // header, so this is the column under the mouse. Clicking again on an already
            // ascending column removes its sort order.
            m_SortAsc.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                if (col.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                {
                    col.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                    m_SortAsc.Down = false;
                }
                else
                {
                    view.FocusedColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    m_SortAsc.Down = true;
                }
            };
            // Mirror of the ascending handler: a descending column returns to no sort, and any
            // other state becomes descending.
            m_SortDesc.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                if (col.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
                {
                    col.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                    m_SortDesc.Down = false;
                }
                else
                {
                    view.FocusedColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    m_SortDesc.Down = true;
                }
            };
            // 모두 Y로!!
            m_SelectAllCheck.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                // Requires an editable view, an editable focused column and a check editor on that
                // column. The popup only shows this item under the same conditions.
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (!(view.OptionsBehavior.Editable && col != null && col.OptionsColumn.AllowEdit)) return;
                if (!(col.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)) return;

                try
                {
                    // BeginDataUpdate suspends view refreshes while many rows change. The finally
                    // block ends the update even if a row assignment throws.
                    view.BeginDataUpdate();
                    // With fewer than two selected rows, every data row of the view is set;
                    // otherwise only the selected ones. For example, one selected row out of 50
                    // sets all 50, while three selected rows set just those three.
                    if (view.SelectedRowsCount < 2)
                    {
                        for (int ii = 0; ii < view.DataRowCount; ii++)
                        {
                            // Handles 0 to DataRowCount-1 follow the view's current sort and
                            // filter, so rows hidden by a filter are left as they are. Int columns
                            // receive 1, and anything else receives the string "Y".
                            if (view.GetDataRow(ii).Table.Columns[col.FieldName].DataType == typeof(int))
                                view.GetDataRow(ii)[col.FieldName] = 1;
                            else
                                view.GetDataRow(ii)[col.FieldName] = "Y";
                        }
                    }
                    else
                    {
                        // GetSelectedRows returns row handles, and GetDataRow maps each handle
                        // back to its DataRow.
                        int[] selecteds = view.GetSelectedRows();
                        for (int ii = 0; ii < selecteds.Length; ii++)
                        {
                            if (view.GetDataRow(selecteds[ii]).Table.Columns[col.FieldName].DataType == typeof(int))
                                view.GetDataRow(selecteds[ii])[col.FieldName] = 1;
                            else
                                view.GetDataRow(selecteds[ii])[col.FieldName] = "Y";
                        }
                    }
                }
                finally
                {
                    view.EndDataUpdate();
                }
            };
            // Same selection rules and guards as the select-all handler. It writes 0 to int
            // columns and "N" to other columns.
            m_SelectNoneCheck.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (!(view.OptionsBehavior.Editable && col != null && col.OptionsColumn.AllowEdit)) return;
                if (!(col.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)) return;

                try
                {
                    view.BeginDataUpdate();
                    if (view.SelectedRowsCount < 2)
                    {
                        for (int ii = 0; ii < view.DataRowCount; ii++)
                        {
                            if (view.GetDataRow(ii).Table.Columns[col.FieldName].DataType == typeof(int))
                                view.GetDataRow(ii)[col.FieldName] = 0;
                            else
                                view.GetDataRow(ii)[col.FieldName] = "N";
                        }
                    }
                    else
                    {
                        int[] selecteds = view.GetSelectedRows();
                        for (int ii = 0; ii < selecteds.Length; ii++)
                        {
                            if (view.GetDataRow(selecteds[ii]).Table.Columns[col.FieldName].DataType == typeof(int))
                                view.GetDataRow(selecteds[ii])[col.FieldName] = 0;
                            else
                                view.GetDataRow(selecteds[ii])[col.FieldName] = "N";
                        }
                    }
                }
                finally
                {
                    view.EndDataUpdate();
                }
            };
            // Copies the raw field value of the focused cell, converted by UtilClass.toStr, not
            // the grid's formatted display text. If UtilClass.isNull reports the text as empty,
            // the clipboard is left unchanged.
            m_ColumnCopy.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                DataRow dr = view.GetFocusedDataRow();
                if (col == null || dr == null) return;
                string focusedtext = UtilClass.toStr(dr[col.FieldName], "");
                if (UtilClass.isNull(focusedtext)) return;
                System.Windows.Forms.Clipboard.SetText(focusedtext);
            };
            // Cut needs an editable view and column. The value is copied only when non-empty, but
            // the field is set to DBNull in both cases.
            m_ColumnCut.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                DataRow dr = view.GetFocusedDataRow();
                if (!(view.OptionsBehavior.Editable && col != null) || dr == null || !col.OptionsColumn.AllowEdit) return;
                string focusedtext = UtilClass.toStr(dr[col.FieldName], "");
                if (!UtilClass.isNull(focusedtext)) System.Windows.Forms.Clipboard.SetText(focusedtext);
                dr[col.FieldName] = DBNull.Value;
            };
            // Writes the same clipboard text into the focused cell, or into every editable cell
            // that GetSelectedCells reports. The DataRow converts the string to the column type
            // when the value is assigned.
            m_DataPaste.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                if (!view.OptionsBehavior.Editable) return;
                string clipboardtext = System.Windows.Forms.Clipboard.GetText();
                if (UtilClass.isNull(clipboardtext)) return;
                GridCell[] cells = view.GetSelectedCells();
                // With no cell selection, the paste falls back to the focused cell of the focused
                // row.
                if (cells == null || cells.Length < 1)
                {
                    GridColumn col = view.FocusedColumn;
                    if (col == null) return;
                    DataRow dr = view.GetFocusedDataRow();
                    if (dr == null) return;
                    // A conversion failure, such as text in an int column, is shown as a message
                    // and the cell keeps its old value.
                    try { dr[col.FieldName] = clipboardtext; }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }
                }
                else
                {
                    for (int jj = 0; jj < cells.Length; jj++)
                    {
                        // Selected cells in columns that disallow editing are skipped silently.
                        if (cells[jj].Column.OptionsColumn.AllowEdit)
                        {
                            DataRow dr = view.GetDataRow(cells[jj].RowHandle);
                            // The first failing cell shows its message and stops the loop. Cells
                            // pasted before it keep the new value.
                            try { if (dr != null) dr[cells[jj].Column.FieldName] = clipboardtext; }
                            catch (Exception ex) { MessageBox.Show(ex.Message); return; }
                        }
                    }
                }
            };
            // Acts only when the grid sits in a SplitGroupPanel whose parent is a
            // GridSplitContainer. It sets a horizontal layout and then opens the second view.
            m_SplitHorz.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridControl grd = ((GridView)m_PopupObject).GridControl;
                if (!(grd.Parent is DevExpress.XtraEditors.SplitGroupPanel)) return;
                GridSplitContainer con = grd.Parent.Parent as GridSplitContainer;
                con.Horizontal = true;
                con.ShowSplitView();
            };
            // Same as the horizontal split, with Horizontal set to false.
            m_SplitVert.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridControl grd = ((GridView)m_PopupObject).GridControl;
                if (!(grd.Parent is DevExpress.XtraEditors.SplitGroupPanel)) return;
                GridSplitContainer con = grd.Parent.Parent as GridSplitContainer;
                con.Horizontal = false;
                con.ShowSplitView();
            };
            // Toggles grouping by the focused column. Newly grouped rows are expanded so the data
            // stays visible.
            m_GroupColumn.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                if (view.GroupedColumns.IndexOf(col) < 0)
                {
                    col.Group();
                    view.ExpandAllGroups();
                }
                else col.UnGroup();
            };
            // Removes grouping from the last grouped column back to the first until none remain.
            // The loop reads Count each pass because every UnGroup shrinks the list.
            m_UnGroupColumn.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                while (view.GroupedColumns.Count > 0) view.GroupedColumns[view.GroupedColumns.Count - 1].UnGroup();
            };
            // Flips the group panel. The popup caption is chosen from the current state in locale
            // mode.
            m_ShowGroupPanel.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsView.ShowGroupPanel = !view.OptionsView.ShowGroupPanel;
            };
            // EditingMode is switched only while ShowEditForm runs, then restored to Default.
            // In-place editing stays the normal mode, and only this command opens the form.
            m_ShowEditForm.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsBehavior.EditingMode = GridEditingMode.EditFormInplaceHideCurrentRow;
                view.ShowEditForm();
                view.OptionsBehavior.EditingMode = GridEditingMode.Default;
            };
            // Flips the auto filter row. The popup reflects the state through
            // m_ShowFilterRow.Down.
            m_ShowFilterRow.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsView.ShowAutoFilterRow = !view.OptionsView.ShowAutoFilterRow;
            };
            // If the mode is not Click, it becomes Click. If it is Click, the inner assignment and
            // the outer one both set Default. The result toggles between Click and Default.
            m_DoubleClickEdit.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click != view.OptionsBehavior.EditorShowMode ? DevExpress.Utils.EditorShowMode.Click : (view.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Default);
            };
            // Enables multi-select in row mode and keeps the focused cell highlight. Clicking Cell
            // instead switches the mode to CellSelect.
            m_MultiSelectRow.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsSelection.MultiSelect = true;
                view.OptionsSelection.EnableAppearanceFocusedCell = true;
                view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            };
            m_MultiSelectCell.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsSelection.MultiSelect = true;
                view.OptionsSelection.EnableAppearanceFocusedCell = true;
                view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            };
            // Turns multi-select off and leaves MultiSelectMode unchanged, so choosing Row or Cell
            // later restores that mode.
            m_MultiSelectNone.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsSelection.MultiSelect = false;
            };
            // Enter moves to the next column. The Tag is cleared so viewKeyPress no longer moves
            // down a row.
            m_EnterMoveRightColumn.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsNavigation.EnterMoveNextColumn = true;
                view.Tag = "";
            };
            // Enter stops moving across columns. The Tag "DOWN" makes viewKeyPress advance the
            // focused row by one instead.
            m_EnterMoveDownColumn.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsNavigation.EnterMoveNextColumn = false;
                view.Tag = "DOWN";
            };
            // BestFitColumns needs column resizing allowed, so resizing is switched on only for
            // the call and the original false is restored afterwards.
            m_ColumnBestFit.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                if (!view.OptionsCustomization.AllowColumnResizing)
                {
                    view.OptionsCustomization.AllowColumnResizing = true;
                    view.BestFitColumns();
                    view.OptionsCustomization.AllowColumnResizing = false;
                }
                else view.BestFitColumns();
            };
            // Flips whether the find panel stays visible. The popup caption follows this state
            // when locale mode is on.
            m_ShowFindPanel.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.OptionsFind.AlwaysVisible = !view.OptionsFind.AlwaysVisible;
            };
            // Opens the column customization form, sets its height to 450 and centres it. The
            // offset is from ConstClass._MAIN's position using this form's size.
            m_GridSetting.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                view.ShowCustomization();
                view.CustomizationForm.Height = 450;
                view.CustomizationForm.Left = ConstClass._MAIN.Left + (this.Width - view.CustomizationForm.Width) / 2;
                view.CustomizationForm.Top = ConstClass._MAIN.Top + (this.Height - view.CustomizationForm.Height) / 2;
            };
            // Serializes the full layout of the view into a memory stream. The bytes are read back
            // from position 0 and decoded as UTF-8. The text goes to ConstClass._MAIN.saveLayout,
            // keyed by this form's namespace, the form Name and the view Name.
            m_GridSettingSave.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                string name_space = GetType().Namespace;
                string name = this.Name;
                GridView view = m_PopupObject as GridView;
                System.IO.MemoryStream layoutStream = new System.IO.MemoryStream();
                view.SaveLayoutToStream(layoutStream, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                // SaveLayoutToStream leaves the position at the end, so the stream is rewound
                // before the bytes are read.
                layoutStream.Seek(0, System.IO.SeekOrigin.Begin);
                byte[] bytes = new byte[layoutStream.Length];
                layoutStream.Read(bytes, 0, bytes.Length);
                string layout = Encoding.UTF8.GetString(bytes);
                ConstClass._MAIN.saveLayout(name_space, name, view.Name, layout);
            };
            // Asks for confirmation, then passes the same namespace, form and view keys to
            // ConstClass._MAIN.initLayout. In locale mode the prompt and title come from
            // LangClass; otherwise the built-in Korean text is used.
            m_GridSettingInit.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                if (MessageBox.Show(ConstClass._LOCALE_MODE ? LangClass.GetString("COMMON", "COMMON", "Q_INITIAL_DEPLOY", "") : "최초 배포된 형태로 초기화 하시겠습니까?",
                    ConstClass._LOCALE_MODE ? LangClass.GetString("COMMON", "COMMON", "INITIALIZATION", "") : "초기화",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string name_space = GetType().Namespace;
                    string name = this.Name;
                    GridView view = m_PopupObject as GridView;
                    ConstClass._MAIN.initLayout(name_space, name, view.Name);
                }
            };
            // Sets a Sum footer on the focused column. PopupMenuShowing focused that column for
            // footer clicks. The column's own display format string is reused so the total formats
            // like the cells.
            m_FooterSum.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                col.SummaryItem.FieldName = col.FieldName;
                col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                col.SummaryItem.DisplayFormat = col.DisplayFormat.FormatString;
                m_FooterSum.Down = true;
            };
            // Same pattern as the Sum item, with Max as the summary type.
            m_FooterMax.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                col.SummaryItem.FieldName = col.FieldName;
                col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Max;
                col.SummaryItem.DisplayFormat = col.DisplayFormat.FormatString;
                m_FooterMax.Down = true;
            };
            // Same pattern as the Sum item, with Min as the summary type.
            m_FooterMin.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                col.SummaryItem.FieldName = col.FieldName;
                col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Min;
                col.SummaryItem.DisplayFormat = col.DisplayFormat.FormatString;
                m_FooterMin.Down = true;
            };
            // Same pattern as the Sum item, with Count as the summary type. Count still reuses the
            // column's display format string.
            m_FooterCount.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                col.SummaryItem.FieldName = col.FieldName;
                col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
                col.SummaryItem.DisplayFormat = col.DisplayFormat.FormatString;
                m_FooterCount.Down = true;
            };
            // Same pattern as the Sum item, with Average as the summary type.
            m_FooterAvg.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col == null) return;
                col.SummaryItem.FieldName = col.FieldName;
                col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Average;
                col.SummaryItem.DisplayFormat = col.DisplayFormat.FormatString;
                m_FooterAvg.Down = true;
            };
            // Clears the summary type and format of the focused column. The final line leaves all
            // five summary type items unpressed, whatever the column state.
            m_FooterNone.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                GridView view = (GridView)m_PopupObject;
                GridColumn col = view.FocusedColumn;
                if (col != null)
                {
                    col.SummaryItem.FieldName = col.FieldName;
                    col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.None;
                    col.SummaryItem.DisplayFormat = "";
                    m_FooterSum.Down = true;
                }
                m_FooterSum.Down = m_FooterMax.Down = m_FooterMin.Down = m_FooterCount.Down = m_FooterAvg.Down = false;
            };
            // Exports the whole GridControl that owns the clicked view through ExportExcelGrid,
            // with bShow left at its default of true.
            m_ExcelSave.ItemClick += delegate (object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                if (!(m_PopupObject is GridView)) return;
                ExportExcelGrid(((GridView)m_PopupObject).GridControl);
            };
        }
        /// <summary>
        /// Entry point derived forms call to hook up their grids. Each top-level control is
        /// searched recursively for GridControls.
        /// </summary>
        public void GridControlInitial(string menu_file, string menu_class)
        {
            for (int ii = 0; ii < this.Controls.Count; ii++)
                GridControlSetupDetail(menu_file, menu_class, this.Controls[ii]);
        }
        /// <summary>
        /// Searches depth first. A GridControl is configured and its children are not searched
        /// further. Any other control is searched through its Controls.
        /// </summary>
        private void GridControlSetupDetail(string menu_file, string menu_class, Control control)
        {
            if (control is GridControl)
            {
                GridControl grid = (GridControl)control;

                // Pointing MenuManager at this form's BarManager is done only when the H1 grid
                // menu is enabled.
                if (H1GridMenuEnabled) grid.MenuManager = this.m_BarManager;

                // Every GridView in grid.Views gets the same hooks. Other view types in the
                // collection are skipped.
                for (int jj = 0; jj < grid.Views.Count; jj++)
                {
                    if (grid.Views[jj] is GridView)
                    {
                        GridView view = (GridView)grid.Views[jj];
                        // Each wheel event moves the top visible row by one: up for a positive
                        // Delta, down otherwise.
                        view.MouseWheel += delegate (object sender, MouseEventArgs e) {
                            if (e.Delta > 0) view.TopRowIndex--; else view.TopRowIndex++;
                        };
                        // In-place editors are reused between cells, so the handler is removed
                        // before it is added. This keeps exactly one cellEditorSpin subscription
                        // on each editor.
                        view.ShownEditor += delegate (object sender, EventArgs e) {
                            if (view.ActiveEditor == null) return;
                            if (view.ActiveEditor is DevExpress.XtraEditors.TextEdit)
                            {
                                DevExpress.XtraEditors.TextEdit edit = (DevExpress.XtraEditors.TextEdit)view.ActiveEditor;
                                edit.Spin -= new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                                edit.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                            }
                            else if (view.ActiveEditor is DevExpress.XtraEditors.ComboBoxEdit)
                            {
                                DevExpress.XtraEditors.ComboBoxEdit edit = (DevExpress.XtraEditors.ComboBoxEdit)view.ActiveEditor;
                                edit.Spin -= new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                                edit.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                            }
                            else if (view.ActiveEditor is DevExpress.XtraEditors.LookUpEdit)
                            {
                                DevExpress.XtraEditors.LookUpEdit edit = (DevExpress.XtraEditors.LookUpEdit)view.ActiveEditor;
                                edit.Spin -= new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                                edit.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                            }
                            else if (view.ActiveEditor is DevExpress.XtraEditors.DateEdit)
                            {
                                DevExpress.XtraEditors.DateEdit edit = (DevExpress.XtraEditors.DateEdit)view.ActiveEditor;
                                edit.Spin -= new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                                edit.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                            }
                            else
                            {
                                if (!(view.ActiveEditor is DevExpress.XtraEditors.TimeEdit)) return;
                                DevExpress.XtraEditors.TimeEdit edit = (DevExpress.XtraEditors.TimeEdit)view.ActiveEditor;
                                edit.Spin -= new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                                edit.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.cellEditorSpin);
                            }
                        };

                        // New views start in row multi-select mode. The popup's multi-select items
                        // can change this afterwards.
                        view.OptionsSelection.MultiSelect = true;
                        view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                        // Paints selected cells with the active skin's Highlight colour.
                        // Unselected cells keep their current back colour.
                        view.RowCellStyle += delegate (object sender, RowCellStyleEventArgs e) {
                            DevExpress.Skins.Skin currentSkin = DevExpress.Skins.CommonSkins.GetSkin(grid.LookAndFeel.ActiveLookAndFeel);
                            Color color = currentSkin.Colors.GetColor("Highlight");
                            e.Appearance.BackColor = view.IsCellSelected(e.RowHandle, e.Column) ? color : e.Appearance.BackColor;
                        };
                        // Removing before adding keeps a single viewKeyPress subscription if the
                        // grid is set up again.
                        view.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.viewKeyPress);
                        view.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.viewKeyPress);

                        // Enter, F2 and double-click no longer open the edit form, so the "show
                        // edit form" menu item is the only way to open it.
                        view.OptionsEditForm.ShowOnEnterKey = view.OptionsEditForm.ShowOnF2Key = view.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
                        // Enter starts in the move-right mode, matching the empty Tag that
                        // viewKeyPress ignores.
                        view.OptionsNavigation.EnterMoveNextColumn = true;
                        // Replaces the grid's own menu (e.Allow = false). The custom menu opens
                        // only for a column header, a header edge, the header button or a footer
                        // cell. Other areas get no menu at all.
                        if (H1GridMenuEnabled) view.PopupMenuShowing += delegate (object sender, PopupMenuShowingEventArgs e) {
                            e.Allow = false;
                            if (e.HitInfo.HitTest == GridHitTest.ColumnButton || e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge || e.HitInfo.HitTest == GridHitTest.FooterCell)
                            {
                                // Item visibility depends on where the click landed.
                                // Column-specific commands appear for a header or header edge.
                                // General commands also appear for the header button. Footer items
                                // appear only for footer cells.
                                m_Prnno.Visibility = m_SortAsc.Visibility = m_SortDesc.Visibility =
                                    m_ColumnCopy.Visibility = m_ColumnCut.Visibility = m_DataPaste.Visibility =
                                    m_GroupColumn.Visibility = e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge ? BarItemVisibility.Always : BarItemVisibility.Never;
                                m_Split.Visibility = m_UnGroupColumn.Visibility = m_ShowFilterRow.Visibility = m_ShowGroupPanel.Visibility =
                                    m_MultiSelect.Visibility = m_EnterMove.Visibility = m_ColumnBestFit.Visibility = m_ShowFindPanel.Visibility = m_ExcelSave.Visibility =
                                    e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge || e.HitInfo.HitTest == GridHitTest.ColumnButton ? BarItemVisibility.Always : BarItemVisibility.Never;
                                // Edit form and double-click items appear only on editable views.
                                m_ShowEditForm.Visibility = m_DoubleClickEdit.Visibility =
                                    view.OptionsBehavior.Editable && (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge || e.HitInfo.HitTest == GridHitTest.ColumnButton) ? BarItemVisibility.Always : BarItemVisibility.Never;
                                // Layout setting, saving and resetting appear only when
                                // ConstClass._ADMIN_YN is true.
                                m_GridSetting.Visibility = m_GridSettingSave.Visibility = m_GridSettingInit.Visibility =
                                    ConstClass._ADMIN_YN && (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge || e.HitInfo.HitTest == GridHitTest.ColumnButton) ? BarItemVisibility.Always : BarItemVisibility.Never;
                                m_FooterSum.Visibility = m_FooterMax.Visibility = m_FooterMin.Visibility = m_FooterCount.Visibility = m_FooterAvg.Visibility = m_FooterNone.Visibility =
                                    e.HitInfo.HitTest == GridHitTest.FooterCell ? BarItemVisibility.Always : BarItemVisibility.Never;

                                // Focusing the clicked column here is what lets the item handlers
                                // work through view.FocusedColumn. A header-button hit leaves the
                                // focus unchanged.
                                if (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge || e.HitInfo.HitTest == GridHitTest.FooterCell) view.FocusedColumn = e.HitInfo.Column;
                                // Select-all and select-none appear only on an editable check
                                // editor column, clicked on its header, under the same conditions
                                // their handlers check.
                                m_SelectAllCheck.Visibility = m_SelectNoneCheck.Visibility =
                                    e.HitInfo.Column != null && view.OptionsBehavior.Editable && e.HitInfo.Column.OptionsColumn.AllowEdit && e.HitInfo.Column.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit
                                    && (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge) ? BarItemVisibility.Always : BarItemVisibility.Never;

                                if (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge ||
                                    e.HitInfo.HitTest == GridHitTest.ColumnButton)
                                {
                                    // The number item shows pressed only if an H1_SEQ column
                                    // exists and is visible. For banded views the band's
                                    // visibility decides.
                                    if (view is BandedGridView)
                                        m_Prnno.Down = ((BandedGridView)view).Columns["H1_SEQ"] == null ? false :
                                            ((BandedGridView)view).Columns["H1_SEQ"].OwnerBand.Visible;
                                    else
                                        m_Prnno.Down = view.Columns["H1_SEQ"] == null ? false : view.Columns["H1_SEQ"].Visible;
                                    // Sort states are computed only for real header hits. For the
                                    // header button, e.HitInfo.Column may be null, and the first
                                    // operand keeps it from being read.
                                    m_SortAsc.Down = ((e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge)
                                        && e.HitInfo.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending);
                                    m_SortDesc.Down = ((e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge)
                                        && e.HitInfo.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending);
                                    // The split submenu is shown only for a grid inside a
                                    // GridSplitContainer whose split view is not already visible.
                                    if (grid.Parent is DevExpress.XtraEditors.SplitGroupPanel)
                                        m_Split.Visibility = ((GridSplitContainer)grid.Parent.Parent).IsSplitViewVisible ? BarItemVisibility.Never : BarItemVisibility.Always;
                                    else
                                        m_Split.Visibility = BarItemVisibility.Never;
                                    // Cut and paste stay visible but are disabled on read-only
                                    // columns. Paste also needs non-empty clipboard text.
                                    m_ColumnCut.Enabled = (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge) && view.OptionsBehavior.Editable && e.HitInfo.Column.OptionsColumn.AllowEdit;
                                    m_DataPaste.Enabled = (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge) && view.OptionsBehavior.Editable && e.HitInfo.Column.OptionsColumn.AllowEdit
                                        && !UtilClass.isNull(System.Windows.Forms.Clipboard.GetText());

                                    // In locale mode the group and find panel captions switch to a
                                    // "hide" key while the panel is shown.
                                    if (ConstClass._LOCALE_MODE)
                                    {
                                        m_ShowGroupPanel.Caption = LangClass.GetString(this, view.OptionsView.ShowGroupPanel ? "COMMON_BAR_ITEM_GROUP_PANEL_HIDE" : "COMMON_BAR_ITEM_GROUP_PANEL", "");
                                        m_ShowFindPanel.Caption = LangClass.GetString(this, view.OptionsFind.AlwaysVisible ? "COMMON_BAR_ITEM_FIND_PANEL_HIDE" : "COMMON_BAR_ITEM_FIND_PANEL", "");
                                    }
                                    // These lines copy the view's current options into the Down
                                    // flags, so check marks match the view that was clicked.
                                    m_ShowEditForm.Down = view.IsEditFormVisible;
                                    m_UnGroupColumn.Visibility = view.GroupedColumns.Count > 0 ? BarItemVisibility.Always : BarItemVisibility.Never;
                                    m_ShowFilterRow.Down = view.OptionsView.ShowAutoFilterRow;
                                    m_DoubleClickEdit.Down = view.OptionsBehavior.EditorShowMode == DevExpress.Utils.EditorShowMode.Click;
                                    m_MultiSelectRow.Down = view.OptionsSelection.MultiSelect && view.OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect;
                                    m_MultiSelectCell.Down = view.OptionsSelection.MultiSelect && view.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect;
                                    m_MultiSelectNone.Down = !view.OptionsSelection.MultiSelect;
                                    m_EnterMoveRightColumn.Down = view.OptionsNavigation.EnterMoveNextColumn;
                                    m_EnterMoveDownColumn.Down = !view.OptionsNavigation.EnterMoveNextColumn;
                                    // Best fit is hidden only when the clicked column has a fixed
                                    // width.
                                    m_ColumnBestFit.Visibility = (e.HitInfo.HitTest == GridHitTest.Column || e.HitInfo.HitTest == GridHitTest.ColumnEdge) && e.HitInfo.Column.OptionsColumn.FixedWidth ? BarItemVisibility.Never : BarItemVisibility.Always;
                                }
                                else if (e.HitInfo.HitTest == GridHitTest.FooterCell)
                                {
                                    // Footer items show which summary type the clicked column has
                                    // now.
                                    m_FooterSum.Down = e.HitInfo.Column.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Sum;
                                    m_FooterMax.Down = e.HitInfo.Column.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Max;
                                    m_FooterMin.Down = e.HitInfo.Column.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Min;
                                    m_FooterCount.Down = e.HitInfo.Column.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Count;
                                    m_FooterAvg.Down = e.HitInfo.Column.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Average;
                                }
                                // The Activator is set before ShowPopup so that BeforePopup copies
                                // this view into m_PopupObject. e.Point is converted from grid
                                // coordinates to screen coordinates.
                                m_GridPopupMenu.Activator = view;
                                m_GridPopupMenu.ShowPopup(grid.PointToScreen(e.Point));
                            }
                        };
                    }
                }
            }
            else
                for (int ii = 0; ii < control.Controls.Count; ii++)
                    GridControlSetupDetail(menu_file, menu_class, control.Controls[ii]);
        }
        /// <summary>
        /// Spin handler attached to in-place editors. It closes the active editor of the grid's
        /// focused view. It does nothing when the editor's parent is not a GridControl.
        /// </summary>
        private void cellEditorSpin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            var pCtrl = (sender as Control).Parent;
            if (!(pCtrl is GridControl)) return;
            (pCtrl as GridControl).FocusedView.CloseEditor();
        }
        /// <summary>
        /// Empty hook that derived forms may override.
        /// </summary>
        public virtual void ChangeLocale()
        {
        }
        /// <summary>
        /// In locale mode, the form title is replaced with the text LangClass returns for this
        /// form's type name. Otherwise the title is left as designed.
        /// </summary>
        public virtual void ChangeTitle()
        {
            if (!ConstClass._LOCALE_MODE) return;
            Text = LangClass.GetString(this, GetType().Name, GetType().Name);
        }
        /// <summary>
        /// Draws a row number in every H1_SEQ cell: RowHandle plus one, so handle 0 shows "1" and
        /// handle 9 shows "10". Numbers follow the current sort and filter order. Each call adds
        /// another handler to every GridView of the grid.
        /// </summary>
        private void setDisplayPrnno(GridControl grid)
        {
            for (int ii = 0; ii < grid.Views.Count; ii++)
                if (grid.Views[ii] is GridView) (grid.Views[ii] as GridView).CustomDrawCell += delegate (object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e) {
                    if (UtilClass.isEqual(e.Column.FieldName, "H1_SEQ")) e.DisplayText = (e.RowHandle + 1).ToString();
                };
        }
        /// <summary>
        /// Same depth-first walk as GridControlSetupDetail, except that each GridControl gets the
        /// row-number drawing.
        /// </summary>
        private void setPrnno(Control control)
        {
            for (int ii = 0; ii < control.Controls.Count; ii++)
            {
                if (control.Controls[ii] is GridControl) setDisplayPrnno(control.Controls[ii] as GridControl);
                else
                    setPrnno(control.Controls[ii]);
            }
        }
        /// <summary>
        /// Public entry for row numbering. The H1_SEQ column from the popup only shows numbers on
        /// grids this has reached.
        /// </summary>
        public void setPrnno()
        {
            for (int ii = 0; ii < this.Controls.Count; ii++)
            {
                if (this.Controls[ii] is GridControl) setDisplayPrnno(this.Controls[ii] as GridControl);
                else
                    setPrnno(this.Controls[ii]);
            }
        }

        /// <summary>
        /// Chooses this form's popup over the grid's default menu. It is read only during
        /// GridControlSetupDetail, so changing it afterwards does not affect grids already set up.
        /// </summary>
        [DisplayName("H1 그리드 메뉴")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("H1 속성"), DefaultValue(true)]
        [Browsable(true)]
        [Description("컨트롤의 기본 메뉴가 아닌 자체 그리드 메뉴를 사용할것인지 설정합니다.")]
        public bool H1GridMenuEnabled
        {
            get { return m_GridMenuEnabled; }
            set { m_GridMenuEnabled = value; }
        }

        /// <summary>
        /// Stores the locale flag only. The locale checks in this class read
        /// ConstClass._LOCALE_MODE instead.
        /// </summary>
        [Browsable(true)]
        [DisplayName("H1 다국어")]
        [Category("H1 속성"), DefaultValue(true)]
        [Description("다국어를 적용할지 여부를 결정합니다.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool H1LocaleEnabled
        {
            get { return m_LocaleEnabled; }
            set { m_LocaleEnabled = value; }
        }
        /// <summary>
        /// Recursively clears data bindings under parent, including nested children. When null_YN
        /// is true it also blanks editors: text editors get an empty Text, other BaseEdit editors a
        /// null EditValue. Labels keep their text.
        /// </summary>
        protected void ClearBinding(bool null_YN, Control parent)
        {
            // A null parent is ignored, so callers may pass an optional container.
            if (parent == null) return;
            for (int ii = 0; ii < parent.Controls.Count; ii++)
            {
                parent.Controls[ii].DataBindings.Clear();
                if (null_YN && (!(parent.Controls[ii] is DevExpress.XtraEditors.LabelControl)))
                {
                    if (parent.Controls[ii] is DevExpress.XtraEditors.TextEdit)
                        (parent.Controls[ii] as DevExpress.XtraEditors.TextEdit).Text = "";
                    else if (parent.Controls[ii] is DevExpress.XtraEditors.MemoEdit)
                        (parent.Controls[ii] as DevExpress.XtraEditors.MemoEdit).Text = "";
                    else if (parent.Controls[ii] is DevExpress.XtraEditors.BaseEdit)
                        (parent.Controls[ii] as DevExpress.XtraEditors.BaseEdit).EditValue = null;
                }

                // Recursion reaches every level, including controls inside grids and panels.
                ClearBinding(null_YN, parent.Controls[ii]);
            }
        }
        /// <summary>
        /// Same as the overload above, starting from this form's own controls. The nested levels
        /// are handled by ClearBindingDetail.
        /// </summary>
        protected void ClearBinding(bool null_YN)
        {
            for (int ii = 0; ii < this.Controls.Count; ii++)
            {
                this.Controls[ii].DataBindings.Clear();
                if (null_YN && (!(this.Controls[ii] is DevExpress.XtraEditors.LabelControl)))
                {
                    if (this.Controls[ii] is DevExpress.XtraEditors.TextEdit)
                        (this.Controls[ii] as DevExpress.XtraEditors.TextEdit).Text = "";
                    else if (this.Controls[ii] is DevExpress.XtraEditors.MemoEdit)
                        (this.Controls[ii] as DevExpress.XtraEditors.MemoEdit).Text = "";
                    else if (this.Controls[ii] is DevExpress.XtraEditors.BaseEdit)
                        (this.Controls[ii] as DevExpress.XtraEditors.BaseEdit).EditValue = null;
                }
                ClearBindingDetail(this.Controls[ii], null_YN);
            }
        }
        /// <summary>
        /// Same recursion as ClearBinding(null_YN, parent), with the arguments in the opposite
        /// order.
        /// </summary>
        private void ClearBindingDetail(Control ctrl, bool null_YN)
        {
            for (int ii = 0; ii < ctrl.Controls.Count; ii++)
            {
                ctrl.Controls[ii].DataBindings.Clear();
                if (null_YN && (!(ctrl.Controls[ii] is DevExpress.XtraEditors.LabelControl)))
                {
                    if (ctrl.Controls[ii] is DevExpress.XtraEditors.TextEdit)
                        (ctrl.Controls[ii] as DevExpress.XtraEditors.TextEdit).Text = "";
                    else if (ctrl.Controls[ii] is DevExpress.XtraEditors.MemoEdit)
                        (ctrl.Controls[ii] as DevExpress.XtraEditors.MemoEdit).Text = "";
                    else if (ctrl.Controls[ii] is DevExpress.XtraEditors.BaseEdit)
                        (ctrl.Controls[ii] as DevExpress.XtraEditors.BaseEdit).EditValue = null;
                }
                ClearBindingDetail(ctrl.Controls[ii], null_YN);
            }
        }
        /// <summary>
        /// Thin wrapper over UtilClass.ExportExcelGrid, returning its string result unchanged.
        /// </summary>
        public string ExportExcelGrid(DevExpress.XtraGrid.GridControl grid, bool bShow = true)
        {
            return UtilClass.ExportExcelGrid(grid, bShow);
        }

        /// <summary>
        /// Moves focus one row down on Enter, but only for views whose Tag is "DOWN", as set by the
        /// Enter-move-down menu item.
        /// </summary>
        private void viewKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(e.KeyChar == '\r' && UtilClass.isEqual((sender as GridView).Tag, "DOWN"))) return;
            var view = (sender as GridView);
            // The focused row handle is simply incremented. Handles follow the view's display
            // order, so this moves to the next visible row.
            view.FocusedRowHandle = view.FocusedRowHandle + 1;
        }
    }
}
