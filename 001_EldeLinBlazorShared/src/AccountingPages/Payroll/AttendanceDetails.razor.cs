/*
 * Loads the employees with a nonzero salary for a payroll attendance grid, then lets users edit
 * each one's working days and absent hours and saves the result as the details of an attendance
 * header. On each parameter set, the list comes either from the cost centre and month or from a
 * call without a department, and every row is reset to 30 working days and 0 absent hours. Batch
 * saves in the grid copy the edited values back into AttendanceList by EmployeeId.
 * SaveAttendanceDetails then sends that list and reports the new header Id through RecoredCreated.
 * The shouldRender flag decides whether the component redraws.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Calendars;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    public partial class AttendanceDetails
    {
        [Parameter]
        public int? CostCentreId { get; set; }
        [Parameter]
        public EventCallback<int> RecoredCreated { get; set; }
        [Parameter]
        public bool AllowCostcentre { get; set; }
        [Parameter]
        public byte? Month { get; set; }
        [Parameter]
        public short? year { get; set; }
        [Parameter]
        public bool VisibleProperty { get; set; }
        /// <summary>
        /// Toast messages are looked up here by their English text, so each text used with the
        /// indexer must be present as a key.
        /// </summary>
        [Parameter] public Dictionary<string, string> ADictionary { get; set; } = new Dictionary<string, string>();
        [Inject] private Blazored.Toast.Services.IToastService ToastService { get; set; } = default!;
        [Inject] private LanguageHelper _languageHelper { get; set; } = default!;
        [CascadingParameter] public Error Error { get; set; } = new Error();
        [Inject] public EmployeeAttendanceView _AttendanceView { get; set; } = default!;
        [Inject] public AttendanceHeaderView _attendanceHeaderView { get; set; } = default!;

        public SfGrid<EmployeeAttendanceView>? AttenadanceGrid { get; set; }
        public List<EmployeeAttendanceView> AttendanceList { get; set; } = new List<EmployeeAttendanceView>();
        public List<EmployeeAttendanceView> NewAttendanceList { get; set; } = new List<EmployeeAttendanceView>();
        /// <summary>
        /// ShouldRender returns this flag, so once it is false the component skips redraws until
        /// something sets it true again.
        /// </summary>
        private bool shouldRender = true;
        [Inject] public NavigationManager navManager { get; set; } = default!;
        public SfNumericTextBox<short?>? AbsentRef { get; set; }
        public SfNumericTextBox<byte?>? WdaysRef { get; set; }
        public short AbsentByHours { get; set; }
        public byte WorkingDays { get; set; }
        private double RowIndex { get; set; }
        public int? DepartmentId { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Marks loading as in progress. It is cleared only after a successful load, so an
                // exception leaves it true.
                VisibleProperty = true;
                if (AllowCostcentre)
                {
                    RetriveEmployeeResponse result = await _AttendanceView.Get(CostCentreId, Month);
                    AttendanceList = result.EmployeesList.Where(x => x.Salary != 0).ToList();
                    // The filtered list is already assigned before this check, so a false status
                    // still shows whatever rows came back, along with the warning.
                    if (!result.Status)
                        ToastService.ShowWarning(ADictionary[result.Message]);
                }
                else
                {
                    IEnumerable<EmployeeAttendanceView> data = await _AttendanceView.GetWODep();
                    AttendanceList = data.Where(x => x.Salary != 0).ToList();
                }
                // Runs on every parameter set, so any edits made earlier are overwritten by these
                // defaults.
                AttendanceList.ForEach(x => { x.WorkingDays = 30; x.AbsentByHours = 0; });
                VisibleProperty = false;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex,_languageHelper.IsRTL);
            }
        }
        public async Task BatchSaveHandler(BeforeBatchSaveArgs<EmployeeAttendanceView> args)
        {
            await AttenadanceGrid.GetBatchChangesAsync();
            // Changed rows are matched to AttendanceList by EmployeeId, and the first match takes
            // the grid's working days and absent hours.
            foreach (EmployeeAttendanceView record in args.BatchChanges.ChangedRecords)
            {
                EmployeeAttendanceView employeeAttendance = AttendanceList.Where(data => data.EmployeeId == record.EmployeeId).FirstOrDefault();
                employeeAttendance.WorkingDays = record.WorkingDays;
                employeeAttendance.AbsentByHours = record.AbsentByHours;
            }
            // Rows deleted in the grid are removed from AttendanceList, so they are left out of
            // the saved details.
            foreach (EmployeeAttendanceView record in args.BatchChanges.DeletedRecords)
            {
                var editedData = AttendanceList?.Where(data => data.EmployeeId == record.EmployeeId).FirstOrDefault();
                AttendanceList?.Remove(editedData);
            }
        }
        public async Task UpdateExternally()
        {
            await AttenadanceGrid.EndEditAsync();
        }
        public async Task CloseEditExternally()
        {
            await this.AttenadanceGrid.CloseEditAsync();
        }
        protected override bool ShouldRender() => shouldRender;
        /// <summary>
        /// Runs on each input event of the search box and filters the grid rows with the typed
        /// text.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await AttenadanceGrid.SearchAsync(args.Value);
        }
        public async Task SaveAttendanceDetails(AttendanceHeaderView attendanceHeaderView)
        {
            try
            {
                // An empty list triggers a warning and sends nothing. Rendering is re-enabled so
                // the page can still update.
                if (AttendanceList.Count() > 0)
                {
                    List<AttendanceDtailsView> AttendanceDetails = new List<AttendanceDtailsView>();
                    // Builds the details from AttendanceList rather than from the grid, so only
                    // edits already merged by BatchSaveHandler are included.
                    foreach (EmployeeAttendanceView attendance in AttendanceList)
                    {
                        AttendanceDtailsView AttendanceDetail = new AttendanceDtailsView
                        {
                            EmployeeId = attendance.EmployeeId,
                            AbsentByHours = attendance.AbsentByHours,
                            WorkingDays = attendance.WorkingDays,
                            Salary = attendance.Salary
                        };
                        AttendanceDetails.Add(AttendanceDetail);
                    }
                    attendanceHeaderView.AttendanceDetails = AttendanceDetails;
                    AttendanceHeaderView attendanceHeader = await _attendanceHeaderView.AddAttendance(attendanceHeaderView);
                    ToastService.ShowSuccess(ADictionary["Attendance Record Saved Successfully"]);
                    // Rendering is turned off before the parent is notified, so this component
                    // does not redraw after a successful save.
                    shouldRender = false;
                    await RecoredCreated.InvokeAsync(attendanceHeader.Id);
                }
                else
                {
                    ToastService.ShowWarning(ADictionary["Can not create Attendance Record with Empty employees records"]);
                    shouldRender = true;

                }
            }
            catch (ApplicationException ex)
            {
                shouldRender = false;
                // The exception message is used as the dictionary key. An unknown message gives a
                // null toast text instead of an exception.
                ToastService.ShowWarning(ADictionary.GetValueOrDefault(ex.Message));
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex,_languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Derives working days from absent hours on a fixed 30-day month. For example, with 8-hour
        /// days the month holds 240 hours, and 16 absent hours gives 16 / 8 = 2 days off, or 28
        /// working days.
        /// </summary>
        public void CalculateWorkingDays(EmployeeAttendanceView attendance)
        {
            if (attendance != null)
            {
                int monthHoursfromdays = ((int)attendance.DayWorkHours * 30);
                // Negative entries are treated as positive, and a null value becomes 0.
                attendance.AbsentByHours = Math.Abs(attendance.AbsentByHours.GetValueOrDefault());
                if (attendance.AbsentByHours > 0 && attendance.AbsentByHours < monthHoursfromdays)
                {
                    double WorkingDaysresult = Math.Round((double)(attendance.AbsentByHours / attendance.DayWorkHours));
                    attendance.WorkingDays = (byte)(30 - WorkingDaysresult);
                    Console.WriteLine("Working Days: "+attendance.WorkingDays);
                    StateHasChanged();
                }
                else if (attendance.AbsentByHours > 0 && attendance.AbsentByHours >= monthHoursfromdays)
                {
                    attendance.WorkingDays = 0;
                    StateHasChanged();
                }
                else
                {
                    attendance.WorkingDays = 30;
                    StateHasChanged();

                }
                // Allows the grid to render again so the recalculated working days show.
                AttenadanceGrid.PreventRender(false);
            }
        }

        public void RecordDoubleClickHandler(Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EmployeeAttendanceView> args)
        {
            this.RowIndex = args.RowIndex;
        }
    }
}
