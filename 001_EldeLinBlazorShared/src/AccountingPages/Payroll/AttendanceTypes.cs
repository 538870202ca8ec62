/*
 * Grid component for attendance types that receives its permission map from a parent, loads
 * localized texts and the type list at startup, and sends grid actions through the injected
 * AttendanceTypeView. Saving a new row calls Add and then reloads the list. Delete requests are
 * cancelled and handed to a confirmation modal, whose answer reaches ConfirmDelete. DataToDelete
 * carries the chosen row from ActionBeginHandler to ConfirmDelete, so a delete request in the
 * handler must come before the confirmation.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;

using Syncfusion.Blazor.Grids;

using Blazored.Toast.Services;

using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    [Authorize]
    public partial class AttendanceTypes : ComponentBase
    {

        #region attrbutes
        public IEnumerable<AttendanceTypeView> AttendanceTypeList { get; set; }
        public Dictionary<string, string> CDictionary { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        public SfGrid<AttendanceTypeView> AttendanceTypeGrid { get; set; }
        [Parameter]
        public Dictionary<string,string> Perms { get; set; }

        [Inject]
        public AttendanceTypeView _attendanceTypeView { get; set; }
        [Inject]
        public IToastService toastService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        #endregion attrbutes

        [CascadingParameter]
        public Shared.Error Error { get; set; } = new Shared.Error();
        [Inject]
        public IAuthService authService { get; set; }

        public string screencode { get; set; } = "VHAKC";

        public List<string> ToolbarAdd { get; set; }

        public bool value;

        #region Confirmation Delete Demonstration
        public AttendanceTypeView DataToDelete;
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        #endregion

        #region override Methods

        protected override async Task OnInitializedAsync()
        {
            // The success toasts below look up their texts in this dictionary by their English
            // wording.
            CDictionary = await DictionaryService.GetDictionary(165);
            var attendance = await _attendanceTypeView.Get();
            AttendanceTypeList = attendance.ToList() ?? new List<AttendanceTypeView>();
            // The Add toolbar item is offered only when Perms holds an ADD key; otherwise
            // ToolbarAdd stays null.
            if (Perms.ContainsKey("ADD")) ToolbarAdd = new List<string>() { "Add" };
            value = true;
        }
        public async Task Cancel()
        {
            await AttendanceTypeGrid.CloseEditAsync();
        }
        //save Action
        public async Task Save()
        {
            await AttendanceTypeGrid.EndEditAsync();
        }
        /// <summary>
        /// Receives the modal's answer; a false answer changes nothing, because the grid's own
        /// delete was already cancelled.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed)
                {
                    // The server record is removed by Id and the list is refetched before the grid
                    // deletes its row and the modal closes.
                    await _attendanceTypeView.Delete(DataToDelete.Id);
                    AttendanceTypeList = (await _attendanceTypeView.Get()).ToList();
                    await AttendanceTypeGrid.DeleteRecordAsync();

                    DeleteConfirmation.close();

                    toastService.ShowSuccess(CDictionary["Attendance type was deleted successfully"]);
                }
            }
            catch (HttpRequestException ex)
            {

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// ActionBeginHandler
        /// </summary>
        /// <param name="Args"></param>
        public async Task ActionBeginHandler(ActionEventArgs<AttendanceTypeView> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    // Only saves coming from an add action are handled; saves of edited rows reach
                    // no service call here.
                    if (Args.Action == "Add")
                    {
                        await _attendanceTypeView.Add(Args.Data);
                        AttendanceTypeList = (await _attendanceTypeView.Get()).ToList();
                        await AttendanceTypeGrid.AddRecordAsync();
                        toastService.ShowSuccess(CDictionary["Record was added successfully"]);
                    }
                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // Cancelling stops the grid from removing the row itself; the row is kept and
                    // the modal decides.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (HttpRequestException ex)
            {
                // A failed request cancels the grid action and shows the exception message as an
                // error toast.
                Args.Cancel = true;
                toastService.ShowError(ex.Message);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
    #endregion
}
