using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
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
using EldeLin.Domain.Catalog;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantView
    {
        public string BusinessEmail { get; set; }
        public string BusinessName { get; set; }
        public TenantView Clone() => (TenantView)MemberwiseClone();
        public string CountryCode { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ID { get; set; }
        public bool IsPosRequired { get; set; }
        public string Name { get; set; }
        public int NumberOfDevices { get; set; }
        public int? NumberOfUsers { get; set; }
        public string PhoneNumber { get; set; }
        public int PlanTypeId { get; set; }
        public List<SqlServerSetting> SqlServerSettings { get; set; } = new();
        public ICollection<TenantTermination> TenantTerminations { get; set; }
    }
}
