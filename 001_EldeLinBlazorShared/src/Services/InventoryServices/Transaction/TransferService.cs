using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Transaction
{
    /// <summary>
    /// Client for api/Transfer: stock transfers between locations, from draft through sending to
    /// receiving.
    /// </summary>
    public class TransferService
    {
        private readonly HttpClientHelper httpClientHelper;

        public TransferService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<TransferHeader> GetTransfer(int Id)
        {
            return await httpClientHelper.Get<TransferHeader>($"api/Transfer/{Id}", true);
        }

        /// <summary>
        /// The transfer with this reference number. Without ignoreValidation the server refuses
        /// one that cannot be referenced, such as a draft.
        /// </summary>
        public async Task<TransferHeader> GetTransfer(string RefNumber, bool ignoreValidation)
        {
            return await httpClientHelper.Get<TransferHeader>($"api/Transfer/ByReference?refNo={Uri.EscapeDataString(RefNumber ?? string.Empty)}&ignoreValidation={ignoreValidation}", true);
        }

        /// <summary>
        /// The user's draft transfers created today, for the quick-transfer screen.
        /// </summary>
        public async Task<List<GrnHeader>> GetTodaysDraftTransfers()
        {
            return await httpClientHelper.Get<List<GrnHeader>>("api/Transfer/TodaysDrafts", true);
        }

        public async Task<TransferHeader> CreateTransfer(TransferHeader header)
        {
            return await httpClientHelper.Add<TransferHeader, TransferHeader>("api/Transfer", header, true);
        }

        public async Task<TransferHeader> UpdateTransfer(TransferHeader header)
        {
            return await httpClientHelper.Update<TransferHeader, TransferHeader>($"api/Transfer/{header.Id}", header, true);
        }

        /// <summary>
        /// Changes the date or the location of a saved transfer; a null value leaves it as it is.
        /// </summary>
        public async Task<TransferHeader> ChangeDocumentHeaderInfo(TransferHeader header, DateTime? Date = null, short? LocationId = null)
        {
            var date = Date?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            return await httpClientHelper.Update<TransferHeader, TransferHeader>($"api/Transfer/ChangeDocumentHeaderInfo?newDate={date}&LocationId={LocationId}", header, true);
        }

        public async Task<TransferHeader> SendTransfer(int Id)
        {
            return await httpClientHelper.Update<TransferHeader>($"api/Transfer/Send/{Id}", true);
        }

        public async Task<TransferHeader> ReceiveTransfer(int Id)
        {
            return await httpClientHelper.Update<TransferHeader>($"api/Transfer/Receive/{Id}", true);
        }

        public async Task<TransferHeader> UnPostTransfer(int Id)
        {
            return await httpClientHelper.Update<TransferHeader>($"api/Transfer/UnPost/{Id}", true);
        }

        /// <summary>
        /// The products (with their units) that carry this barcode.
        /// </summary>
        public async Task<IEnumerable<ProductView>> GetProductByBarcode(string Barcode)
        {
            return await httpClientHelper.Get<IEnumerable<ProductView>>($"api/Transfer/Products?barcode={Uri.EscapeDataString(Barcode ?? string.Empty)}", true);
        }

        public async Task<IEnumerable<ProductView>> GetProductById(int Id)
        {
            return await httpClientHelper.Get<IEnumerable<ProductView>>($"api/Transfer/Products?productId={Id}", true);
        }
    }
}
