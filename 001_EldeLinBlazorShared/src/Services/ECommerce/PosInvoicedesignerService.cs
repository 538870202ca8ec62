/*
 * Reads and updates the POS invoice design through the injected HttpClientHelper.
 */
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Services.ECommerce ;


public class PosInvoicedesignerService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosInvoicedesignerService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<PosInvoiceDesignerView> GetDesign()
    {
        return await httpClientHelper.Get<PosInvoiceDesignerView>("api/PosInvoiceDesigner");
    }


    public async Task<PosInvoiceDesignerView> UpdateDesignProfile(PosInvoiceDesignerView NewDesign)
    {
        // The full design is sent, and the server's version is returned for the caller to replace
        // its local copy.
        return await httpClientHelper.Update<PosInvoiceDesignerView, PosInvoiceDesignerView>("api/PosInvoiceDesigner/UpdateDesign", NewDesign);
    }
}
