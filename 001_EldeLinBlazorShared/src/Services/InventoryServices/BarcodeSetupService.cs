/*
 * Serves barcode setup data to the Blazor client and keeps one in-memory copy of the list.
 * GetBarcodeSetups must run first to fill barcodesetups. ReturnBarcodeSetups only wraps that list,
 * so after a create, update or delete it still shows what was last fetched until GetBarcodeSetups
 * runs again. All other methods make a single request each through HttpClientHelper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Client for api/BarcodeSetup: how generated barcodes are built. GetBarcodeSetups loads the
    /// list into barcodesetups, which ReturnBarcodeSetups then serves without a request.
    /// </summary>
    public class BarcodeSetupService : IBarcodeSetupService
    {
        private readonly HttpClientHelper httpClientHelper;

        public BarcodeSetupService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Starts as an empty list, so ReturnBarcodeSetups yields an empty sequence rather than
        /// null before the first load. It is public and settable, so callers can replace it as
        /// well.
        /// </summary>
        public List<BarcodeSetupViewModel> barcodesetups { get; set; } = new List<BarcodeSetupViewModel>();

        public async Task GetBarcodeSetups()
        {
            // A null result is replaced by an empty list, which keeps barcodesetups non-null after
            // every load.
            barcodesetups = await httpClientHelper.Get<List<BarcodeSetupViewModel>>("api/BarcodeSetup", true) ?? new List<BarcodeSetupViewModel>();
        }

        public Task<IEnumerable<BarcodeSetupViewModel>> ReturnBarcodeSetups()
        {
            // No request is made here. The current list instance is wrapped in an
            // already-completed task, without copying.
            return Task.FromResult<IEnumerable<BarcodeSetupViewModel>>(barcodesetups);
        }

        public async Task<BarcodeSetupViewModel> GetSingleBarcodeSetup(int id)
        {
            return await httpClientHelper.Get<BarcodeSetupViewModel>($"api/BarcodeSetup/{id}", true);
        }

        public async Task CreateNewBarcodeSetup(BarcodeSetupViewModel Setup)
        {
            // The saved setup returned by Add is discarded. Callers see it only after reloading
            // with GetBarcodeSetups.
            await httpClientHelper.Add<BarcodeSetupViewModel, BarcodeSetupViewModel>("api/BarcodeSetup", Setup, true);
        }

        public async Task<BarcodeSetupViewModel> UpdateBarcodeSetup(BarcodeSetupViewModel Setup)
        {
            return await httpClientHelper.Update<BarcodeSetupViewModel, BarcodeSetupViewModel>($"api/BarcodeSetup/{Setup.Id}", Setup, true);
        }

        public async Task DeleteBarcodeSetup(int id)
        {
            // Uses the untyped Delete, so the caller only learns that the call finished.
            await httpClientHelper.Delete($"api/BarcodeSetup/{id}", true);
        }

        public async Task<IEnumerable<BarcodeEncodingDto>> GetAllBarcodeEncodings()
        {
            return await httpClientHelper.Get<IEnumerable<BarcodeEncodingDto>>("api/BarcodeSetup/Encodings", true);
        }

        public async Task<IEnumerable<BarcodeTypeDto>> GetAllBarcodeTypes()
        {
            return await httpClientHelper.Get<IEnumerable<BarcodeTypeDto>>("api/BarcodeSetup/Types", true);
        }
    }
}
