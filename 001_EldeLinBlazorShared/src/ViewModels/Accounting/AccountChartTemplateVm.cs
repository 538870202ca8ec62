using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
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

namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountChartTemplateVm
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public string CodeAndName { get; set; }
    }
}
