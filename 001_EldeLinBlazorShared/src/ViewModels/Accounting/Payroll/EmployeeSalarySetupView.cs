/*
 * Carries one employee's job, attendance type and salary, and sends such records to
 * api/EmployeeSalary through the HttpClientHelper it is built with. Data and calls live on the
 * same class, so only an instance built with a helper can send.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// The salary set up for one employee. The payroll screen also injects it to store the salary
    /// through api/EmployeeSalary.
    /// </summary>
    public class EmployeeSalarySetupView
    {
        private readonly HttpClientHelper httpClientHelper;

        /// <summary>
        /// An instance made with this constructor has no httpClientHelper, so calling Add or Update
        /// on it fails with a null reference.
        /// </summary>
        public EmployeeSalarySetupView()
        {
        }

        public EmployeeSalarySetupView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int EmployeeId { get; set; }
        public byte? JobId { get; set; }
        public string JobTitle { get; set; }
        public byte? AttendanceTypeId { get; set; }
        public decimal? Salary { get; set; }

        /// <summary>
        /// Sends the argument, not this instance, and returns whatever HttpClientHelper.Add
        /// returns.
        /// </summary>
        public async Task<EmployeeSalarySetupView> Add(EmployeeSalarySetupView salary)
        {
            return await httpClientHelper.Add<EmployeeSalarySetupView, EmployeeSalarySetupView>("api/EmployeeSalary", salary, true);
        }

        public async Task<EmployeeSalarySetupView> Update(EmployeeSalarySetupView salary)
        {
            // The record is addressed by EmployeeId in the path; for example, EmployeeId 12 goes
            // to api/EmployeeSalary/12.
            return await httpClientHelper.Update<EmployeeSalarySetupView, EmployeeSalarySetupView>($"api/EmployeeSalary/{salary.EmployeeId}", salary, true);
        }
    }
}
