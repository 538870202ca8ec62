using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using EldeLin.Domain.InventoryQuavoto.Product;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Client for api/Pricing: pricing types and barcode labels. The server renders labels as ZPL;
    /// a network printer is printed to by the server, a local one by the screen.
    /// </summary>
    public class PricingService : IPricingService
    {
        private readonly HttpClientHelper httpClientHelper;

        public PricingService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<PricingType>> GetPricingTypes()
        {
            return await httpClientHelper.Get<IEnumerable<PricingType>>("api/Pricing/Types", true);
        }

        /// <summary>
        /// The label's ZPL with the print details, including the printer to send it to.
        /// </summary>
        public async Task<PrintDetailsDto> GetBarcodeZPL(BarcodePrintVM printDetails)
        {
            return await httpClientHelper.Add<PrintDetailsDto, BarcodePrintVM>("api/Pricing/BarcodeZPL", printDetails, true);
        }

        /// <summary>
        /// The barcodes received on a goods receipt, with how many labels each needs.
        /// </summary>
        public async Task<IEnumerable<BarcodeprintingDto>> GetGRNBarcodes(string refNum)
        {
            return await httpClientHelper.Get<IEnumerable<BarcodeprintingDto>>($"api/Pricing/GRNBarcodes?refNum={Uri.EscapeDataString(refNum ?? string.Empty)}", true);
        }

        /// <summary>
        /// Has the server print the labels on the location's network printer.
        /// </summary>
        public async Task<BarcodePrintStatus> PrintMultipleBarcodes(LocationPrinterViewModel Printer, List<PrintRequestVM> BarcodeToPrint)
        {
            return await httpClientHelper.Add<BarcodePrintStatus, object>("api/Pricing/PrintMultipleBarcodes", new { Printer, Barcodes = BarcodeToPrint }, true);
        }
    }
}
