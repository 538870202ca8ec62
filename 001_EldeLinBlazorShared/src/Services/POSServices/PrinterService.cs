/*
 * Client for printer records under api/Printers. It reads printers by id or by name, pages through
 * them with a search filter, adds, updates and deletes them, and sends a test print.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PrinterService
    {
        private readonly HttpClientHelper httpClientHelper;

        public PrinterService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<PrinterView> GetPrinter(int Id)
        {
            return await httpClientHelper.Get<PrinterView>($"api/Printers/{Id}", true);
        }
        public async Task<PrinterView> GetPrinterByName(string Name)
        {
            return await httpClientHelper.Get<PrinterView>($"api/Printers/GetPrinterByName/" + Name, true);
        }

        /// <summary>
        /// As in the shift listing, the search text is escaped and a null search is sent as empty;
        /// page number and size go straight into the query.
        /// </summary>
        public async Task<PagedList<PrinterView>> GetPrinters(PaginationParams paginationParams)
        {
            return await httpClientHelper.Get<PagedList<PrinterView>>($"api/Printers?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }

        public async Task<PrinterView> AddPrinter(PrinterView printer)
        {
            return await httpClientHelper.Add<PrinterView, PrinterView>($"api/Printers", printer, true);
        }
        /// <summary>
        /// Deletion uses the helper's body-less Update with the id in a Delete sub-route and
        /// returns the printer view the server sends back.
        /// </summary>
        public async Task<PrinterView> DeletePrinter(int Id)
        {
            return await httpClientHelper.Update<PrinterView>($"api/Printers/Delete/{Id}", true);
        }
        public async Task<PrinterView> UpdatePrinter(PrinterView Printer)
        {
            return await httpClientHelper.Update<PrinterView, PrinterView>("api/Printers", Printer, true);
        }
        /// <summary>
        /// PrinterId goes in the route and the PrinterTestView goes as the body. The route starts
        /// at PrintReceipt rather than api/Printers, and the result is read as a string.
        /// </summary>
        public async Task<string> PrinterTest(int PrinterId, PrinterTestView Printer)
        {
            return await httpClientHelper.Update<string, PrinterTestView>($"PrintReceipt/{PrinterId}", Printer, true);

        }
    }
}
