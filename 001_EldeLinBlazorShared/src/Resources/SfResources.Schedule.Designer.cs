#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Resources {
    using System;
    
    
    public partial class SfResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Create Event.
        /// </summary>
        public static string Schedule_CreateEvent {
            get {
                return ResourceManager.GetString("Schedule_CreateEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Day.
        /// </summary>
        public static string Schedule_Day {
            get {
                return ResourceManager.GetString("Schedule_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Schedule_Delete {
            get {
                return ResourceManager.GetString("Schedule_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Schedule_DeleteButton {
            get {
                return ResourceManager.GetString("Schedule_DeleteButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this event?.
        /// </summary>
        public static string Schedule_DeleteContent {
            get {
                return ResourceManager.GetString("Schedule_DeleteContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Event.
        /// </summary>
        public static string Schedule_DeleteEvent {
            get {
                return ResourceManager.GetString("Schedule_DeleteEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple events are selected. Are you sure you want to delete the selected events?.
        /// </summary>
        public static string Schedule_DeleteMultipleContent {
            get {
                return ResourceManager.GetString("Schedule_DeleteMultipleContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Multiple Events.
        /// </summary>
        public static string Schedule_DeleteMultipleEvent {
            get {
                return ResourceManager.GetString("Schedule_DeleteMultipleEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Series.
        /// </summary>
        public static string Schedule_DeleteSeries {
            get {
                return ResourceManager.GetString("Schedule_DeleteSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Event.
        /// </summary>
        public static string Schedule_DeleteTitle {
            get {
                return ResourceManager.GetString("Schedule_DeleteTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Schedule_Description {
            get {
                return ResourceManager.GetString("Schedule_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string Schedule_Edit {
            get {
                return ResourceManager.GetString("Schedule_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are about to change this event.
        ///
        ///Would you like to change related multiple event spawned in this series?.
        /// </summary>
        public static string Schedule_EditContent {
            get {
                return ResourceManager.GetString("Schedule_EditContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Event.
        /// </summary>
        public static string Schedule_EditEvent {
            get {
                return ResourceManager.GetString("Schedule_EditEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Following Event.
        /// </summary>
        public static string Schedule_EditFollowingEvent {
            get {
                return ResourceManager.GetString("Schedule_EditFollowingEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Recurrence.
        /// </summary>
        public static string Schedule_EditRecurrence {
            get {
                return ResourceManager.GetString("Schedule_EditRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Series.
        /// </summary>
        public static string Schedule_EditSeries {
            get {
                return ResourceManager.GetString("Schedule_EditSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Event.
        /// </summary>
        public static string Schedule_EditTitle {
            get {
                return ResourceManager.GetString("Schedule_EditTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no upcoming events.
        /// </summary>
        public static string Schedule_EmptyContainer {
            get {
                return ResourceManager.GetString("Schedule_EmptyContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End.
        /// </summary>
        public static string Schedule_End {
            get {
                return ResourceManager.GetString("Schedule_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End At.
        /// </summary>
        public static string Schedule_EndAt {
            get {
                return ResourceManager.GetString("Schedule_EndAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Time.
        /// </summary>
        public static string Schedule_EndTime {
            get {
                return ResourceManager.GetString("Schedule_EndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Timezone.
        /// </summary>
        public static string Schedule_EndTimezone {
            get {
                return ResourceManager.GetString("Schedule_EndTimezone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a valid date.
        /// </summary>
        public static string Schedule_InvalidDateError {
            get {
                return ResourceManager.GetString("Schedule_InvalidDateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Schedule_Location {
            get {
                return ResourceManager.GetString("Schedule_Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Look for more.
        /// </summary>
        public static string Schedule_LookForMore {
            get {
                return ResourceManager.GetString("Schedule_LookForMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string Schedule_Month {
            get {
                return ResourceManager.GetString("Schedule_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month Agenda.
        /// </summary>
        public static string Schedule_MonthAgenda {
            get {
                return ResourceManager.GetString("Schedule_MonthAgenda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to more.
        /// </summary>
        public static string Schedule_More {
            get {
                return ResourceManager.GetString("Schedule_More", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Details.
        /// </summary>
        public static string Schedule_MoreDetails {
            get {
                return ResourceManager.GetString("Schedule_MoreDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Event.
        /// </summary>
        public static string Schedule_NewEvent {
            get {
                return ResourceManager.GetString("Schedule_NewEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        public static string Schedule_next {
            get {
                return ResourceManager.GetString("Schedule_next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string Schedule_No {
            get {
                return ResourceManager.GetString("Schedule_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No events scheduled.
        /// </summary>
        public static string Schedule_NoEvents {
            get {
                return ResourceManager.GetString("Schedule_NoEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No records available.
        /// </summary>
        public static string Schedule_NoRecords {
            get {
                return ResourceManager.GetString("Schedule_NoRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Title.
        /// </summary>
        public static string Schedule_NoTitle {
            get {
                return ResourceManager.GetString("Schedule_NoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurrence.
        /// </summary>
        public static string Schedule_Occurrence {
            get {
                return ResourceManager.GetString("Schedule_Occurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        public static string Schedule_Ok {
            get {
                return ResourceManager.GetString("Schedule_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous.
        /// </summary>
        public static string Schedule_Previous {
            get {
                return ResourceManager.GetString("Schedule_Previous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recurrence.
        /// </summary>
        public static string Schedule_Recurrence {
            get {
                return ResourceManager.GetString("Schedule_Recurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat.
        /// </summary>
        public static string Schedule_Repeat {
            get {
                return ResourceManager.GetString("Schedule_Repeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeats.
        /// </summary>
        public static string Schedule_Repeats {
            get {
                return ResourceManager.GetString("Schedule_Repeats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At same day.
        /// </summary>
        public static string Schedule_SameDayAlert {
            get {
                return ResourceManager.GetString("Schedule_SameDayAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Schedule_Save {
            get {
                return ResourceManager.GetString("Schedule_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Schedule_SaveButton {
            get {
                return ResourceManager.GetString("Schedule_SaveButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search Time Zone.
        /// </summary>
        public static string Schedule_SearchTimezone {
            get {
                return ResourceManager.GetString("Schedule_SearchTimezone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to selected.
        /// </summary>
        public static string Schedule_SelectedItems {
            get {
                return ResourceManager.GetString("Schedule_SelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Series.
        /// </summary>
        public static string Schedule_Series {
            get {
                return ResourceManager.GetString("Schedule_Series", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is a recurring event.
        ///
        ///Would you like to change only this event or a series?.
        /// </summary>
        public static string Schedule_SeriesChangeAlert {
            get {
                return ResourceManager.GetString("Schedule_SeriesChangeAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Showing events until.
        /// </summary>
        public static string Schedule_ShowingEventsUntil {
            get {
                return ResourceManager.GetString("Schedule_ShowingEventsUntil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string Schedule_Start {
            get {
                return ResourceManager.GetString("Schedule_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End date should be greater than or equal to start date.
        /// </summary>
        public static string Schedule_StartEndError {
            get {
                return ResourceManager.GetString("Schedule_StartEndError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Time.
        /// </summary>
        public static string Schedule_StartTime {
            get {
                return ResourceManager.GetString("Schedule_StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Timezone.
        /// </summary>
        public static string Schedule_StartTimezone {
            get {
                return ResourceManager.GetString("Schedule_StartTimezone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string Schedule_Subject {
            get {
                return ResourceManager.GetString("Schedule_Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Day.
        /// </summary>
        public static string Schedule_TimelineDay {
            get {
                return ResourceManager.GetString("Schedule_TimelineDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string Schedule_TimelineMonth {
            get {
                return ResourceManager.GetString("Schedule_TimelineMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Week.
        /// </summary>
        public static string Schedule_TimelineWeek {
            get {
                return ResourceManager.GetString("Schedule_TimelineWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Week.
        /// </summary>
        public static string Schedule_TimelineWorkWeek {
            get {
                return ResourceManager.GetString("Schedule_TimelineWorkWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string Schedule_TimelineYear {
            get {
                return ResourceManager.GetString("Schedule_TimelineYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Zone.
        /// </summary>
        public static string Schedule_Timezone {
            get {
                return ResourceManager.GetString("Schedule_Timezone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Title.
        /// </summary>
        public static string Schedule_Title {
            get {
                return ResourceManager.GetString("Schedule_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Today.
        /// </summary>
        public static string Schedule_Today {
            get {
                return ResourceManager.GetString("Schedule_Today", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Week.
        /// </summary>
        public static string Schedule_Week {
            get {
                return ResourceManager.GetString("Schedule_Week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Week Agenda.
        /// </summary>
        public static string Schedule_WeekAgenda {
            get {
                return ResourceManager.GetString("Schedule_WeekAgenda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Week.
        /// </summary>
        public static string Schedule_WorkWeek {
            get {
                return ResourceManager.GetString("Schedule_WorkWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Week Agenda.
        /// </summary>
        public static string Schedule_WorkWeekAgenda {
            get {
                return ResourceManager.GetString("Schedule_WorkWeekAgenda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter valid recurrence pattern.
        /// </summary>
        public static string Schedule_WrongPattern {
            get {
                return ResourceManager.GetString("Schedule_WrongPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string Schedule_Year {
            get {
                return ResourceManager.GetString("Schedule_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string Schedule_Yes {
            get {
                return ResourceManager.GetString("Schedule_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        public static string Skeleton_Label {
            get {
                return ResourceManager.GetString("Skeleton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrement value using down arrow.
        /// </summary>
        public static string Slider_DecrementTitle {
            get {
                return ResourceManager.GetString("Slider_DecrementTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increment value using up arrow.
        /// </summary>
        public static string Slider_IncrementTitle {
            get {
                return ResourceManager.GetString("Slider_IncrementTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete item.
        /// </summary>
        public static string Tab_CloseButtonTitle {
            get {
                return ResourceManager.GetString("Tab_CloseButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a time.
        /// </summary>
        public static string TimePicker_Placeholder {
            get {
                return ResourceManager.GetString("TimePicker_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Toast_Close {
            get {
                return ResourceManager.GetString("Toast_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string Uploader_Abort {
            get {
                return ResourceManager.GetString("Uploader_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse.
        /// </summary>
        public static string Uploader_Browse {
            get {
                return ResourceManager.GetString("Uploader_Browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Uploader_Cancel {
            get {
                return ResourceManager.GetString("Uploader_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear All.
        /// </summary>
        public static string Uploader_Clear {
            get {
                return ResourceManager.GetString("Uploader_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Uploader_Delete {
            get {
                return ResourceManager.GetString("Uploader_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drop files here.
        /// </summary>
        public static string Uploader_DropFilesHint {
            get {
                return ResourceManager.GetString("Uploader_DropFilesHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel File Upload.
        /// </summary>
        public static string Uploader_FileUploadCancel {
            get {
                return ResourceManager.GetString("Uploader_FileUploadCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Progress.
        /// </summary>
        public static string Uploader_InProgress {
            get {
                return ResourceManager.GetString("Uploader_InProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected file type is invalid. Valid file type is:.
        /// </summary>
        public static string Uploader_InvalidFileType {
            get {
                return ResourceManager.GetString("Uploader_InvalidFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected file size is exceeding the allowed size. Allowed Size is #MaxSize#.
        /// </summary>
        public static string Uploader_InvalidMaxFileSize {
            get {
                return ResourceManager.GetString("Uploader_InvalidMaxFileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected file size is minimum then the allowed size. Allowed minimum size is #MinFileSize#.
        /// </summary>
        public static string Uploader_invalidMinFileSize {
            get {
                return ResourceManager.GetString("Uploader_invalidMinFileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        public static string Uploader_Pause {
            get {
                return ResourceManager.GetString("Uploader_Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause File Upload.
        /// </summary>
        public static string Uploader_PauseUpload {
            get {
                return ResourceManager.GetString("Uploader_PauseUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ready to upload.
        /// </summary>
        public static string Uploader_ReadyToUploadMessage {
            get {
                return ResourceManager.GetString("Uploader_ReadyToUploadMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Uploader_Remove {
            get {
                return ResourceManager.GetString("Uploader_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File failed to remove.
        /// </summary>
        public static string Uploader_RemovedFailedMessage {
            get {
                return ResourceManager.GetString("Uploader_RemovedFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File removed successfully.
        /// </summary>
        public static string Uploader_RemovedSuccessMessage {
            get {
                return ResourceManager.GetString("Uploader_RemovedSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume.
        /// </summary>
        public static string Uploader_Resume {
            get {
                return ResourceManager.GetString("Uploader_Resume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry.
        /// </summary>
        public static string Uploader_Retry {
            get {
                return ResourceManager.GetString("Uploader_Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload.
        /// </summary>
        public static string Uploader_Upload {
            get {
                return ResourceManager.GetString("Uploader_Upload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File failed to upload.
        /// </summary>
        public static string Uploader_UploadFailedMessage {
            get {
                return ResourceManager.GetString("Uploader_UploadFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File uploaded successfully.
        /// </summary>
        public static string Uploader_UploadSuccessMessage {
            get {
                return ResourceManager.GetString("Uploader_UploadSuccessMessage", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
