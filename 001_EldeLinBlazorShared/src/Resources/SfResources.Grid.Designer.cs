namespace EldeLin.Blazor.Shared.Resources {
    public partial class SfResources {

        public static string Gantt_Type {
            get {
                return ResourceManager.GetString("Gantt_Type", resourceCulture);
            }
        }

        public static string Gantt_Update {
            get {
                return ResourceManager.GetString("Gantt_Update", resourceCulture);
            }
        }

        public static string Gantt_Work {
            get {
                return ResourceManager.GetString("Gantt_Work", resourceCulture);
            }
        }

        public static string Gantt_WriteNotes {
            get {
                return ResourceManager.GetString("Gantt_WriteNotes", resourceCulture);
            }
        }

        public static string Gantt_ZoomIn {
            get {
                return ResourceManager.GetString("Gantt_ZoomIn", resourceCulture);
            }
        }

        public static string Gantt_ZoomOut {
            get {
                return ResourceManager.GetString("Gantt_ZoomOut", resourceCulture);
            }
        }

        public static string Gantt_ZoomToFit {
            get {
                return ResourceManager.GetString("Gantt_ZoomToFit", resourceCulture);
            }
        }

        public static string Grid_Add {
            get {
                return ResourceManager.GetString("Grid_Add", resourceCulture);
            }
        }

        public static string Grid_AddFormTitle {
            get {
                return ResourceManager.GetString("Grid_AddFormTitle", resourceCulture);
            }
        }

        public static string Grid_AND {
            get {
                return ResourceManager.GetString("Grid_AND", resourceCulture);
            }
        }

        public static string Grid_Ascending {
            get {
                return ResourceManager.GetString("Grid_Ascending", resourceCulture);
            }
        }

        public static string Grid_AutoFit {
            get {
                return ResourceManager.GetString("Grid_AutoFit", resourceCulture);
            }
        }

        public static string Grid_AutoFitAll {
            get {
                return ResourceManager.GetString("Grid_AutoFitAll", resourceCulture);
            }
        }

        public static string Grid_BatchSaveConfirm {
            get {
                return ResourceManager.GetString("Grid_BatchSaveConfirm", resourceCulture);
            }
        }

        public static string Grid_BatchSaveLostChanges {
            get {
                return ResourceManager.GetString("Grid_BatchSaveLostChanges", resourceCulture);
            }
        }

        public static string Grid_Between {
            get {
                return ResourceManager.GetString("Grid_Between", resourceCulture);
            }
        }

        public static string Grid_Blanks {
            get {
                return ResourceManager.GetString("Grid_Blanks", resourceCulture);
            }
        }

        public static string Grid_Cancel {
            get {
                return ResourceManager.GetString("Grid_Cancel", resourceCulture);
            }
        }

        public static string Grid_CancelButton {
            get {
                return ResourceManager.GetString("Grid_CancelButton", resourceCulture);
            }
        }

        public static string Grid_CancelEdit {
            get {
                return ResourceManager.GetString("Grid_CancelEdit", resourceCulture);
            }
        }

        public static string Grid_ChooseColumns {
            get {
                return ResourceManager.GetString("Grid_ChooseColumns", resourceCulture);
            }
        }

        public static string Grid_ChooseDate {
            get {
                return ResourceManager.GetString("Grid_ChooseDate", resourceCulture);
            }
        }

        public static string Grid_ClearButton {
            get {
                return ResourceManager.GetString("Grid_ClearButton", resourceCulture);
            }
        }

        public static string Grid_ClearFilter {
            get {
                return ResourceManager.GetString("Grid_ClearFilter", resourceCulture);
            }
        }

        public static string Grid_Columnchooser {
            get {
                return ResourceManager.GetString("Grid_Columnchooser", resourceCulture);
            }
        }

        public static string Grid_ColumnHeaderARIA {
            get {
                return ResourceManager.GetString("Grid_ColumnHeaderARIA", resourceCulture);
            }
        }

        public static string Grid_ColumnMenuIconARIA {
            get {
                return ResourceManager.GetString("Grid_ColumnMenuIconARIA", resourceCulture);
            }
        }

        public static string Grid_ConfirmDelete {
            get {
                return ResourceManager.GetString("Grid_ConfirmDelete", resourceCulture);
            }
        }

        public static string Grid_Contains {
            get {
                return ResourceManager.GetString("Grid_Contains", resourceCulture);
            }
        }

        public static string Grid_Copy {
            get {
                return ResourceManager.GetString("Grid_Copy", resourceCulture);
            }
        }

        public static string Grid_Csvexport {
            get {
                return ResourceManager.GetString("Grid_Csvexport", resourceCulture);
            }
        }

        public static string Grid_CustomFilter {
            get {
                return ResourceManager.GetString("Grid_CustomFilter", resourceCulture);
            }
        }

        public static string Grid_CustomFilterDatePlaceHolder {
            get {
                return ResourceManager.GetString("Grid_CustomFilterDatePlaceHolder", resourceCulture);
            }
        }

        public static string Grid_CustomFilterPlaceHolder {
            get {
                return ResourceManager.GetString("Grid_CustomFilterPlaceHolder", resourceCulture);
            }
        }

        public static string Grid_DateFilter {
            get {
                return ResourceManager.GetString("Grid_DateFilter", resourceCulture);
            }
        }

        public static string Grid_DateTimeFilter {
            get {
                return ResourceManager.GetString("Grid_DateTimeFilter", resourceCulture);
            }
        }

        public static string Grid_Delete {
            get {
                return ResourceManager.GetString("Grid_Delete", resourceCulture);
            }
        }

        public static string Grid_DeleteOperationAlert {
            get {
                return ResourceManager.GetString("Grid_DeleteOperationAlert", resourceCulture);
            }
        }

        public static string Grid_DeleteRecord {
            get {
                return ResourceManager.GetString("Grid_DeleteRecord", resourceCulture);
            }
        }

        public static string Grid_Descending {
            get {
                return ResourceManager.GetString("Grid_Descending", resourceCulture);
            }
        }

        public static string Grid_Edit {
            get {
                return ResourceManager.GetString("Grid_Edit", resourceCulture);
            }
        }

        public static string Grid_EditFormTitle {
            get {
                return ResourceManager.GetString("Grid_EditFormTitle", resourceCulture);
            }
        }

        public static string Grid_EditOperationAlert {
            get {
                return ResourceManager.GetString("Grid_EditOperationAlert", resourceCulture);
            }
        }

        public static string Grid_EditRecord {
            get {
                return ResourceManager.GetString("Grid_EditRecord", resourceCulture);
            }
        }

        public static string Grid_EmptyDataSourceError {
            get {
                return ResourceManager.GetString("Grid_EmptyDataSourceError", resourceCulture);
            }
        }

        public static string Grid_EmptyRecord {
            get {
                return ResourceManager.GetString("Grid_EmptyRecord", resourceCulture);
            }
        }

        public static string Grid_EndsWith {
            get {
                return ResourceManager.GetString("Grid_EndsWith", resourceCulture);
            }
        }

        public static string Grid_EnterValue {
            get {
                return ResourceManager.GetString("Grid_EnterValue", resourceCulture);
            }
        }

        public static string Grid_Equal {
            get {
                return ResourceManager.GetString("Grid_Equal", resourceCulture);
            }
        }

        public static string Grid_Excelexport {
            get {
                return ResourceManager.GetString("Grid_Excelexport", resourceCulture);
            }
        }

        public static string Grid_Export {
            get {
                return ResourceManager.GetString("Grid_Export", resourceCulture);
            }
        }

        public static string Grid_False {
            get {
                return ResourceManager.GetString("Grid_False", resourceCulture);
            }
        }

        public static string Grid_FilterbarTitle {
            get {
                return ResourceManager.GetString("Grid_FilterbarTitle", resourceCulture);
            }
        }

        public static string Grid_FilterButton {
            get {
                return ResourceManager.GetString("Grid_FilterButton", resourceCulture);
            }
        }

        public static string Grid_FilterCheckboxARIA {
            get {
                return ResourceManager.GetString("Grid_FilterCheckboxARIA", resourceCulture);
            }
        }

        public static string Grid_FilterFalse {
            get {
                return ResourceManager.GetString("Grid_FilterFalse", resourceCulture);
            }
        }

        public static string Grid_FilterMenu {
            get {
                return ResourceManager.GetString("Grid_FilterMenu", resourceCulture);
            }
        }

        public static string Grid_FilterMenuIconARIA {
            get {
                return ResourceManager.GetString("Grid_FilterMenuIconARIA", resourceCulture);
            }
        }

        public static string Grid_FilterTrue {
            get {
                return ResourceManager.GetString("Grid_FilterTrue", resourceCulture);
            }
        }

        public static string Grid_FirstPage {
            get {
                return ResourceManager.GetString("Grid_FirstPage", resourceCulture);
            }
        }

        public static string Grid_GreaterThan {
            get {
                return ResourceManager.GetString("Grid_GreaterThan", resourceCulture);
            }
        }

        public static string Grid_GreaterThanOrEqual {
            get {
                return ResourceManager.GetString("Grid_GreaterThanOrEqual", resourceCulture);
            }
        }

        public static string Grid_Group {
            get {
                return ResourceManager.GetString("Grid_Group", resourceCulture);
            }
        }

        public static string Grid_GroupButtonARIA {
            get {
                return ResourceManager.GetString("Grid_GroupButtonARIA", resourceCulture);
            }
        }

        public static string Grid_GroupDisable {
            get {
                return ResourceManager.GetString("Grid_GroupDisable", resourceCulture);
            }
        }

        public static string Grid_GroupDropArea {
            get {
                return ResourceManager.GetString("Grid_GroupDropArea", resourceCulture);
            }
        }

        public static string Grid_HeaderSelectionCheckBoxARIA {
            get {
                return ResourceManager.GetString("Grid_HeaderSelectionCheckBoxARIA", resourceCulture);
            }
        }

        public static string Grid_InvalidFilterMessage {
            get {
                return ResourceManager.GetString("Grid_InvalidFilterMessage", resourceCulture);
            }
        }

        public static string Grid_Item {
            get {
                return ResourceManager.GetString("Grid_Item", resourceCulture);
            }
        }

        public static string Grid_Items {
            get {
                return ResourceManager.GetString("Grid_Items", resourceCulture);
            }
        }

        public static string Grid_LastPage {
            get {
                return ResourceManager.GetString("Grid_LastPage", resourceCulture);
            }
        }

        public static string Grid_LessThan {
            get {
                return ResourceManager.GetString("Grid_LessThan", resourceCulture);
            }
        }

        public static string Grid_LessThanOrEqual {
            get {
                return ResourceManager.GetString("Grid_LessThanOrEqual", resourceCulture);
            }
        }

        public static string Grid_MatchCase {
            get {
                return ResourceManager.GetString("Grid_MatchCase", resourceCulture);
            }
        }

        public static string Grid_Matchs {
            get {
                return ResourceManager.GetString("Grid_Matchs", resourceCulture);
            }
        }

        public static string Grid_NextPage {
            get {
                return ResourceManager.GetString("Grid_NextPage", resourceCulture);
            }
        }

        public static string Grid_None {
            get {
                return ResourceManager.GetString("Grid_None", resourceCulture);
            }
        }

        public static string Grid_NoResult {
            get {
                return ResourceManager.GetString("Grid_NoResult", resourceCulture);
            }
        }

        public static string Grid_NotEqual {
            get {
                return ResourceManager.GetString("Grid_NotEqual", resourceCulture);
            }
        }

        public static string Grid_NumberFilter {
            get {
                return ResourceManager.GetString("Grid_NumberFilter", resourceCulture);
            }
        }

        public static string Grid_OKButton {
            get {
                return ResourceManager.GetString("Grid_OKButton", resourceCulture);
            }
        }

        public static string Grid_OR {
            get {
                return ResourceManager.GetString("Grid_OR", resourceCulture);
            }
        }

        public static string Grid_Pdfexport {
            get {
                return ResourceManager.GetString("Grid_Pdfexport", resourceCulture);
            }
        }

        public static string Grid_PreviousPage {
            get {
                return ResourceManager.GetString("Grid_PreviousPage", resourceCulture);
            }
        }

        public static string Grid_Print {
            get {
                return ResourceManager.GetString("Grid_Print", resourceCulture);
            }
        }

        public static string Grid_RowSelectionCheckBoxARIA {
            get {
                return ResourceManager.GetString("Grid_RowSelectionCheckBoxARIA", resourceCulture);
            }
        }

        public static string Grid_Save {
            get {
                return ResourceManager.GetString("Grid_Save", resourceCulture);
            }
        }

        public static string Grid_SaveButton {
            get {
                return ResourceManager.GetString("Grid_SaveButton", resourceCulture);
            }
        }

        public static string Grid_Search {
            get {
                return ResourceManager.GetString("Grid_Search", resourceCulture);
            }
        }

        public static string Grid_SearchColumns {
            get {
                return ResourceManager.GetString("Grid_SearchColumns", resourceCulture);
            }
        }

        public static string Grid_SelectAll {
            get {
                return ResourceManager.GetString("Grid_SelectAll", resourceCulture);
            }
        }

        public static string Grid_ShowRowsWhere {
            get {
                return ResourceManager.GetString("Grid_ShowRowsWhere", resourceCulture);
            }
        }

        public static string Grid_Sort {
            get {
                return ResourceManager.GetString("Grid_Sort", resourceCulture);
            }
        }

        public static string Grid_SortAscending {
            get {
                return ResourceManager.GetString("Grid_SortAscending", resourceCulture);
            }
        }

        public static string Grid_SortDescending {
            get {
                return ResourceManager.GetString("Grid_SortDescending", resourceCulture);
            }
        }

        public static string Grid_StartsWith {
            get {
                return ResourceManager.GetString("Grid_StartsWith", resourceCulture);
            }
        }

        public static string Grid_TextFilter {
            get {
                return ResourceManager.GetString("Grid_TextFilter", resourceCulture);
            }
        }

        public static string Grid_True {
            get {
                return ResourceManager.GetString("Grid_True", resourceCulture);
            }
        }

        public static string Grid_Ungroup {
            get {
                return ResourceManager.GetString("Grid_Ungroup", resourceCulture);
            }
        }

        public static string Grid_UnGroupButton {
            get {
                return ResourceManager.GetString("Grid_UnGroupButton", resourceCulture);
            }
        }

        public static string Grid_UnGroupButtonARIA {
            get {
                return ResourceManager.GetString("Grid_UnGroupButtonARIA", resourceCulture);
            }
        }

        public static string Grid_Update {
            get {
                return ResourceManager.GetString("Grid_Update", resourceCulture);
            }
        }

        public static string Grid_Wordexport {
            get {
                return ResourceManager.GetString("Grid_Wordexport", resourceCulture);
            }
        }

        public static string InPlaceEditor_Cancel {
            get {
                return ResourceManager.GetString("InPlaceEditor_Cancel", resourceCulture);
            }
        }

        public static string InPlaceEditor_EditAreaClick {
            get {
                return ResourceManager.GetString("InPlaceEditor_EditAreaClick", resourceCulture);
            }
        }

        public static string InPlaceEditor_EditAreaDoubleClick {
            get {
                return ResourceManager.GetString("InPlaceEditor_EditAreaDoubleClick", resourceCulture);
            }
        }

        public static string InPlaceEditor_EditIcon {
            get {
                return ResourceManager.GetString("InPlaceEditor_EditIcon", resourceCulture);
            }
        }

        public static string InPlaceEditor_LoadingText {
            get {
                return ResourceManager.GetString("InPlaceEditor_LoadingText", resourceCulture);
            }
        }

        public static string InPlaceEditor_Save {
            get {
                return ResourceManager.GetString("InPlaceEditor_Save", resourceCulture);
            }
        }

        public static string Kanban_AddTitle {
            get {
                return ResourceManager.GetString("Kanban_AddTitle", resourceCulture);
            }
        }

        public static string Kanban_Cancel {
            get {
                return ResourceManager.GetString("Kanban_Cancel", resourceCulture);
            }
        }

        public static string Kanban_CardsSelected {
            get {
                return ResourceManager.GetString("Kanban_CardsSelected", resourceCulture);
            }
        }

        public static string Kanban_Delete {
            get {
                return ResourceManager.GetString("Kanban_Delete", resourceCulture);
            }
        }

        public static string Kanban_DeleteContent {
            get {
                return ResourceManager.GetString("Kanban_DeleteContent", resourceCulture);
            }
        }

        public static string Kanban_DeleteTitle {
            get {
                return ResourceManager.GetString("Kanban_DeleteTitle", resourceCulture);
            }
        }

        public static string Kanban_EditTitle {
            get {
                return ResourceManager.GetString("Kanban_EditTitle", resourceCulture);
            }
        }

        public static string Kanban_Item {
            get {
                return ResourceManager.GetString("Kanban_Item", resourceCulture);
            }
        }

        public static string Kanban_Items {
            get {
                return ResourceManager.GetString("Kanban_Items", resourceCulture);
            }
        }

        public static string Kanban_Max {
            get {
                return ResourceManager.GetString("Kanban_Max", resourceCulture);
            }
        }

        public static string Kanban_Min {
            get {
                return ResourceManager.GetString("Kanban_Min", resourceCulture);
            }
        }

        public static string Kanban_No {
            get {
                return ResourceManager.GetString("Kanban_No", resourceCulture);
            }
        }

        public static string Kanban_No_Cards {
            get {
                return ResourceManager.GetString("Kanban_No_Cards", resourceCulture);
            }
        }

        public static string Kanban_Save {
            get {
                return ResourceManager.GetString("Kanban_Save", resourceCulture);
            }
        }

        public static string Kanban_Yes {
            get {
                return ResourceManager.GetString("Kanban_Yes", resourceCulture);
            }
        }

        public static string ListBox_ActionFailureTemplate {
            get {
                return ResourceManager.GetString("ListBox_ActionFailureTemplate", resourceCulture);
            }
        }

        public static string ListBox_MoveAllFrom {
            get {
                return ResourceManager.GetString("ListBox_MoveAllFrom", resourceCulture);
            }
        }

        public static string ListBox_MoveAllTo {
            get {
                return ResourceManager.GetString("ListBox_MoveAllTo", resourceCulture);
            }
        }

        public static string ListBox_MoveDown {
            get {
                return ResourceManager.GetString("ListBox_MoveDown", resourceCulture);
            }
        }

        public static string ListBox_MoveFrom {
            get {
                return ResourceManager.GetString("ListBox_MoveFrom", resourceCulture);
            }
        }

        public static string ListBox_MoveTo {
            get {
                return ResourceManager.GetString("ListBox_MoveTo", resourceCulture);
            }
        }

        public static string ListBox_MoveUp {
            get {
                return ResourceManager.GetString("ListBox_MoveUp", resourceCulture);
            }
        }

        public static string ListBox_NoRecordsTemplate {
            get {
                return ResourceManager.GetString("ListBox_NoRecordsTemplate", resourceCulture);
            }
        }

        public static string ListBox_SelectAllText {
            get {
                return ResourceManager.GetString("ListBox_SelectAllText", resourceCulture);
            }
        }

        public static string ListBox_UnSelectAllText {
            get {
                return ResourceManager.GetString("ListBox_UnSelectAllText", resourceCulture);
            }
        }

        public static string Maps_Pan {
            get {
                return ResourceManager.GetString("Maps_Pan", resourceCulture);
            }
        }

        public static string Maps_Reset {
            get {
                return ResourceManager.GetString("Maps_Reset", resourceCulture);
            }
        }

        public static string Maps_Zoom {
            get {
                return ResourceManager.GetString("Maps_Zoom", resourceCulture);
            }
        }

        public static string Maps_ZoomIn {
            get {
                return ResourceManager.GetString("Maps_ZoomIn", resourceCulture);
            }
        }

        public static string Maps_ZoomOut {
            get {
                return ResourceManager.GetString("Maps_ZoomOut", resourceCulture);
            }
        }

        public static string MultiSelect_ActionFailureTemplate {
            get {
                return ResourceManager.GetString("MultiSelect_ActionFailureTemplate", resourceCulture);
            }
        }

        public static string MultiSelect_NoRecordsTemplate {
            get {
                return ResourceManager.GetString("MultiSelect_NoRecordsTemplate", resourceCulture);
            }
        }

        public static string MultiSelect_OverflowCountTemplate {
            get {
                return ResourceManager.GetString("MultiSelect_OverflowCountTemplate", resourceCulture);
            }
        }

        public static string MultiSelect_SelectAllText {
            get {
                return ResourceManager.GetString("MultiSelect_SelectAllText", resourceCulture);
            }
        }

        public static string MultiSelect_TotalCountTemplate {
            get {
                return ResourceManager.GetString("MultiSelect_TotalCountTemplate", resourceCulture);
            }
        }

        public static string MultiSelect_UnSelectAllText {
            get {
                return ResourceManager.GetString("MultiSelect_UnSelectAllText", resourceCulture);
            }
        }

        public static string NumericTextBox_DecrementTitle {
            get {
                return ResourceManager.GetString("NumericTextBox_DecrementTitle", resourceCulture);
            }
        }

        public static string NumericTextBox_IncrementTitle {
            get {
                return ResourceManager.GetString("NumericTextBox_IncrementTitle", resourceCulture);
            }
        }

        public static string Pager_All {
            get {
                return ResourceManager.GetString("Pager_All", resourceCulture);
            }
        }

        public static string Pager_CurrentPageInfo {
            get {
                return ResourceManager.GetString("Pager_CurrentPageInfo", resourceCulture);
            }
        }

        public static string Pager_FirstPageTooltip {
            get {
                return ResourceManager.GetString("Pager_FirstPageTooltip", resourceCulture);
            }
        }

        public static string Pager_GotoPageARIA {
            get {
                return ResourceManager.GetString("Pager_GotoPageARIA", resourceCulture);
            }
        }

        public static string Pager_LastPageTooltip {
            get {
                return ResourceManager.GetString("Pager_LastPageTooltip", resourceCulture);
            }
        }

        public static string Pager_NextPagerTooltip {
            get {
                return ResourceManager.GetString("Pager_NextPagerTooltip", resourceCulture);
            }
        }

        public static string Pager_NextPageTooltip {
            get {
                return ResourceManager.GetString("Pager_NextPageTooltip", resourceCulture);
            }
        }

        public static string Pager_PagerAllDropDown {
            get {
                return ResourceManager.GetString("Pager_PagerAllDropDown", resourceCulture);
            }
        }

        public static string Pager_PagerDropDown {
            get {
                return ResourceManager.GetString("Pager_PagerDropDown", resourceCulture);
            }
        }

        public static string Pager_PreviousPagerTooltip {
            get {
                return ResourceManager.GetString("Pager_PreviousPagerTooltip", resourceCulture);
            }
        }

        public static string Pager_PreviousPageTooltip {
            get {
                return ResourceManager.GetString("Pager_PreviousPageTooltip", resourceCulture);
            }
        }

        public static string Pager_TotalItemsInfo {
            get {
                return ResourceManager.GetString("Pager_TotalItemsInfo", resourceCulture);
            }
        }

        public static string PdfViewer {
            get {
                return ResourceManager.GetString("PdfViewer", resourceCulture);
            }
        }

        public static string PdfViewer_Accepted {
            get {
                return ResourceManager.GetString("PdfViewer_Accepted", resourceCulture);
            }
        }

        public static string PdfViewer_Add {
            get {
                return ResourceManager.GetString("PdfViewer_Add", resourceCulture);
            }
        }

        public static string PdfViewer_AddArrow {
            get {
                return ResourceManager.GetString("PdfViewer_AddArrow", resourceCulture);
            }
        }

        public static string PdfViewer_AddCircle {
            get {
                return ResourceManager.GetString("PdfViewer_AddCircle", resourceCulture);
            }
        }

        public static string PdfViewer_AddComment {
            get {
                return ResourceManager.GetString("PdfViewer_AddComment", resourceCulture);
            }
        }

        public static string PdfViewer_AddComments {
            get {
                return ResourceManager.GetString("PdfViewer_AddComments", resourceCulture);
            }
        }

        public static string PdfViewer_Addline {
            get {
                return ResourceManager.GetString("PdfViewer_Addline", resourceCulture);
            }
        }

        public static string PdfViewer_AddPolygon {
            get {
                return ResourceManager.GetString("PdfViewer_AddPolygon", resourceCulture);
            }
        }

        public static string PdfViewer_AddRectangle {
            get {
                return ResourceManager.GetString("PdfViewer_AddRectangle", resourceCulture);
            }
        }

        public static string PdfViewer_AddReply {
            get {
                return ResourceManager.GetString("PdfViewer_AddReply", resourceCulture);
            }
        }

        public static string PdfViewer_AddShapes {
            get {
                return ResourceManager.GetString("PdfViewer_AddShapes", resourceCulture);
            }
        }

        public static string PdfViewer_AddStamp {
            get {
                return ResourceManager.GetString("PdfViewer_AddStamp", resourceCulture);
            }
        }

        public static string PdfViewer_AlignLeft {
            get {
                return ResourceManager.GetString("PdfViewer_AlignLeft", resourceCulture);
            }
        }

        public static string PdfViewer_AlignRight {
            get {
                return ResourceManager.GetString("PdfViewer_AlignRight", resourceCulture);
            }
        }

        public static string PdfViewer_Annotation {
            get {
                return ResourceManager.GetString("PdfViewer_Annotation", resourceCulture);
            }
        }

        public static string PdfViewer_AnnotationEditText {
            get {
                return ResourceManager.GetString("PdfViewer_AnnotationEditText", resourceCulture);
            }
        }

        public static string PdfViewer_Apply {
            get {
                return ResourceManager.GetString("PdfViewer_Apply", resourceCulture);
            }
        }

        public static string PdfViewer_Approved {
            get {
                return ResourceManager.GetString("PdfViewer_Approved", resourceCulture);
            }
        }

        public static string PdfViewer_Automatic {
            get {
                return ResourceManager.GetString("PdfViewer_Automatic", resourceCulture);
            }
        }

        public static string PdfViewer_Bold {
            get {
                return ResourceManager.GetString("PdfViewer_Bold", resourceCulture);
            }
        }

        public static string PdfViewer_Bookmarks {
            get {
                return ResourceManager.GetString("PdfViewer_Bookmarks", resourceCulture);
            }
        }

        public static string PdfViewer_Browse_Signature_Image {
            get {
                return ResourceManager.GetString("PdfViewer_Browse_Signature_Image", resourceCulture);
            }
        }

        public static string PdfViewer_Calibrate {
            get {
                return ResourceManager.GetString("PdfViewer_Calibrate", resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateArea {
            get {
                return ResourceManager.GetString("PdfViewer_CalibrateArea", resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateDistance {
            get {
                return ResourceManager.GetString("PdfViewer_CalibrateDistance", resourceCulture);
            }
        }

        public static string PdfViewer_CalibratePerimeter {
            get {
                return ResourceManager.GetString("PdfViewer_CalibratePerimeter", resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateRadius {
            get {
                return ResourceManager.GetString("PdfViewer_CalibrateRadius", resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateVolume {
            get {
                return ResourceManager.GetString("PdfViewer_CalibrateVolume", resourceCulture);
            }
        }

        public static string PdfViewer_Cancel {
            get {
                return ResourceManager.GetString("PdfViewer_Cancel", resourceCulture);
            }
        }

        public static string PdfViewer_Cancelled {
            get {
                return ResourceManager.GetString("PdfViewer_Cancelled", resourceCulture);
            }
        }

        public static string PdfViewer_Center {
            get {
                return ResourceManager.GetString("PdfViewer_Center", resourceCulture);
            }
        }

        public static string PdfViewer_ChangeThickness {
            get {
                return ResourceManager.GetString("PdfViewer_ChangeThickness", resourceCulture);
            }
        }

        public static string PdfViewer_Clear {
            get {
                return ResourceManager.GetString("PdfViewer_Clear", resourceCulture);
            }
        }

        public static string PdfViewer_Clienterror {
            get {
                return ResourceManager.GetString("PdfViewer_Clienterror", resourceCulture);
            }
        }

        public static string PdfViewer_Close {
            get {
                return ResourceManager.GetString("PdfViewer_Close", resourceCulture);
            }
        }

        public static string PdfViewer_Closed {
            get {
                return ResourceManager.GetString("PdfViewer_Closed", resourceCulture);
            }
        }

        public static string PdfViewer_ClosedArrow {
            get {
                return ResourceManager.GetString("PdfViewer_ClosedArrow", resourceCulture);
            }
        }

        public static string PdfViewer_ColorEdit {
            get {
                return ResourceManager.GetString("PdfViewer_ColorEdit", resourceCulture);
            }
        }

        public static string PdfViewer_Comment {
            get {
                return ResourceManager.GetString("PdfViewer_Comment", resourceCulture);
            }
        }

        public static string PdfViewer_CommentPanel {
            get {
                return ResourceManager.GetString("PdfViewer_CommentPanel", resourceCulture);
            }
        }

        public static string PdfViewer_Comments {
            get {
                return ResourceManager.GetString("PdfViewer_Comments", resourceCulture);
            }
        }

        public static string PdfViewer_Completed {
            get {
                return ResourceManager.GetString("PdfViewer_Completed", resourceCulture);
            }
        }

        public static string PdfViewer_Confidential {
            get {
                return ResourceManager.GetString("PdfViewer_Confidential", resourceCulture);
            }
        }

        public static string PdfViewer_Copy {
            get {
                return ResourceManager.GetString("PdfViewer_Copy", resourceCulture);
            }
        }

        public static string PdfViewer_Create {
            get {
                return ResourceManager.GetString("PdfViewer_Create", resourceCulture);
            }
        }

        public static string PdfViewer_CustomStamp {
            get {
                return ResourceManager.GetString("PdfViewer_CustomStamp", resourceCulture);
            }
        }

        public static string PdfViewer_Cut {
            get {
                return ResourceManager.GetString("PdfViewer_Cut", resourceCulture);
            }
        }

        public static string PdfViewer_Delete {
            get {
                return ResourceManager.GetString("PdfViewer_Delete", resourceCulture);
            }
        }

        public static string PdfViewer_DeleteContext {
            get {
                return ResourceManager.GetString("PdfViewer_DeleteContext", resourceCulture);
            }
        }

        public static string PdfViewer_Depth {
            get {
                return ResourceManager.GetString("PdfViewer_Depth", resourceCulture);
            }
        }

        public static string PdfViewer_Diamond {
            get {
                return ResourceManager.GetString("PdfViewer_Diamond", resourceCulture);
            }
        }

        public static string PdfViewer_DiamondArrow {
            get {
                return ResourceManager.GetString("PdfViewer_DiamondArrow", resourceCulture);
            }
        }

        public static string PdfViewer_Download {
            get {
                return ResourceManager.GetString("PdfViewer_Download", resourceCulture);
            }
        }

        public static string PdfViewer_DownloadFile {
            get {
                return ResourceManager.GetString("PdfViewer_DownloadFile", resourceCulture);
            }
        }

        public static string PdfViewer_Draft {
            get {
                return ResourceManager.GetString("PdfViewer_Draft", resourceCulture);
            }
        }

        public static string PdfViewer_Draw_hand_Signature {
            get {
                return ResourceManager.GetString("PdfViewer_Draw_hand_Signature", resourceCulture);
            }
        }

        public static string PdfViewer_DrawInk {
            get {
                return ResourceManager.GetString("PdfViewer_DrawInk", resourceCulture);
            }
        }

        public static string PdfViewer_DrawSignature {
            get {
                return ResourceManager.GetString("PdfViewer_DrawSignature", resourceCulture);
            }
        }

        public static string PdfViewer_Dynamic {
            get {
                return ResourceManager.GetString("PdfViewer_Dynamic", resourceCulture);
            }
        }

        public static string PdfViewer_Edit {
            get {
                return ResourceManager.GetString("PdfViewer_Edit", resourceCulture);
            }
        }
    }
}
