/*
 * Declares pricing type lookup and barcode printing. One member takes a BarcodePrintVM and returns
 * a PrintDetailsDto, one returns barcodes for a refNum, and one takes a printer and a list of
 * PrintRequestVM and returns a BarcodePrintStatus.
 */
using EldeLin.Domain.InventoryQuavoto.Product;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using System.Net.Http.Json;
using System.Text.Json;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IPricingService
    {
        Task<IEnumerable<PricingType>> GetPricingTypes();
        Task<PrintDetailsDto> GetBarcodeZPL(BarcodePrintVM printDetails);
        Task<IEnumerable<BarcodeprintingDto>> GetGRNBarcodes(string refNum);
        Task<BarcodePrintStatus> PrintMultipleBarcodes(LocationPrinterViewModel Printer, List<PrintRequestVM> BarcodeToPrint);
    }
}
