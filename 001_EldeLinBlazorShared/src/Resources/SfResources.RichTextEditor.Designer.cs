namespace EldeLin.Blazor.Shared.Resources {
    public partial class SfResources {

        public static string RecurrenceEditor_Month {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Month", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_MonthExpander {
            get {
                return ResourceManager.GetString("RecurrenceEditor_MonthExpander", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Monthly {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Monthly", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_MonthPosition {
            get {
                return ResourceManager.GetString("RecurrenceEditor_MonthPosition", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Months {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Months", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_MonthWeek {
            get {
                return ResourceManager.GetString("RecurrenceEditor_MonthWeek", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Never {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Never", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_None {
            get {
                return ResourceManager.GetString("RecurrenceEditor_None", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_On {
            get {
                return ResourceManager.GetString("RecurrenceEditor_On", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_OnDay {
            get {
                return ResourceManager.GetString("RecurrenceEditor_OnDay", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Repeat {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Repeat", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_RepeatEvery {
            get {
                return ResourceManager.GetString("RecurrenceEditor_RepeatEvery", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_RepeatInterval {
            get {
                return ResourceManager.GetString("RecurrenceEditor_RepeatInterval", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Second {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Second", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryDay {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryDay", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryMonth {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryMonth", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryOn {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryOn", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryRepeat {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryRepeat", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryTimes {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryTimes", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryUntil {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryUntil", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryWeek {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryWeek", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryYear {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryYear", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Third {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Third", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Until {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Until", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Weekly {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Weekly", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Weeks {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Weeks", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_YearExpander {
            get {
                return ResourceManager.GetString("RecurrenceEditor_YearExpander", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Yearly {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Yearly", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Years {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Years", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Align {
            get {
                return ResourceManager.GetString("RichTextEditor_Align", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Alignments {
            get {
                return ResourceManager.GetString("RichTextEditor_Alignments", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownCenter {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownCenter", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownJustify {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownJustify", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownLeft {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownLeft", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownRight {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownRight", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlternateHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_AlternateHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AltText {
            get {
                return ResourceManager.GetString("RichTextEditor_AltText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BackgroundColor {
            get {
                return ResourceManager.GetString("RichTextEditor_BackgroundColor", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Bold {
            get {
                return ResourceManager.GetString("RichTextEditor_Bold", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Browse {
            get {
                return ResourceManager.GetString("RichTextEditor_Browse", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListCircle {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListCircle", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListDisc {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListDisc", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListNone {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListNone", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListSquare {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListSquare", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Caption {
            get {
                return ResourceManager.GetString("RichTextEditor_Caption", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Cellpadding {
            get {
                return ResourceManager.GetString("RichTextEditor_Cellpadding", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Cellspacing {
            get {
                return ResourceManager.GetString("RichTextEditor_Cellspacing", resourceCulture);
            }
        }
        
        public static string RichTextEditor_CleanFormat {
            get {
                return ResourceManager.GetString("RichTextEditor_CleanFormat", resourceCulture);
            }
        }

        public static string RichTextEditor_ClearAll {
            get {
                return ResourceManager.GetString("RichTextEditor_ClearAll", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ClearFormat {
            get {
                return ResourceManager.GetString("RichTextEditor_ClearFormat", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Columns {
            get {
                return ResourceManager.GetString("RichTextEditor_Columns", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Copy {
            get {
                return ResourceManager.GetString("RichTextEditor_Copy", resourceCulture);
            }
        }
        
        public static string RichTextEditor_CreateLink {
            get {
                return ResourceManager.GetString("RichTextEditor_CreateLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_CreateTable {
            get {
                return ResourceManager.GetString("RichTextEditor_CreateTable", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Cut {
            get {
                return ResourceManager.GetString("RichTextEditor_Cut", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DeleteColumn {
            get {
                return ResourceManager.GetString("RichTextEditor_DeleteColumn", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DeleteRow {
            get {
                return ResourceManager.GetString("RichTextEditor_DeleteRow", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DialogCancel {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogCancel", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DialogInsert {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogInsert", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DialogUpdate {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogUpdate", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Dimension {
            get {
                return ResourceManager.GetString("RichTextEditor_Dimension", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Display {
            get {
                return ResourceManager.GetString("RichTextEditor_Display", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EditImageHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_EditImageHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EditLink {
            get {
                return ResourceManager.GetString("RichTextEditor_EditLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontColor {
            get {
                return ResourceManager.GetString("RichTextEditor_FontColor", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontName {
            get {
                return ResourceManager.GetString("RichTextEditor_FontName", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameArial {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameArial", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameGeorgia {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameGeorgia", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameImpact {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameImpact", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameSegoeUI {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameSegoeUI", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameTahoma {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameTahoma", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameTimesNewRoman {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameTimesNewRoman", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameVerdana {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameVerdana", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontSize {
            get {
                return ResourceManager.GetString("RichTextEditor_FontSize", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Formats {
            get {
                return ResourceManager.GetString("RichTextEditor_Formats", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownCode {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownCode", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownHeading1 {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownHeading1", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownHeading2 {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownHeading2", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownHeading3 {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownHeading3", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownHeading4 {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownHeading4", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownHeading5 {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownHeading5", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownHeading6 {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownHeading6", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownParagraph {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownParagraph", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FormatsDropDownQuotation {
            get {
                return ResourceManager.GetString("RichTextEditor_FormatsDropDownQuotation", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Fullscreen {
            get {
                return ResourceManager.GetString("RichTextEditor_Fullscreen", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Image {
            get {
                return ResourceManager.GetString("RichTextEditor_Image", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageAlternateText {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageAlternateText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageCaption {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageCaption", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageDeviceUploadMessage {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageDeviceUploadMessage", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageDisplayDropDownBreak {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageDisplayDropDownBreak", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageDisplayDropDownInline {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageDisplayDropDownInline", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageHeight {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageHeight", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageInsertLinkHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageInsertLinkHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageLinkHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageLinkHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageSizeHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageSizeHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageUploadMessage {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageUploadMessage", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageUrl {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageUrl", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ImageWidth {
            get {
                return ResourceManager.GetString("RichTextEditor_ImageWidth", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Indent {
            get {
                return ResourceManager.GetString("RichTextEditor_Indent", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertCode {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertCode", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertColumnLeft {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertColumnLeft", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertColumnRight {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertColumnRight", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertLink {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertRowAfter {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertRowAfter", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertRowBefore {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertRowBefore", resourceCulture);
            }
        }
        
        public static string RichTextEditor_InsertTableBtn {
            get {
                return ResourceManager.GetString("RichTextEditor_InsertTableBtn", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Italic {
            get {
                return ResourceManager.GetString("RichTextEditor_Italic", resourceCulture);
            }
        }
        
        public static string RichTextEditor_JustifyCenter {
            get {
                return ResourceManager.GetString("RichTextEditor_JustifyCenter", resourceCulture);
            }
        }
        
        public static string RichTextEditor_JustifyFull {
            get {
                return ResourceManager.GetString("RichTextEditor_JustifyFull", resourceCulture);
            }
        }
        
        public static string RichTextEditor_JustifyLeft {
            get {
                return ResourceManager.GetString("RichTextEditor_JustifyLeft", resourceCulture);
            }
        }
        
        public static string RichTextEditor_JustifyRight {
            get {
                return ResourceManager.GetString("RichTextEditor_JustifyRight", resourceCulture);
            }
        }
        
        public static string RichTextEditor_KeepFormat {
            get {
                return ResourceManager.GetString("RichTextEditor_KeepFormat", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkOpenInNewWindow {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkOpenInNewWindow", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkText {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkTitle {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkTitle", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkTooltipLabel {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkTooltipLabel", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkUrl {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkUrl", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LinkWebUrl {
            get {
                return ResourceManager.GetString("RichTextEditor_LinkWebUrl", resourceCulture);
            }
        }
        
        public static string RichTextEditor_LowerCase {
            get {
                return ResourceManager.GetString("RichTextEditor_LowerCase", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Maximize {
            get {
                return ResourceManager.GetString("RichTextEditor_Maximize", resourceCulture);
            }
        }
        
        public static string RichTextEditor_MdImageLink {
            get {
                return ResourceManager.GetString("RichTextEditor_MdImageLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Minimize {
            get {
                return ResourceManager.GetString("RichTextEditor_Minimize", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListLowerAlpha {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListLowerAlpha", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListLowerGreek {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListLowerGreek", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListLowerRoman {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListLowerRoman", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListNone {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListNone", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListNumber {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListNumber", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListUpperAlpha {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListUpperAlpha", resourceCulture);
            }
        }
        
        public static string RichTextEditor_NumberFormatListUpperRoman {
            get {
                return ResourceManager.GetString("RichTextEditor_NumberFormatListUpperRoman", resourceCulture);
            }
        }
        
        public static string RichTextEditor_OpenLink {
            get {
                return ResourceManager.GetString("RichTextEditor_OpenLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_OrderedList {
            get {
                return ResourceManager.GetString("RichTextEditor_OrderedList", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Outdent {
            get {
                return ResourceManager.GetString("RichTextEditor_Outdent", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Paste {
            get {
                return ResourceManager.GetString("RichTextEditor_Paste", resourceCulture);
            }
        }
        
        public static string RichTextEditor_PasteDialogCancel {
            get {
                return ResourceManager.GetString("RichTextEditor_PasteDialogCancel", resourceCulture);
            }
        }
        
        public static string RichTextEditor_PasteDialogOk {
            get {
                return ResourceManager.GetString("RichTextEditor_PasteDialogOk", resourceCulture);
            }
        }
        
        public static string RichTextEditor_PasteFormat {
            get {
                return ResourceManager.GetString("RichTextEditor_PasteFormat", resourceCulture);
            }
        }
        
        public static string RichTextEditor_PasteFormatContent {
            get {
                return ResourceManager.GetString("RichTextEditor_PasteFormatContent", resourceCulture);
            }
        }
        
        public static string RichTextEditor_PlainText {
            get {
                return ResourceManager.GetString("RichTextEditor_PlainText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Preview {
            get {
                return ResourceManager.GetString("RichTextEditor_Preview", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Print {
            get {
                return ResourceManager.GetString("RichTextEditor_Print", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Redo {
            get {
                return ResourceManager.GetString("RichTextEditor_Redo", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Remove {
            get {
                return ResourceManager.GetString("RichTextEditor_Remove", resourceCulture);
            }
        }
        
        public static string RichTextEditor_RemoveLink {
            get {
                return ResourceManager.GetString("RichTextEditor_RemoveLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_RemoveTable {
            get {
                return ResourceManager.GetString("RichTextEditor_RemoveTable", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Replace {
            get {
                return ResourceManager.GetString("RichTextEditor_Replace", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Rows {
            get {
                return ResourceManager.GetString("RichTextEditor_Rows", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Sourcecode {
            get {
                return ResourceManager.GetString("RichTextEditor_Sourcecode", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Strikethrough {
            get {
                return ResourceManager.GetString("RichTextEditor_Strikethrough", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Styles {
            get {
                return ResourceManager.GetString("RichTextEditor_Styles", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Subscript {
            get {
                return ResourceManager.GetString("RichTextEditor_Subscript", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Superscript {
            get {
                return ResourceManager.GetString("RichTextEditor_Superscript", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableCellBackground {
            get {
                return ResourceManager.GetString("RichTextEditor_TableCellBackground", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableCellHorizontalAlign {
            get {
                return ResourceManager.GetString("RichTextEditor_TableCellHorizontalAlign", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableCellVerticalAlign {
            get {
                return ResourceManager.GetString("RichTextEditor_TableCellVerticalAlign", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableColText {
            get {
                return ResourceManager.GetString("RichTextEditor_TableColText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableColumns {
            get {
                return ResourceManager.GetString("RichTextEditor_TableColumns", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableDialogHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_TableDialogHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableEditHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_TableEditHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableEditProperties {
            get {
                return ResourceManager.GetString("RichTextEditor_TableEditProperties", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_TableHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableHeadingText {
            get {
                return ResourceManager.GetString("RichTextEditor_TableHeadingText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableInsertColumnDropDownDelete {
            get {
                return ResourceManager.GetString("RichTextEditor_TableInsertColumnDropDownDelete", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableInsertColumnDropDownLeft {
            get {
                return ResourceManager.GetString("RichTextEditor_TableInsertColumnDropDownLeft", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableInsertColumnDropDownRight {
            get {
                return ResourceManager.GetString("RichTextEditor_TableInsertColumnDropDownRight", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableInsertRowDropDownAfter {
            get {
                return ResourceManager.GetString("RichTextEditor_TableInsertRowDropDownAfter", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableInsertRowDropDownBefore {
            get {
                return ResourceManager.GetString("RichTextEditor_TableInsertRowDropDownBefore", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableInsertRowDropDownDelete {
            get {
                return ResourceManager.GetString("RichTextEditor_TableInsertRowDropDownDelete", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableRemove {
            get {
                return ResourceManager.GetString("RichTextEditor_TableRemove", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableRows {
            get {
                return ResourceManager.GetString("RichTextEditor_TableRows", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableStylesDropDownAlternateRows {
            get {
                return ResourceManager.GetString("RichTextEditor_TableStylesDropDownAlternateRows", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableStylesDropDownDashedBorder {
            get {
                return ResourceManager.GetString("RichTextEditor_TableStylesDropDownDashedBorder", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableVerticalAlignDropDownBottom {
            get {
                return ResourceManager.GetString("RichTextEditor_TableVerticalAlignDropDownBottom", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableVerticalAlignDropDownMiddle {
            get {
                return ResourceManager.GetString("RichTextEditor_TableVerticalAlignDropDownMiddle", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableVerticalAlignDropDownTop {
            get {
                return ResourceManager.GetString("RichTextEditor_TableVerticalAlignDropDownTop", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TableWidth {
            get {
                return ResourceManager.GetString("RichTextEditor_TableWidth", resourceCulture);
            }
        }
        
        public static string RichTextEditor_TextPlaceholder {
            get {
                return ResourceManager.GetString("RichTextEditor_TextPlaceholder", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Underline {
            get {
                return ResourceManager.GetString("RichTextEditor_Underline", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Undo {
            get {
                return ResourceManager.GetString("RichTextEditor_Undo", resourceCulture);
            }
        }
        
        public static string RichTextEditor_UnorderedList {
            get {
                return ResourceManager.GetString("RichTextEditor_UnorderedList", resourceCulture);
            }
        }
        
        public static string RichTextEditor_UpperCase {
            get {
                return ResourceManager.GetString("RichTextEditor_UpperCase", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Viewside {
            get {
                return ResourceManager.GetString("RichTextEditor_Viewside", resourceCulture);
            }
        }
        
        public static string Schedule_AddTitle {
            get {
                return ResourceManager.GetString("Schedule_AddTitle", resourceCulture);
            }
        }
        
        public static string Schedule_Agenda {
            get {
                return ResourceManager.GetString("Schedule_Agenda", resourceCulture);
            }
        }
        
        public static string Schedule_Alert {
            get {
                return ResourceManager.GetString("Schedule_Alert", resourceCulture);
            }
        }
        
        public static string Schedule_AllDay {
            get {
                return ResourceManager.GetString("Schedule_AllDay", resourceCulture);
            }
        }
        
        public static string Schedule_BeginFrom {
            get {
                return ResourceManager.GetString("Schedule_BeginFrom", resourceCulture);
            }
        }
        
        public static string Schedule_BlockAlert {
            get {
                return ResourceManager.GetString("Schedule_BlockAlert", resourceCulture);
            }
        }
        
        public static string Schedule_Cancel {
            get {
                return ResourceManager.GetString("Schedule_Cancel", resourceCulture);
            }
        }
        
        public static string Schedule_CancelButton {
            get {
                return ResourceManager.GetString("Schedule_CancelButton", resourceCulture);
            }
        }
        
        public static string Schedule_Close {
            get {
                return ResourceManager.GetString("Schedule_Close", resourceCulture);
            }
        }
        
        public static string Schedule_CreateError {
            get {
                return ResourceManager.GetString("Schedule_CreateError", resourceCulture);
            }
        }
    }
}
