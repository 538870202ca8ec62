/*
 * Holds an employee's record as settable properties, with company, currency, department, country
 * and account references kept as numeric ids.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class EmployeeViewModel
    {
        public string Address { get; set; }
        public byte CompanyId { get; set; }
        public byte CurrencyId { get; set; }
        public int? DepartmentId { get; set; }
        public string Email { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        /// <summary>
        /// Id starts at 0 rather than null, so a new record carries 0 until an id is assigned.
        /// </summary>
        public int? Id { get; set; } = 0;
        public bool? IsIndividual { get; set; }
        public string? Mobile { get; set; }
        public byte PartnerTypeId { get; set; }
        public string Phone { get; set; }
        public byte? CountryId { get; set; }
        public short? CreditLimit { get; set; }
        /// <summary>
        /// New instances start active.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int PayablesAccountId { get; set; }
        public int ReceivablesAccountId { get; set; }
    }
}
