using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace EldeLin.Blazor.Shared.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public partial class SfResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal SfResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if ((SfResources.resourceMan == null))
                {
                    ResourceManager temp = new ResourceManager("EldeLin.Blazor.Shared.Resources.SfResources", typeof(SfResources).Assembly);
                    SfResources.resourceMan = temp;
                }
                return SfResources.resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return SfResources.resourceCulture;
            }
            set
            {
                SfResources.resourceCulture = value;
            }
        }

        public static string AutoComplete_ActionFailureTemplate { get { return ResourceManager.GetString("AutoComplete_ActionFailureTemplate", resourceCulture); } }
        public static string AutoComplete_NoRecordsTemplate { get { return ResourceManager.GetString("AutoComplete_NoRecordsTemplate", resourceCulture); } }
        public static string Calendar_Today { get { return ResourceManager.GetString("Calendar_Today", resourceCulture); } }
        public static string Carousel_NextSlide { get { return ResourceManager.GetString("Carousel_NextSlide", resourceCulture); } }
        public static string Carousel_Of { get { return ResourceManager.GetString("Carousel_Of", resourceCulture); } }
        public static string Carousel_PauseSlide { get { return ResourceManager.GetString("Carousel_PauseSlide", resourceCulture); } }
        public static string Carousel_PlaySlide { get { return ResourceManager.GetString("Carousel_PlaySlide", resourceCulture); } }
        public static string Carousel_PreviousSlide { get { return ResourceManager.GetString("Carousel_PreviousSlide", resourceCulture); } }
        public static string Carousel_Slide { get { return ResourceManager.GetString("Carousel_Slide", resourceCulture); } }
        public static string Carousel_SlideShow { get { return ResourceManager.GetString("Carousel_SlideShow", resourceCulture); } }
        public static string Chart_Pan { get { return ResourceManager.GetString("Chart_Pan", resourceCulture); } }
        public static string Chart_Reset { get { return ResourceManager.GetString("Chart_Reset", resourceCulture); } }
        public static string Chart_ResetZoom { get { return ResourceManager.GetString("Chart_ResetZoom", resourceCulture); } }
        public static string Chart_Zoom { get { return ResourceManager.GetString("Chart_Zoom", resourceCulture); } }
        public static string Chart_ZoomIn { get { return ResourceManager.GetString("Chart_ZoomIn", resourceCulture); } }
        public static string Chart_ZoomOut { get { return ResourceManager.GetString("Chart_ZoomOut", resourceCulture); } }
        public static string ColorPicker_Apply { get { return ResourceManager.GetString("ColorPicker_Apply", resourceCulture); } }
        public static string ColorPicker_Cancel { get { return ResourceManager.GetString("ColorPicker_Cancel", resourceCulture); } }
        public static string ColorPicker_ModeSwitcher { get { return ResourceManager.GetString("ColorPicker_ModeSwitcher", resourceCulture); } }
        public static string ComboBox_ActionFailureTemplate { get { return ResourceManager.GetString("ComboBox_ActionFailureTemplate", resourceCulture); } }
        public static string ComboBox_NoRecordsTemplate { get { return ResourceManager.GetString("ComboBox_NoRecordsTemplate", resourceCulture); } }
        public static string DatePicker_Placeholder { get { return ResourceManager.GetString("DatePicker_Placeholder", resourceCulture); } }
        public static string DatePicker_Today { get { return ResourceManager.GetString("DatePicker_Today", resourceCulture); } }
        public static string DateRangePicker_ApplyText { get { return ResourceManager.GetString("DateRangePicker_ApplyText", resourceCulture); } }
        public static string DateRangePicker_CancelText { get { return ResourceManager.GetString("DateRangePicker_CancelText", resourceCulture); } }
        public static string DateRangePicker_CustomRange { get { return ResourceManager.GetString("DateRangePicker_CustomRange", resourceCulture); } }
        public static string DateRangePicker_Days { get { return ResourceManager.GetString("DateRangePicker_Days", resourceCulture); } }
        public static string DateRangePicker_EndLabel { get { return ResourceManager.GetString("DateRangePicker_EndLabel", resourceCulture); } }
        public static string DateRangePicker_Placeholder { get { return ResourceManager.GetString("DateRangePicker_Placeholder", resourceCulture); } }
        public static string DateRangePicker_SelectedDays { get { return ResourceManager.GetString("DateRangePicker_SelectedDays", resourceCulture); } }
        public static string DateRangePicker_StartLabel { get { return ResourceManager.GetString("DateRangePicker_StartLabel", resourceCulture); } }
        public static string DateTimePicker_Placeholder { get { return ResourceManager.GetString("DateTimePicker_Placeholder", resourceCulture); } }
        public static string DateTimePicker_Today { get { return ResourceManager.GetString("DateTimePicker_Today", resourceCulture); } }
        public static string Diagram_BringToFront { get { return ResourceManager.GetString("Diagram_BringToFront", resourceCulture); } }
        public static string Diagram_Copy { get { return ResourceManager.GetString("Diagram_Copy", resourceCulture); } }
        public static string Diagram_Cut { get { return ResourceManager.GetString("Diagram_Cut", resourceCulture); } }
        public static string Diagram_Group { get { return ResourceManager.GetString("Diagram_Group", resourceCulture); } }
        public static string Diagram_Grouping { get { return ResourceManager.GetString("Diagram_Grouping", resourceCulture); } }
        public static string Diagram_MoveForward { get { return ResourceManager.GetString("Diagram_MoveForward", resourceCulture); } }
        public static string Diagram_Order { get { return ResourceManager.GetString("Diagram_Order", resourceCulture); } }
        public static string Diagram_Paste { get { return ResourceManager.GetString("Diagram_Paste", resourceCulture); } }
        public static string Diagram_Redo { get { return ResourceManager.GetString("Diagram_Redo", resourceCulture); } }
        public static string Diagram_SelectAll { get { return ResourceManager.GetString("Diagram_SelectAll", resourceCulture); } }
        public static string Diagram_SendBackward { get { return ResourceManager.GetString("Diagram_SendBackward", resourceCulture); } }
        public static string Diagram_SendToBack { get { return ResourceManager.GetString("Diagram_SendToBack", resourceCulture); } }
        public static string Diagram_Undo { get { return ResourceManager.GetString("Diagram_Undo", resourceCulture); } }
        public static string Diagram_UnGroup { get { return ResourceManager.GetString("Diagram_UnGroup", resourceCulture); } }
        public static string DiagramComponent_H { get { return ResourceManager.GetString("DiagramComponent_H", resourceCulture); } }
        public static string DiagramComponent_W { get { return ResourceManager.GetString("DiagramComponent_W", resourceCulture); } }
        public static string DiagramComponent_X { get { return ResourceManager.GetString("DiagramComponent_X", resourceCulture); } }
        public static string DiagramComponent_Y { get { return ResourceManager.GetString("DiagramComponent_Y", resourceCulture); } }
        public static string Dialog_Cancel { get { return ResourceManager.GetString("Dialog_Cancel", resourceCulture); } }
        public static string Dialog_Close { get { return ResourceManager.GetString("Dialog_Close", resourceCulture); } }
        public static string Dialog_OK { get { return ResourceManager.GetString("Dialog_OK", resourceCulture); } }
        public static string DocumentEditor_A3 { get { return ResourceManager.GetString("DocumentEditor_A3", resourceCulture); } }
        public static string DocumentEditor_A4 { get { return ResourceManager.GetString("DocumentEditor_A4", resourceCulture); } }
        public static string DocumentEditor_A5 { get { return ResourceManager.GetString("DocumentEditor_A5", resourceCulture); } }
        public static string DocumentEditor_Accept { get { return ResourceManager.GetString("DocumentEditor_Accept", resourceCulture); } }
        public static string DocumentEditor_AcceptAll { get { return ResourceManager.GetString("DocumentEditor_AcceptAll", resourceCulture); } }
        public static string DocumentEditor_AcceptChanges { get { return ResourceManager.GetString("DocumentEditor_AcceptChanges", resourceCulture); } }
        public static string DocumentEditor_Add { get { return ResourceManager.GetString("DocumentEditor_Add", resourceCulture); } }
        public static string DocumentEditor_ADDButton { get { return ResourceManager.GetString("DocumentEditor_ADDButton", resourceCulture); } }
        public static string DocumentEditor_AddHeadings { get { return ResourceManager.GetString("DocumentEditor_AddHeadings", resourceCulture); } }
        public static string DocumentEditor_Address { get { return ResourceManager.GetString("DocumentEditor_Address", resourceCulture); } }
        public static string DocumentEditor_AddToDictionary { get { return ResourceManager.GetString("DocumentEditor_AddToDictionary", resourceCulture); } }
        public static string DocumentEditor_AddUsers { get { return ResourceManager.GetString("DocumentEditor_AddUsers", resourceCulture); } }
        public static string DocumentEditor_After { get { return ResourceManager.GetString("DocumentEditor_After", resourceCulture); } }
        public static string DocumentEditor_AfterText { get { return ResourceManager.GetString("DocumentEditor_AfterText", resourceCulture); } }
        public static string DocumentEditor_AlignedAt { get { return ResourceManager.GetString("DocumentEditor_AlignedAt", resourceCulture); } }
        public static string DocumentEditor_Alignment { get { return ResourceManager.GetString("DocumentEditor_Alignment", resourceCulture); } }
        public static string DocumentEditor_All { get { return ResourceManager.GetString("DocumentEditor_All", resourceCulture); } }
        public static string DocumentEditor_AllDone { get { return ResourceManager.GetString("DocumentEditor_AllDone", resourceCulture); } }
        public static string DocumentEditor_AllowFormatting { get { return ResourceManager.GetString("DocumentEditor_AllowFormatting", resourceCulture); } }
        public static string DocumentEditor_AllowRowToBreakAcrossPages { get { return ResourceManager.GetString("DocumentEditor_AllowRowToBreakAcrossPages", resourceCulture); } }
        public static string DocumentEditor_AllowSpacingBetweenCells { get { return ResourceManager.GetString("DocumentEditor_AllowSpacingBetweenCells", resourceCulture); } }
        public static string DocumentEditor_ApplyTo { get { return ResourceManager.GetString("DocumentEditor_ApplyTo", resourceCulture); } }
        public static string DocumentEditor_Arabic { get { return ResourceManager.GetString("DocumentEditor_Arabic", resourceCulture); } }
        public static string DocumentEditor_At { get { return ResourceManager.GetString("DocumentEditor_At", resourceCulture); } }
        public static string DocumentEditor_AtLeast { get { return ResourceManager.GetString("DocumentEditor_AtLeast", resourceCulture); } }
        public static string DocumentEditor_Auto { get { return ResourceManager.GetString("DocumentEditor_Auto", resourceCulture); } }
        public static string DocumentEditor_AutoFit { get { return ResourceManager.GetString("DocumentEditor_AutoFit", resourceCulture); } }
        public static string DocumentEditor_AutoFitToContents { get { return ResourceManager.GetString("DocumentEditor_AutoFitToContents", resourceCulture); } }
        public static string DocumentEditor_AutoFitToWindow { get { return ResourceManager.GetString("DocumentEditor_AutoFitToWindow", resourceCulture); } }
        public static string DocumentEditor_AvailableStyles { get { return ResourceManager.GetString("DocumentEditor_AvailableStyles", resourceCulture); } }
        public static string DocumentEditor_B4 { get { return ResourceManager.GetString("DocumentEditor_B4", resourceCulture); } }
        public static string DocumentEditor_B5 { get { return ResourceManager.GetString("DocumentEditor_B5", resourceCulture); } }
        public static string DocumentEditor_Before { get { return ResourceManager.GetString("DocumentEditor_Before", resourceCulture); } }
        public static string DocumentEditor_BeforeText { get { return ResourceManager.GetString("DocumentEditor_BeforeText", resourceCulture); } }
        public static string DocumentEditor_Bold { get { return ResourceManager.GetString("DocumentEditor_Bold", resourceCulture); } }
        public static string DocumentEditor_Bookmark { get { return ResourceManager.GetString("DocumentEditor_Bookmark", resourceCulture); } }
        public static string DocumentEditor_BookmarkName { get { return ResourceManager.GetString("DocumentEditor_BookmarkName", resourceCulture); } }
        public static string DocumentEditor_Borders { get { return ResourceManager.GetString("DocumentEditor_Borders", resourceCulture); } }
        public static string DocumentEditor_BordersAndShading { get { return ResourceManager.GetString("DocumentEditor_BordersAndShading", resourceCulture); } }
        public static string DocumentEditor_Bottom { get { return ResourceManager.GetString("DocumentEditor_Bottom", resourceCulture); } }
        public static string DocumentEditor_Box { get { return ResourceManager.GetString("DocumentEditor_Box", resourceCulture); } }
        public static string DocumentEditor_BuildTableOfContentsFrom { get { return ResourceManager.GetString("DocumentEditor_BuildTableOfContentsFrom", resourceCulture); } }
        public static string DocumentEditor_Bullet { get { return ResourceManager.GetString("DocumentEditor_Bullet", resourceCulture); } }
        public static string DocumentEditor_Bullets { get { return ResourceManager.GetString("DocumentEditor_Bullets", resourceCulture); } }
        public static string DocumentEditor_By { get { return ResourceManager.GetString("DocumentEditor_By", resourceCulture); } }
        public static string DocumentEditor_Cancel { get { return ResourceManager.GetString("DocumentEditor_Cancel", resourceCulture); } }
        public static string DocumentEditor_Cell { get { return ResourceManager.GetString("DocumentEditor_Cell", resourceCulture); } }
        public static string DocumentEditor_CellMargins { get { return ResourceManager.GetString("DocumentEditor_CellMargins", resourceCulture); } }
        public static string DocumentEditor_CellOptions { get { return ResourceManager.GetString("DocumentEditor_CellOptions", resourceCulture); } }
        public static string DocumentEditor_Center { get { return ResourceManager.GetString("DocumentEditor_Center", resourceCulture); } }
        public static string DocumentEditor_Change { get { return ResourceManager.GetString("DocumentEditor_Change", resourceCulture); } }
        public static string DocumentEditor_ChangeAll { get { return ResourceManager.GetString("DocumentEditor_ChangeAll", resourceCulture); } }
        public static string DocumentEditor_Changes { get { return ResourceManager.GetString("DocumentEditor_Changes", resourceCulture); } }
        public static string DocumentEditor_Character { get { return ResourceManager.GetString("DocumentEditor_Character", resourceCulture); } }
        public static string DocumentEditor_CheckBoxEnabled { get { return ResourceManager.GetString("DocumentEditor_CheckBoxEnabled", resourceCulture); } }
        public static string DocumentEditor_CheckBoxFormField { get { return ResourceManager.GetString("DocumentEditor_CheckBoxFormField", resourceCulture); } }
        public static string DocumentEditor_CheckBoxSize { get { return ResourceManager.GetString("DocumentEditor_CheckBoxSize", resourceCulture); } }
        public static string DocumentEditor_Checked { get { return ResourceManager.GetString("DocumentEditor_Checked", resourceCulture); } }
        public static string DocumentEditor_ChooseLevelToModify { get { return ResourceManager.GetString("DocumentEditor_ChooseLevelToModify", resourceCulture); } }
        public static string DocumentEditor_ClickToFollowLink { get { return ResourceManager.GetString("DocumentEditor_ClickToFollowLink", resourceCulture); } }
        public static string DocumentEditor_ClickToSeeThisComment { get { return ResourceManager.GetString("DocumentEditor_ClickToSeeThisComment", resourceCulture); } }
        public static string DocumentEditor_Close { get { return ResourceManager.GetString("DocumentEditor_Close", resourceCulture); } }
        public static string DocumentEditor_Color { get { return ResourceManager.GetString("DocumentEditor_Color", resourceCulture); } }
        public static string DocumentEditor_ColumnRange { get { return ResourceManager.GetString("DocumentEditor_ColumnRange", resourceCulture); } }
        public static string DocumentEditor_Comments { get { return ResourceManager.GetString("DocumentEditor_Comments", resourceCulture); } }
        public static string DocumentEditor_CommentsOnly { get { return ResourceManager.GetString("DocumentEditor_CommentsOnly", resourceCulture); } }
        public static string DocumentEditor_ContextualSpacing { get { return ResourceManager.GetString("DocumentEditor_ContextualSpacing", resourceCulture); } }
        public static string DocumentEditor_ContinueNumbering { get { return ResourceManager.GetString("DocumentEditor_ContinueNumbering", resourceCulture); } }
        public static string DocumentEditor_Copy { get { return ResourceManager.GetString("DocumentEditor_Copy", resourceCulture); } }
        public static string DocumentEditor_CopyHyperlink { get { return ResourceManager.GetString("DocumentEditor_CopyHyperlink", resourceCulture); } }
        public static string DocumentEditor_CreateNewStyle { get { return ResourceManager.GetString("DocumentEditor_CreateNewStyle", resourceCulture); } }
        public static string DocumentEditor_Custom { get { return ResourceManager.GetString("DocumentEditor_Custom", resourceCulture); } }
        public static string DocumentEditor_CustomSize { get { return ResourceManager.GetString("DocumentEditor_CustomSize", resourceCulture); } }
        public static string DocumentEditor_Cut { get { return ResourceManager.GetString("DocumentEditor_Cut", resourceCulture); } }
        public static string DocumentEditor_DashDot { get { return ResourceManager.GetString("DocumentEditor_DashDot", resourceCulture); } }
        public static string DocumentEditor_DashDotDot { get { return ResourceManager.GetString("DocumentEditor_DashDotDot", resourceCulture); } }
        public static string DocumentEditor_DashDotStroked { get { return ResourceManager.GetString("DocumentEditor_DashDotStroked", resourceCulture); } }
        public static string DocumentEditor_DashLargeGap { get { return ResourceManager.GetString("DocumentEditor_DashLargeGap", resourceCulture); } }
        public static string DocumentEditor_DashSmallGap { get { return ResourceManager.GetString("DocumentEditor_DashSmallGap", resourceCulture); } }
        public static string DocumentEditor_Date { get { return ResourceManager.GetString("DocumentEditor_Date", resourceCulture); } }
        public static string DocumentEditor_DateFormat { get { return ResourceManager.GetString("DocumentEditor_DateFormat", resourceCulture); } }
        public static string DocumentEditor_DefaultCellMargins { get { return ResourceManager.GetString("DocumentEditor_DefaultCellMargins", resourceCulture); } }
        public static string DocumentEditor_DefaultCellSpacing { get { return ResourceManager.GetString("DocumentEditor_DefaultCellSpacing", resourceCulture); } }
        public static string DocumentEditor_DefaultDate { get { return ResourceManager.GetString("DocumentEditor_DefaultDate", resourceCulture); } }
        public static string DocumentEditor_DefaultNumber { get { return ResourceManager.GetString("DocumentEditor_DefaultNumber", resourceCulture); } }
        public static string DocumentEditor_DefaultText { get { return ResourceManager.GetString("DocumentEditor_DefaultText", resourceCulture); } }
        public static string DocumentEditor_DefaultValue { get { return ResourceManager.GetString("DocumentEditor_DefaultValue", resourceCulture); } }
        public static string DocumentEditor_DefineNewMultilevelList { get { return ResourceManager.GetString("DocumentEditor_DefineNewMultilevelList", resourceCulture); } }
        public static string DocumentEditor_Delete { get { return ResourceManager.GetString("DocumentEditor_Delete", resourceCulture); } }
        public static string DocumentEditor_DeleteColumn { get { return ResourceManager.GetString("DocumentEditor_DeleteColumn", resourceCulture); } }
        public static string DocumentEditor_Deleted { get { return ResourceManager.GetString("DocumentEditor_Deleted", resourceCulture); } }
        public static string DocumentEditor_DeleteRow { get { return ResourceManager.GetString("DocumentEditor_DeleteRow", resourceCulture); } }
        public static string DocumentEditor_DeleteTable { get { return ResourceManager.GetString("DocumentEditor_DeleteTable", resourceCulture); } }
        public static string DocumentEditor_DestinationFormat { get { return ResourceManager.GetString("DocumentEditor_DestinationFormat", resourceCulture); } }
        public static string DocumentEditor_DifferentFirstPage { get { return ResourceManager.GetString("DocumentEditor_DifferentFirstPage", resourceCulture); } }
        public static string DocumentEditor_DifferentOddAndEven { get { return ResourceManager.GetString("DocumentEditor_DifferentOddAndEven", resourceCulture); } }
        public static string DocumentEditor_Direction { get { return ResourceManager.GetString("DocumentEditor_Direction", resourceCulture); } }
        public static string DocumentEditor_DiscardComment { get { return ResourceManager.GetString("DocumentEditor_DiscardComment", resourceCulture); } }
        public static string DocumentEditor_Dot { get { return ResourceManager.GetString("DocumentEditor_Dot", resourceCulture); } }
        public static string DocumentEditor_DoubleStrikethrough { get { return ResourceManager.GetString("DocumentEditor_DoubleStrikethrough", resourceCulture); } }
        public static string DocumentEditor_DoubleWavy { get { return ResourceManager.GetString("DocumentEditor_DoubleWavy", resourceCulture); } }
        public static string DocumentEditor_DropDownEnabled { get { return ResourceManager.GetString("DocumentEditor_DropDownEnabled", resourceCulture); } }
        public static string DocumentEditor_DropDownFormField { get { return ResourceManager.GetString("DocumentEditor_DropDownFormField", resourceCulture); } }
        public static string DocumentEditor_DropDownItems { get { return ResourceManager.GetString("DocumentEditor_DropDownItems", resourceCulture); } }
        public static string DocumentEditor_Edit { get { return ResourceManager.GetString("DocumentEditor_Edit", resourceCulture); } }
        public static string DocumentEditor_EditField { get { return ResourceManager.GetString("DocumentEditor_EditField", resourceCulture); } }
        public static string DocumentEditor_EditHyperlink { get { return ResourceManager.GetString("DocumentEditor_EditHyperlink", resourceCulture); } }
        public static string DocumentEditor_EditingRestrictions { get { return ResourceManager.GetString("DocumentEditor_EditingRestrictions", resourceCulture); } }
        public static string DocumentEditor_Effects { get { return ResourceManager.GetString("DocumentEditor_Effects", resourceCulture); } }
        public static string DocumentEditor_Emboss3D { get { return ResourceManager.GetString("DocumentEditor_Emboss3D", resourceCulture); } }
        public static string DocumentEditor_EnforcingProtection { get { return ResourceManager.GetString("DocumentEditor_EnforcingProtection", resourceCulture); } }
        public static string DocumentEditor_Engrave3D { get { return ResourceManager.GetString("DocumentEditor_Engrave3D", resourceCulture); } }
        public static string DocumentEditor_EnterFormattingForNumber { get { return ResourceManager.GetString("DocumentEditor_EnterFormattingForNumber", resourceCulture); } }
        public static string DocumentEditor_EnterNewPassword { get { return ResourceManager.GetString("DocumentEditor_EnterNewPassword", resourceCulture); } }
        public static string DocumentEditor_EnterUser { get { return ResourceManager.GetString("DocumentEditor_EnterUser", resourceCulture); } }
        public static string DocumentEditor_ErrorInEstablishingConnectionWithWebServer { get { return ResourceManager.GetString("DocumentEditor_ErrorInEstablishingConnectionWithWebServer", resourceCulture); } }
        public static string DocumentEditor_Everyone { get { return ResourceManager.GetString("DocumentEditor_Everyone", resourceCulture); } }
        public static string DocumentEditor_Exactly { get { return ResourceManager.GetString("DocumentEditor_Exactly", resourceCulture); } }
        public static string DocumentEditor_ExceptionsOptional { get { return ResourceManager.GetString("DocumentEditor_ExceptionsOptional", resourceCulture); } }
        public static string DocumentEditor_Executive { get { return ResourceManager.GetString("DocumentEditor_Executive", resourceCulture); } }
        public static string DocumentEditor_FieldSettings { get { return ResourceManager.GetString("DocumentEditor_FieldSettings", resourceCulture); } }
        public static string DocumentEditor_FileName { get { return ResourceManager.GetString("DocumentEditor_FileName", resourceCulture); } }
        public static string DocumentEditor_Fill { get { return ResourceManager.GetString("DocumentEditor_Fill", resourceCulture); } }
        public static string DocumentEditor_FillInEnabled { get { return ResourceManager.GetString("DocumentEditor_FillInEnabled", resourceCulture); } }
        public static string DocumentEditor_Find { get { return ResourceManager.GetString("DocumentEditor_Find", resourceCulture); } }
        public static string DocumentEditor_FindNextRegionICanEdit { get { return ResourceManager.GetString("DocumentEditor_FindNextRegionICanEdit", resourceCulture); } }
        public static string DocumentEditor_FirstCapital { get { return ResourceManager.GetString("DocumentEditor_FirstCapital", resourceCulture); } }
        public static string DocumentEditor_FirstLine { get { return ResourceManager.GetString("DocumentEditor_FirstLine", resourceCulture); } }
        public static string DocumentEditor_FixedColumnWidth { get { return ResourceManager.GetString("DocumentEditor_FixedColumnWidth", resourceCulture); } }
        public static string DocumentEditor_FollowNumberWith { get { return ResourceManager.GetString("DocumentEditor_FollowNumberWith", resourceCulture); } }
        public static string DocumentEditor_Font { get { return ResourceManager.GetString("DocumentEditor_Font", resourceCulture); } }
        public static string DocumentEditor_FontColor { get { return ResourceManager.GetString("DocumentEditor_FontColor", resourceCulture); } }
        public static string DocumentEditor_FontStyle { get { return ResourceManager.GetString("DocumentEditor_FontStyle", resourceCulture); } }
        public static string DocumentEditor_Footer { get { return ResourceManager.GetString("DocumentEditor_Footer", resourceCulture); } }
        public static string DocumentEditor_ForEast { get { return ResourceManager.GetString("DocumentEditor_ForEast", resourceCulture); } }
        public static string DocumentEditor_Format { get { return ResourceManager.GetString("DocumentEditor_Format", resourceCulture); } }
        public static string DocumentEditor_Formatting { get { return ResourceManager.GetString("DocumentEditor_Formatting", resourceCulture); } }
        public static string DocumentEditor_FormattingRestrictions { get { return ResourceManager.GetString("DocumentEditor_FormattingRestrictions", resourceCulture); } }
        public static string DocumentEditor_FormatType { get { return ResourceManager.GetString("DocumentEditor_FormatType", resourceCulture); } }
        public static string DocumentEditor_FormFieldsOnly { get { return ResourceManager.GetString("DocumentEditor_FormFieldsOnly", resourceCulture); } }
        public static string DocumentEditor_FromEdge { get { return ResourceManager.GetString("DocumentEditor_FromEdge", resourceCulture); } }
        public static string DocumentEditor_General { get { return ResourceManager.GetString("DocumentEditor_General", resourceCulture); } }
        public static string DocumentEditor_GoTo { get { return ResourceManager.GetString("DocumentEditor_GoTo", resourceCulture); } }
        public static string DocumentEditor_Hanging { get { return ResourceManager.GetString("DocumentEditor_Hanging", resourceCulture); } }
        public static string DocumentEditor_Header { get { return ResourceManager.GetString("DocumentEditor_Header", resourceCulture); } }
        public static string DocumentEditor_Heading { get { return ResourceManager.GetString("DocumentEditor_Heading", resourceCulture); } }
        public static string DocumentEditor_Heading1 { get { return ResourceManager.GetString("DocumentEditor_Heading1", resourceCulture); } }
        public static string DocumentEditor_Heading2 { get { return ResourceManager.GetString("DocumentEditor_Heading2", resourceCulture); } }
    }
}
