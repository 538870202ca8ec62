using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// An employee's line in a new attendance record: salary, working hours a day, absent hours
    /// and working days of the month. The attendance screen also injects it to read the employees
    /// to record through api/EmployeeAttendance.
    /// </summary>
    public class EmployeeAttendanceView
    {
        private readonly HttpClientHelper httpClientHelper;

        public EmployeeAttendanceView()
        {
        }

        public EmployeeAttendanceView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int? EmployeeId { get; set; }
        public string PartnerCode { get; set; }
        public string EmployeeName { get; set; }
        public string JobName { get; set; }
        public decimal? Salary { get; set; }
        public int? DayWorkHours { get; set; }
        public short? AbsentByHours { get; set; }
        public byte WorkingDays { get; set; }

        /// <summary>
        /// The employees of a cost centre to record for a month; Status is false (with Message)
        /// when they cannot be recorded, e.g. the month is already recorded.
        /// </summary>
        public async Task<RetriveEmployeeResponse> Get(int? CostCentreId, byte? Month)
        {
            return await httpClientHelper.Get<RetriveEmployeeResponse>($"api/EmployeeAttendance/CostCentre?CostCentreId={CostCentreId}&Month={Month}", true);
        }

        /// <summary>
        /// All employees to record, whatever their cost centre.
        /// </summary>
        public async Task<IEnumerable<EmployeeAttendanceView>> GetWODep()
        {
            return await httpClientHelper.Get<IEnumerable<EmployeeAttendanceView>>("api/EmployeeAttendance", true);
        }
    }
}
