/*
 * Acts both as the data shape of a location's label printer and as a client for the printers
 * endpoints. Each method passes a relative URL to HttpClientHelper, adds the printer for writes,
 * and returns the helper's result. Only an instance built with the helper can make these calls.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup
{
    /// <summary>
    /// A label printer of a location. The barcode screens also inject it to read and store the
    /// printers through api/LocationPrinters.
    /// </summary>
    public class LocationPrinterViewModel
    {
        /// <summary>
        /// This is null on instances from the parameterless constructor, and API calls made on
        /// those instances fail.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public LocationPrinterViewModel()
        {
        }

        public LocationPrinterViewModel(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public short LocationId { get; set; }
        public byte CompanyId { get; set; }
        /// <summary>
        /// ConnectionType and PrinterIpAdress are strings passed through unchanged; PrinterName is
        /// nullable.
        /// </summary>
        public string ConnectionType { get; set; }
        public bool IsDefault { get; set; }
        public string PrinterIpAdress { get; set; }
        public string? PrinterName { get; set; }

        /// <summary>
        /// The printers of one location; location 0 lists the printers of every location.
        /// </summary>
        public async Task<IEnumerable<LocationPrinterViewModel>> GetAll(short LocationId)
        {
            // The location id goes into the query string.
            return await httpClientHelper.Get<IEnumerable<LocationPrinterViewModel>>($"api/LocationPrinters?LocationId={LocationId}", true);
        }

        public async Task<LocationPrinterViewModel> GetDefaultPrinter()
        {
            return await httpClientHelper.Get<LocationPrinterViewModel>("api/LocationPrinters/Default", true);
        }

        public async Task<LocationPrinterViewModel> Add(LocationPrinterViewModel printer)
        {
            return await httpClientHelper.Add<LocationPrinterViewModel>("api/LocationPrinters", printer, true);
        }

        public async Task<LocationPrinterViewModel> Update(LocationPrinterViewModel printer)
        {
            // The URL is keyed by printer.Id, so the object must carry the id of the row being
            // changed.
            return await httpClientHelper.Update<LocationPrinterViewModel>($"api/LocationPrinters/{printer.Id}", printer, true);
        }

        public async Task Delete(int Id)
        {
            await httpClientHelper.Delete($"api/LocationPrinters/{Id}", true);
        }
    }
}
