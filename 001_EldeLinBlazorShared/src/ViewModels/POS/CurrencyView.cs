using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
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
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Domain.POSQuavoto.Downloads;

namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class CurrencyView
    {
        public UnitOfMeasureDto? BaseUnit { get; set; }
        public CurrencyView Clone() => (CurrencyView)MemberwiseClone();
        public string CurrencyFullName { get; set; }
        public string CurrencyName { get; set; }
        public int DecimalPlaces { get; set; }
        public byte Id { get; set; }
        public bool IsRight { get; set; }
        public string Label { get; set; }
        public string LabelSubUnit { get; set; }
        public List<PosCurrencyDenomination> PosCurrencyDenominations { get; set; }
        public decimal Rate { get; set; }
        public string Rounding { get; set; }
        public bool ShowInProfiles { get; set; }
        public string Symbol { get; set; }
    }
}
