/*
 * Checks a barcode and fetches the invoice for it as a string, through two HttpClientHelper calls.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class PosInvoiceLookupService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosInvoiceLookupService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<bool> CheckBarcode(string Barcode)
    {
        // Barcode is appended to the query as given; GetInvoice builds its query the same way.
        return await httpClientHelper.Get<bool>("api/PosA4Recipt/CheckBarcode?Barcode=" + Barcode, true); ;
    }
    public async Task<string> GetInvoice(string Barcode)
    {
        return await httpClientHelper.Get<string>("api/PosA4Recipt/PosA4Recipt?Barcode=" + Barcode, true); ;
    }
}
