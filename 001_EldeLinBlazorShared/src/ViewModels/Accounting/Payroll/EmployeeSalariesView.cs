using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// An employee (Id) with the salary set up for them: job, attendance type and salary;
    /// EmployeeId is empty while no salary is set. The payroll screen also injects it to read the
    /// list through api/EmployeeSalary.
    /// </summary>
    public class EmployeeSalariesView
    {
        private readonly HttpClientHelper httpClientHelper;

        public EmployeeSalariesView()
        {
        }

        public EmployeeSalariesView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public int? EmployeeId { get; set; }
        public string PartnerCode { get; set; }
        public string EmployeeName { get; set; }
        public byte? JobId { get; set; }
        public string JobName { get; set; }
        public string JobTitle { get; set; }
        public byte? AttendanceTypeId { get; set; }
        public string TypeName { get; set; }
        public decimal? Salary { get; set; }

        public async Task<IEnumerable<EmployeeSalariesView>> Get()
        {
            return await httpClientHelper.Get<IEnumerable<EmployeeSalariesView>>("api/EmployeeSalary", true);
        }
    }
}
