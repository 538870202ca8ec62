/*
 * Drives a Syncfusion grid page for listing, adding, editing and deleting payroll job records,
 * with its messages and labels looked up by key in a dictionary loaded at start. Initialization
 * loads that dictionary and the job list through the injected JobView service. ActionBeginHandler
 * intercepts grid save and delete requests: saves call Add or Update and reload JobList, while
 * deletes are held back and shown in a confirmation modal. Confirmdelete then deletes the row
 * stored in DataToDelete. Exceptions are passed to the cascading Error component.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    [Authorize]
    public partial class Job : ComponentBase
    {
        public SfGrid<JobView> JobGrid { get; set; } = new SfGrid<JobView>();
        /// <summary>
        /// Becomes true only after the dictionary and job list have both loaded without an
        /// exception; it stays false if initialization fails.
        /// </summary>
        public bool Cdic = false;
        public IEnumerable<JobView> JobList { get; set; }
        public string SaveButtonText { get; set; } = string.Empty;
        public JobView DataToDelete { get; set; }
        public Dictionary<string, string> CDictionary { get; set; }
        [CascadingParameter] public Error Error { get; set; } = new Error();
        [Parameter] public Dictionary<string, string> Perms { get; set; } 
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        /// <summary>
        /// Stays null unless Perms holds an "ADD" key.
        /// </summary>
        public List<string> ToolbarAdd { get; set; }
        public string screencode { get; set; } = "VHAKC";


        [Inject] public IAuthService authService { get; set; }
        [Inject] public JobView _JobView { get; set; }
        [Inject] public IToastService toastService { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Every CDictionary key read below, such as "Add" or "Update", must be present, or
                // the indexer throws KeyNotFoundException.
                CDictionary = await DictionaryService.GetDictionary(165);
                JobList = (await _JobView.Get()).ToList();
                // Perms is read without a null check, so a missing parameter throws here and
                // reaches the catch block.
                if (Perms.ContainsKey("ADD"))
                {
                    ToolbarAdd = new List<string> { "Add" };
                }
                Cdic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        public async Task Cancel()
        {
            await JobGrid.CloseEditAsync();
        }
        public async Task Save()
        {
            await JobGrid.EndEditAsync();
        }
        /// <summary>
        /// An Id of 0 marks an unsaved row. SaveButtonText is set as a side effect, so the header
        /// and the save button always switch between add and edit wording together.
        /// </summary>
        public string GetHeaderText(JobView jobView)
        {
            if (jobView == null || jobView.Id == 0)
            {
                SaveButtonText = CDictionary["Add"];
                return CDictionary["Add New Job"];
            }
            else
            {
                SaveButtonText = CDictionary["Update"];
                return CDictionary["Edit Details of"] + jobView.JobName;
            }
        }
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed)
                {
                    // The result is turned into a string and used as a dictionary key for the
                    // toast message, so whatever Delete returns must match a key in CDictionary.
                    var result = await _JobView.Delete(DataToDelete.Id);
                    JobList = (await _JobView.Get()).ToList();
                    await JobGrid.DeleteRecordAsync();
                    DeleteConfirmation.close();
                    toastService.ShowSuccess(DataToDelete.JobName + " " + CDictionary[result.ToString()]);
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Only the Save and Delete request types are handled. A save counts as a create only when
        /// the grid reports "Add" and the row has Id 0; every other save becomes an Update.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<JobView> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    if (Args.Action == "Add" && Args.Data.Id == 0)
                    {
                        // A null description is replaced with an empty string before the record is
                        // sent to Add.
                        if (Args.Data.JobDescription == null)
                        {
                            Args.Data.JobDescription = "";
                        }
                        var res = await _JobView.Add(Args.Data);
                        // A null result from Add is reported to the user as a duplicate job. In
                        // both branches the list is reloaded so the grid shows the server's data.
                        if (res != null)
                        {
                            JobList = (await _JobView.Get()).ToList();
                            await JobGrid.Refresh();
                            // Copies the server-assigned Id onto the grid row, so later edits of
                            // this row go down the Update path.
                            Args.Data.Id = res.Id;
                            toastService.ShowSuccess(CDictionary["Record was added successfully"]);
                        }
                       
                        else
                        {
                            JobList = (await _JobView.Get()).ToList();
                            await JobGrid.Refresh();
                            toastService.ShowError(Args.Data.JobName + CDictionary["Job Record already exists"]);
                        }
                    }
                    else
                    {
                        await _JobView.Update(Args.Data.Id, Args.Data);
                        JobList = (await _JobView.Get()).ToList();
                        await JobGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        toastService.ShowSuccess(CDictionary["Record was updated successfully"]);
                    }
                 }
           
       
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                { 
                    // Cancelling stops the grid from removing the row at once. The row is only
                    // deleted in Confirmdelete, after the user confirms.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    this.DeleteConfirmation.Show();  
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

    }
}
