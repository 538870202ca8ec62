using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using EldeLin.Blazor.Shared.ViewModels.Assets;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class PayslipView
    {
        public string AccountName { get; set; }
        public string AdvancedSalary { get; set; }
        public int AttendanceDetailId { get; set; }
        public string EmployeeName { get; set; }
        public string JobTitle { get; set; }
        public decimal? Loan { get; set; }
        public decimal? NetSalary { get; set; }
        public string? PartnerCode { get; set; }
        public int PayableAccountId { get; set; }
        public string Salary { get; set; }
        public decimal? SalaryDeduction { get; set; }
    }
}
