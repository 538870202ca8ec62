namespace EldeLin.Blazor.Shared.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class SfResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Click to format the text as superscript. The subscript formatting is removed, if any. (CTRL + SHIFT + &quot;=&quot;).
        /// </summary>
        public static string DocumentEditorContainer_SuperscriptTooltip {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_SuperscriptTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table.
        /// </summary>
        public static string DocumentEditorContainer_Table {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table of Contents.
        /// </summary>
        public static string DocumentEditorContainer_TableOfContents {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_TableOfContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string DocumentEditorContainer_Text {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Form.
        /// </summary>
        public static string DocumentEditorContainer_TextForm {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_TextForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Highlight Color.
        /// </summary>
        public static string DocumentEditorContainer_TextHighlightColor {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_TextHighlightColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle between the internal clipboard and system clipboard.
        /// </summary>
        public static string DocumentEditorContainer_ToggleBetweenTheInternalClipboardAndSystemClipboard {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_ToggleBetweenTheInternalClipboardAndSystemClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        public static string DocumentEditorContainer_Top {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Top", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Border.
        /// </summary>
        public static string DocumentEditorContainer_TopBorder {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_TopBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track Changes.
        /// </summary>
        public static string DocumentEditorContainer_Track_changes {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Track_changes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track Changes.
        /// </summary>
        public static string DocumentEditorContainer_TrackChanges {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_TrackChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tracked changes.
        /// </summary>
        public static string DocumentEditorContainer_Trackedchanges {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Trackedchanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Underline Errors.
        /// </summary>
        public static string DocumentEditorContainer_UnderlineErrors {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UnderlineErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose your underline style.
        /// </summary>
        public static string DocumentEditorContainer_UnderlineTooltip {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UnderlineTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string DocumentEditorContainer_Undo {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo the last operation (CTRL + Z).
        /// </summary>
        public static string DocumentEditorContainer_UndoTooltip {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UndoTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string DocumentEditorContainer_Update {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update all cross-references in the document.
        /// </summary>
        public static string DocumentEditorContainer_UpdateCrossReferenceFields {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UpdateCrossReferenceFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update all fields in the document.
        /// </summary>
        public static string DocumentEditorContainer_UpdateFields {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UpdateFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From Computer.
        /// </summary>
        public static string DocumentEditorContainer_UploadFromComputer {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UploadFromComputer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Hyperlinks.
        /// </summary>
        public static string DocumentEditorContainer_UseHyperlinks {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UseHyperlinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use hyperlinks instead of page numbers.
        /// </summary>
        public static string DocumentEditorContainer_UseHyperlinksInsteadOfPageNumbers {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_UseHyperlinksInsteadOfPageNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to W.
        /// </summary>
        public static string DocumentEditorContainer_W {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_W", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Layout.
        /// </summary>
        public static string DocumentEditorContainer_WebLayout {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_WebLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        public static string DocumentEditorContainer_Width {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string DocumentEditorContainer_Yes {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom Level.
        /// </summary>
        public static string DocumentEditorContainer_ZoomLevel {
            get {
                return ResourceManager.GetString("DocumentEditorContainer_ZoomLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to load Data.
        /// </summary>
        public static string DropDownList_ActionFailureTemplate {
            get {
                return ResourceManager.GetString("DropDownList_ActionFailureTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Records Found.
        /// </summary>
        public static string DropDownList_NoRecordsTemplate {
            get {
                return ResourceManager.GetString("DropDownList_NoRecordsTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access denied.
        /// </summary>
        public static string FileManager_AccessDenied {
            get {
                return ResourceManager.GetString("FileManager_AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You need permission to access this item. Contact the owner of this item about getting permission. {0}.
        /// </summary>
        public static string FileManager_AccessDetails {
            get {
                return ResourceManager.GetString("FileManager_AccessDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized access message of the file manager.
        /// </summary>
        public static string FileManager_AccessMessage {
            get {
                return ResourceManager.GetString("FileManager_AccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply to all.
        /// </summary>
        public static string FileManager_ApplyAllLabel {
            get {
                return ResourceManager.GetString("FileManager_ApplyAllLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ascending.
        /// </summary>
        public static string FileManager_Ascending {
            get {
                return ResourceManager.GetString("FileManager_Ascending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string FileManager_ButtonCancel {
            get {
                return ResourceManager.GetString("FileManager_ButtonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create.
        /// </summary>
        public static string FileManager_ButtonCreate {
            get {
                return ResourceManager.GetString("FileManager_ButtonCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep both.
        /// </summary>
        public static string FileManager_ButtonKeepBoth {
            get {
                return ResourceManager.GetString("FileManager_ButtonKeepBoth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string FileManager_ButtonNo {
            get {
                return ResourceManager.GetString("FileManager_ButtonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        public static string FileManager_ButtonOk {
            get {
                return ResourceManager.GetString("FileManager_ButtonOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace.
        /// </summary>
        public static string FileManager_ButtonReplace {
            get {
                return ResourceManager.GetString("FileManager_ButtonReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string FileManager_ButtonSave {
            get {
                return ResourceManager.GetString("FileManager_ButtonSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip.
        /// </summary>
        public static string FileManager_ButtonSkip {
            get {
                return ResourceManager.GetString("FileManager_ButtonSkip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string FileManager_ButtonYes {
            get {
                return ResourceManager.GetString("FileManager_ButtonYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete {0}?.
        /// </summary>
        public static string FileManager_ContentDelete {
            get {
                return ResourceManager.GetString("FileManager_ContentDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The {0} with name {1} already exists..
        /// </summary>
        public static string FileManager_ContentDuplicate {
            get {
                return ResourceManager.GetString("FileManager_ContentDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting the folder &apos;{0}&apos; will delete all of its contents, including files in subfolders. Are you sure you want to permanently delete this folder?.
        /// </summary>
        public static string FileManager_ContentFolderDelete {
            get {
                return ResourceManager.GetString("FileManager_ContentFolderDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete { {0} } items?.
        /// </summary>
        public static string FileManager_ContentMultipleDelete {
            get {
                return ResourceManager.GetString("FileManager_ContentMultipleDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type a name for the new folder.
        /// </summary>
        public static string FileManager_ContentNewFolder {
            get {
                return ResourceManager.GetString("FileManager_ContentNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type the new name for this item.
        /// </summary>
        public static string FileManager_ContentRename {
            get {
                return ResourceManager.GetString("FileManager_ContentRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to rename this file? If you change the file name extension, the file might become unusable.
        /// </summary>
        public static string FileManager_ContentRenameConfirmation {
            get {
                return ResourceManager.GetString("FileManager_ContentRenameConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to retry this file?.
        /// </summary>
        public static string FileManager_ContentRetry {
            get {
                return ResourceManager.GetString("FileManager_ContentRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string FileManager_Copy {
            get {
                return ResourceManager.GetString("FileManager_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created.
        /// </summary>
        public static string FileManager_Created {
            get {
                return ResourceManager.GetString("FileManager_Created", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string FileManager_Cut {
            get {
                return ResourceManager.GetString("FileManager_Cut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date Created.
        /// </summary>
        public static string FileManager_DateCreated {
            get {
                return ResourceManager.GetString("FileManager_DateCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date Modified.
        /// </summary>
        public static string FileManager_DateModified {
            get {
                return ResourceManager.GetString("FileManager_DateModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string FileManager_Delete {
            get {
                return ResourceManager.GetString("FileManager_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descending.
        /// </summary>
        public static string FileManager_Descending {
            get {
                return ResourceManager.GetString("FileManager_Descending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string FileManager_Details {
            get {
                return ResourceManager.GetString("FileManager_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download.
        /// </summary>
        public static string FileManager_Download {
            get {
                return ResourceManager.GetString("FileManager_Download", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string FileManager_Error {
            get {
                return ResourceManager.GetString("FileManager_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Upload.
        /// </summary>
        public static string FileManager_FileUpload {
            get {
                return ResourceManager.GetString("FileManager_FileUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter - no results.
        /// </summary>
        public static string FileManager_FilterEmpty {
            get {
                return ResourceManager.GetString("FileManager_FilterEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter not working?.
        /// </summary>
        public static string FileManager_FilterKey {
            get {
                return ResourceManager.GetString("FileManager_FilterKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This folder is empty.
        /// </summary>
        public static string FileManager_FolderEmpty {
            get {
                return ResourceManager.GetString("FileManager_FolderEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete File.
        /// </summary>
        public static string FileManager_HeaderDelete {
            get {
                return ResourceManager.GetString("FileManager_HeaderDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate.
        /// </summary>
        public static string FileManager_HeaderDuplicate {
            get {
                return ResourceManager.GetString("FileManager_HeaderDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Folder.
        /// </summary>
        public static string FileManager_HeaderFolderDelete {
            get {
                return ResourceManager.GetString("FileManager_HeaderFolderDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple Delete.
        /// </summary>
        public static string FileManager_HeaderMultipleDelete {
            get {
                return ResourceManager.GetString("FileManager_HeaderMultipleDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Folder.
        /// </summary>
        public static string FileManager_HeaderNewFolder {
            get {
                return ResourceManager.GetString("FileManager_HeaderNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string FileManager_HeaderRename {
            get {
                return ResourceManager.GetString("FileManager_HeaderRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename File Confirmation.
        /// </summary>
        public static string FileManager_HeaderRenameConfirmation {
            get {
                return ResourceManager.GetString("FileManager_HeaderRenameConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry File.
        /// </summary>
        public static string FileManager_HeaderRetry {
            get {
                return ResourceManager.GetString("FileManager_HeaderRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload.
        /// </summary>
        public static string FileManager_HeaderUpload {
            get {
                return ResourceManager.GetString("FileManager_HeaderUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} item selected.
        /// </summary>
        public static string FileManager_ItemSelection {
            get {
                return ResourceManager.GetString("FileManager_ItemSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} items selected.
        /// </summary>
        public static string FileManager_ItemsSelection {
            get {
                return ResourceManager.GetString("FileManager_ItemsSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to KB.
        /// </summary>
        public static string FileManager_KB {
            get {
                return ResourceManager.GetString("FileManager_KB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string FileManager_Location {
            get {
                return ResourceManager.GetString("FileManager_Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        public static string FileManager_Modified {
            get {
                return ResourceManager.GetString("FileManager_Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string FileManager_Name {
            get {
                return ResourceManager.GetString("FileManager_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network Error.
        /// </summary>
        public static string FileManager_NetworkError {
            get {
                return ResourceManager.GetString("FileManager_NetworkError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New folder.
        /// </summary>
        public static string FileManager_NewFolder {
            get {
                return ResourceManager.GetString("FileManager_NewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string FileManager_None {
            get {
                return ResourceManager.GetString("FileManager_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string FileManager_Open {
            get {
                return ResourceManager.GetString("FileManager_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string FileManager_Paste {
            get {
                return ResourceManager.GetString("FileManager_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string FileManager_Path {
            get {
                return ResourceManager.GetString("FileManager_Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission.
        /// </summary>
        public static string FileManager_Permission {
            get {
                return ResourceManager.GetString("FileManager_Permission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        public static string FileManager_Refresh {
            get {
                return ResourceManager.GetString("FileManager_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string FileManager_Rename {
            get {
                return ResourceManager.GetString("FileManager_Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        public static string FileManager_Search {
            get {
                return ResourceManager.GetString("FileManager_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No results found.
        /// </summary>
        public static string FileManager_SearchEmpty {
            get {
                return ResourceManager.GetString("FileManager_SearchEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not finding what you are looking for?.
        /// </summary>
        public static string FileManager_SearchKey {
            get {
                return ResourceManager.GetString("FileManager_SearchKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string FileManager_SelectAll {
            get {
                return ResourceManager.GetString("FileManager_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server Error.
        /// </summary>
        public static string FileManager_ServerError {
            get {
                return ResourceManager.GetString("FileManager_ServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string FileManager_Size {
            get {
                return ResourceManager.GetString("FileManager_Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort By.
        /// </summary>
        public static string FileManager_SortBy {
            get {
                return ResourceManager.GetString("FileManager_SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot {0} a folder {1} itself or its sub-folder {2}.
        /// </summary>
        public static string FileManager_SubFolderError {
            get {
                return ResourceManager.GetString("FileManager_SubFolderError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string FileManager_TooltipCopy {
            get {
                return ResourceManager.GetString("FileManager_TooltipCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string FileManager_TooltipCut {
            get {
                return ResourceManager.GetString("FileManager_TooltipCut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string FileManager_TooltipDelete {
            get {
                return ResourceManager.GetString("FileManager_TooltipDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string FileManager_TooltipDetails {
            get {
                return ResourceManager.GetString("FileManager_TooltipDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download.
        /// </summary>
        public static string FileManager_TooltipDownload {
            get {
                return ResourceManager.GetString("FileManager_TooltipDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New folder.
        /// </summary>
        public static string FileManager_TooltipNewFolder {
            get {
                return ResourceManager.GetString("FileManager_TooltipNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string FileManager_TooltipPaste {
            get {
                return ResourceManager.GetString("FileManager_TooltipPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        public static string FileManager_TooltipRefresh {
            get {
                return ResourceManager.GetString("FileManager_TooltipRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string FileManager_TooltipRename {
            get {
                return ResourceManager.GetString("FileManager_TooltipRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string FileManager_TooltipSelectAll {
            get {
                return ResourceManager.GetString("FileManager_TooltipSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection.
        /// </summary>
        public static string FileManager_TooltipSelection {
            get {
                return ResourceManager.GetString("FileManager_TooltipSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort By.
        /// </summary>
        public static string FileManager_TooltipSortBy {
            get {
                return ResourceManager.GetString("FileManager_TooltipSortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload.
        /// </summary>
        public static string FileManager_TooltipUpload {
            get {
                return ResourceManager.GetString("FileManager_TooltipUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string FileManager_TooltipView {
            get {
                return ResourceManager.GetString("FileManager_TooltipView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string FileManager_Type {
            get {
                return ResourceManager.GetString("FileManager_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload.
        /// </summary>
        public static string FileManager_Upload {
            get {
                return ResourceManager.GetString("FileManager_Upload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder name cannot be empty.
        /// </summary>
        public static string FileManager_ValidationEmpty {
            get {
                return ResourceManager.GetString("FileManager_ValidationEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a valid name. Valid names contain only alphanumeric characters, underscores (_), and hyphens (-).
        /// </summary>
        public static string FileManager_ValidationInvalid {
            get {
                return ResourceManager.GetString("FileManager_ValidationInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A folder with the name &apos;{0}&apos; already exists..
        /// </summary>
        public static string FileManager_ValidationNewFolderExists {
            get {
                return ResourceManager.GetString("FileManager_ValidationNewFolderExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file &apos;{0}&apos; already exists in this location.
        /// </summary>
        public static string FileManager_ValidationRenameExists {
            get {
                return ResourceManager.GetString("FileManager_ValidationRenameExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string FileManager_View {
            get {
                return ResourceManager.GetString("FileManager_View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string FileManager_ViewDetails {
            get {
                return ResourceManager.GetString("FileManager_ViewDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large Icons.
        /// </summary>
        public static string FileManager_ViewLargeIcons {
            get {
                return ResourceManager.GetString("FileManager_ViewLargeIcons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Above.
        /// </summary>
        public static string Gantt_Above {
            get {
                return ResourceManager.GetString("Gantt_Above", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string Gantt_Add {
            get {
                return ResourceManager.GetString("Gantt_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Task.
        /// </summary>
        public static string Gantt_AddDialogTitle {
            get {
                return ResourceManager.GetString("Gantt_AddDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto Calculate Duration.
        /// </summary>
        public static string Gantt_AutoDuration {
            get {
                return ResourceManager.GetString("Gantt_AutoDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto FitToTask.
        /// </summary>
        public static string Gantt_AutoFit {
            get {
                return ResourceManager.GetString("Gantt_AutoFit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto FitToTask All.
        /// </summary>
        public static string Gantt_AutoFitAll {
            get {
                return ResourceManager.GetString("Gantt_AutoFitAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baseline End Date.
        /// </summary>
        public static string Gantt_BaselineEndDate {
            get {
                return ResourceManager.GetString("Gantt_BaselineEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baseline Start Date.
        /// </summary>
        public static string Gantt_BaselineStartDate {
            get {
                return ResourceManager.GetString("Gantt_BaselineStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Below.
        /// </summary>
        public static string Gantt_Below {
            get {
                return ResourceManager.GetString("Gantt_Below", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Gantt_Cancel {
            get {
                return ResourceManager.GetString("Gantt_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Child.
        /// </summary>
        public static string Gantt_Child {
            get {
                return ResourceManager.GetString("Gantt_Child", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse All.
        /// </summary>
        public static string Gantt_CollapseAll {
            get {
                return ResourceManager.GetString("Gantt_CollapseAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to Delete Record?.
        /// </summary>
        public static string Gantt_ConfirmDelete {
            get {
                return ResourceManager.GetString("Gantt_ConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to Delete Task Dependency?.
        /// </summary>
        public static string Gantt_ConfirmPredecessorDelete {
            get {
                return ResourceManager.GetString("Gantt_ConfirmPredecessorDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert to Milestone/Milestone to Task.
        /// </summary>
        public static string Gantt_Convert {
            get {
                return ResourceManager.GetString("Gantt_Convert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export CSV.
        /// </summary>
        public static string Gantt_CsvExport {
            get {
                return ResourceManager.GetString("Gantt_CsvExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Field Column.
        /// </summary>
        public static string Gantt_CustomColumn {
            get {
                return ResourceManager.GetString("Gantt_CustomColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Field.
        /// </summary>
        public static string Gantt_CustomTab {
            get {
                return ResourceManager.GetString("Gantt_CustomTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to D.
        /// </summary>
        public static string Gantt_D {
            get {
                return ResourceManager.GetString("Gantt_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to day.
        /// </summary>
        public static string Gantt_Day {
            get {
                return ResourceManager.GetString("Gantt_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Day(s).
        /// </summary>
        public static string Gantt_Days {
            get {
                return ResourceManager.GetString("Gantt_Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Gantt_Delete {
            get {
                return ResourceManager.GetString("Gantt_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Task Dependency.
        /// </summary>
        public static string Gantt_DeleteDependency {
            get {
                return ResourceManager.GetString("Gantt_DeleteDependency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Task.
        /// </summary>
        public static string Gantt_DeleteTask {
            get {
                return ResourceManager.GetString("Gantt_DeleteTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dependency.
        /// </summary>
        public static string Gantt_Dependency {
            get {
                return ResourceManager.GetString("Gantt_Dependency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string Gantt_Duration {
            get {
                return ResourceManager.GetString("Gantt_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string Gantt_Edit {
            get {
                return ResourceManager.GetString("Gantt_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Task.
        /// </summary>
        public static string Gantt_EditDialogTitle {
            get {
                return ResourceManager.GetString("Gantt_EditDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No .
        /// </summary>
        public static string Gantt_EmptyRecord {
            get {
                return ResourceManager.GetString("Gantt_EmptyRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Date.
        /// </summary>
        public static string Gantt_EndDate {
            get {
                return ResourceManager.GetString("Gantt_EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Value.
        /// </summary>
        public static string Gantt_EnterValue {
            get {
                return ResourceManager.GetString("Gantt_EnterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Markers.
        /// </summary>
        public static string Gantt_EventMarkers {
            get {
                return ResourceManager.GetString("Gantt_EventMarkers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Excel.
        /// </summary>
        public static string Gantt_ExcelExport {
            get {
                return ResourceManager.GetString("Gantt_ExcelExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand All.
        /// </summary>
        public static string Gantt_ExpandAll {
            get {
                return ResourceManager.GetString("Gantt_ExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        public static string Gantt_Finish {
            get {
                return ResourceManager.GetString("Gantt_Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string Gantt_From {
            get {
                return ResourceManager.GetString("Gantt_From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string Gantt_GeneralTab {
            get {
                return ResourceManager.GetString("Gantt_GeneralTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to H.
        /// </summary>
        public static string Gantt_H {
            get {
                return ResourceManager.GetString("Gantt_H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hour.
        /// </summary>
        public static string Gantt_Hour {
            get {
                return ResourceManager.GetString("Gantt_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours.
        /// </summary>
        public static string Gantt_Hours {
            get {
                return ResourceManager.GetString("Gantt_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        public static string Gantt_Id {
            get {
                return ResourceManager.GetString("Gantt_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task (right).
        /// </summary>
        public static string Gantt_Indent {
            get {
                return ResourceManager.GetString("Gantt_Indent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lag.
        /// </summary>
        public static string Gantt_Lag {
            get {
                return ResourceManager.GetString("Gantt_Lag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Label.
        /// </summary>
        public static string Gantt_LeftTaskLabel {
            get {
                return ResourceManager.GetString("Gantt_LeftTaskLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M.
        /// </summary>
        public static string Gantt_M {
            get {
                return ResourceManager.GetString("Gantt_M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Milestone.
        /// </summary>
        public static string Gantt_Milestone {
            get {
                return ResourceManager.GetString("Gantt_Milestone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to min.
        /// </summary>
        public static string Gantt_Min {
            get {
                return ResourceManager.GetString("Gantt_Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to minute.
        /// </summary>
        public static string Gantt_Minute {
            get {
                return ResourceManager.GetString("Gantt_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minute(s).
        /// </summary>
        public static string Gantt_Minutes {
            get {
                return ResourceManager.GetString("Gantt_Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Name.
        /// </summary>
        public static string Gantt_Name {
            get {
                return ResourceManager.GetString("Gantt_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next TimeSpan.
        /// </summary>
        public static string Gantt_NextTimeSpan {
            get {
                return ResourceManager.GetString("Gantt_NextTimeSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string Gantt_Notes {
            get {
                return ResourceManager.GetString("Gantt_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        public static string Gantt_Offset {
            get {
                return ResourceManager.GetString("Gantt_Offset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string Gantt_OkText {
            get {
                return ResourceManager.GetString("Gantt_OkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task (left).
        /// </summary>
        public static string Gantt_Outdent {
            get {
                return ResourceManager.GetString("Gantt_Outdent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prev TimeSpan.
        /// </summary>
        public static string Gantt_PrevTimeSpan {
            get {
                return ResourceManager.GetString("Gantt_PrevTimeSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        public static string Gantt_Progress {
            get {
                return ResourceManager.GetString("Gantt_Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resource ID.
        /// </summary>
        public static string Gantt_ResourceID {
            get {
                return ResourceManager.GetString("Gantt_ResourceID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resource Name.
        /// </summary>
        public static string Gantt_ResourceName {
            get {
                return ResourceManager.GetString("Gantt_ResourceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Label.
        /// </summary>
        public static string Gantt_RightTaskLabel {
            get {
                return ResourceManager.GetString("Gantt_RightTaskLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Gantt_Save {
            get {
                return ResourceManager.GetString("Gantt_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Task.
        /// </summary>
        public static string Gantt_SaveButton {
            get {
                return ResourceManager.GetString("Gantt_SaveButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        public static string Gantt_Search {
            get {
                return ResourceManager.GetString("Gantt_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Ascending.
        /// </summary>
        public static string Gantt_SortAscending {
            get {
                return ResourceManager.GetString("Gantt_SortAscending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Descending.
        /// </summary>
        public static string Gantt_SortDescending {
            get {
                return ResourceManager.GetString("Gantt_SortDescending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string Gantt_Start {
            get {
                return ResourceManager.GetString("Gantt_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Date.
        /// </summary>
        public static string Gantt_StartDate {
            get {
                return ResourceManager.GetString("Gantt_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Date is outside the project&apos;s range.
        /// </summary>
        public static string Gantt_SubTaskEndDate {
            get {
                return ResourceManager.GetString("Gantt_SubTaskEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Date is outside the project&apos;s range.
        /// </summary>
        public static string Gantt_SubTaskStartDate {
            get {
                return ResourceManager.GetString("Gantt_SubTaskStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        public static string Gantt_Task {
            get {
                return ResourceManager.GetString("Gantt_Task", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Initiation or End Date only after Predecessor End Date.
        /// </summary>
        public static string Gantt_TaskAfterPredecessor_FF {
            get {
                return ResourceManager.GetString("Gantt_TaskAfterPredecessor_FF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Connection only after Predecessor End Date.
        /// </summary>
        public static string Gantt_TaskAfterPredecessor_FS {
            get {
                return ResourceManager.GetString("Gantt_TaskAfterPredecessor_FS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Initiation or End Date only after Predecessor Start Date.
        /// </summary>
        public static string Gantt_TaskAfterPredecessor_SF {
            get {
                return ResourceManager.GetString("Gantt_TaskAfterPredecessor_SF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Connection only after Predecessor Start Date.
        /// </summary>
        public static string Gantt_TaskAfterPredecessor_SS {
            get {
                return ResourceManager.GetString("Gantt_TaskAfterPredecessor_SS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Initiation or End Date only before Predecessor End Date.
        /// </summary>
        public static string Gantt_TaskBeforePredecessor_FF {
            get {
                return ResourceManager.GetString("Gantt_TaskBeforePredecessor_FF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Connections only before Predecessor End Date.
        /// </summary>
        public static string Gantt_TaskBeforePredecessor_FS {
            get {
                return ResourceManager.GetString("Gantt_TaskBeforePredecessor_FS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Initiation or Finish Date should only occur on or before Predecessor Start Date.
        /// </summary>
        public static string Gantt_TaskBeforePredecessor_SF {
            get {
                return ResourceManager.GetString("Gantt_TaskBeforePredecessor_SF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Initiation and End Date should only occur on or before Predecessor Start Date.
        /// </summary>
        public static string Gantt_TaskBeforePredecessor_SS {
            get {
                return ResourceManager.GetString("Gantt_TaskBeforePredecessor_SS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Information.
        /// </summary>
        public static string Gantt_TaskInformation {
            get {
                return ResourceManager.GetString("Gantt_TaskInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dependency.
        /// </summary>
        public static string Gantt_TaskLink {
            get {
                return ResourceManager.GetString("Gantt_TaskLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Mode.
        /// </summary>
        public static string Gantt_TaskMode {
            get {
                return ResourceManager.GetString("Gantt_TaskMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto.
        /// </summary>
        public static string Gantt_TaskMode_Auto {
            get {
                return ResourceManager.GetString("Gantt_TaskMode_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual.
        /// </summary>
        public static string Gantt_TaskMode_Manual {
            get {
                return ResourceManager.GetString("Gantt_TaskMode_Manual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tasks.
        /// </summary>
        public static string Gantt_Tasks {
            get {
                return ResourceManager.GetString("Gantt_Tasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Type.
        /// </summary>
        public static string Gantt_TaskType {
            get {
                return ResourceManager.GetString("Gantt_TaskType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeline Cell.
        /// </summary>
        public static string Gantt_TimelineCell {
            get {
                return ResourceManager.GetString("Gantt_TimelineCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string Gantt_To {
            get {
                return ResourceManager.GetString("Gantt_To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Milestone.
        /// </summary>
        public static string Gantt_ToMilestone {
            get {
                return ResourceManager.GetString("Gantt_ToMilestone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        public static string Gantt_ToTask {
            get {
                return ResourceManager.GetString("Gantt_ToTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a connection by clicking the indicators that appear on mouse hover. A connection can be created either from Successor or from Predecessor.For example, to connect Task 1 as successor for Task 2, click on the trailing edge of Task 2 and drag the the leading edge of Task 1.
        /// </summary>
        public static string Gantt_Touch_DialogTextOnClickingConnectorPoint {
            get {
                return ResourceManager.GetString("Gantt_Touch_DialogTextOnClickingConnectorPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected date range will be highlighted in the timeline viewport and the splitter will be disabled.To resize the timeline viewport, tap anywhere in the timeline viewport..
        /// </summary>
        public static string Gantt_Touch_DialogTextOnSelectingTaskbar {
            get {
                return ResourceManager.GetString("Gantt_Touch_DialogTextOnSelectingTaskbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hold right / Swipe right.
        /// </summary>
        public static string Gantt_Touch_LeftButton {
            get {
                return ResourceManager.GetString("Gantt_Touch_LeftButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hold left / Swipe left.
        /// </summary>
        public static string Gantt_Touch_RightButton {
            get {
                return ResourceManager.GetString("Gantt_Touch_RightButton", resourceCulture);
            }
        }
    }
}
