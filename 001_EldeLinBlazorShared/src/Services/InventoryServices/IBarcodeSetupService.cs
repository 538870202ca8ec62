/*
 * Pairs a settable barcodesetups list with GetBarcodeSetups, which returns no value, and with
 * ReturnBarcodeSetups, which returns the setups directly; it also lists barcode encodings and
 * types.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IBarcodeSetupService
    {
        List<BarcodeSetupViewModel> barcodesetups { get; set; }

        Task GetBarcodeSetups();

        Task<BarcodeSetupViewModel> GetSingleBarcodeSetup(int id);

        Task DeleteBarcodeSetup(int id);

        Task CreateNewBarcodeSetup(BarcodeSetupViewModel Setup);

        Task<BarcodeSetupViewModel> UpdateBarcodeSetup(BarcodeSetupViewModel Setup);

        Task<IEnumerable<BarcodeSetupViewModel>> ReturnBarcodeSetups();

        Task<IEnumerable<BarcodeEncodingDto>> GetAllBarcodeEncodings();
        
        Task<IEnumerable<BarcodeTypeDto>> GetAllBarcodeTypes();
    }
}
