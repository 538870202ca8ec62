/*
 * Reads, creates, updates and posts reconciliation headers through api/PosConcil, one request per
 * method, with no state kept.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/PosConcil: the accounting side of a point-of-sale reconciliation.
/// </summary>
public class PosConcileService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosConcileService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<PosConcilHeader> GetPosConcil(int Id)
    {
        return await httpClientHelper.Get<PosConcilHeader>($"api/PosConcil/{Id}", true);
    }

    public async Task<PosConcilHeader> CreatePosConcil(PosConcilHeader posConcil)
    {
        return await httpClientHelper.Add<PosConcilHeader, PosConcilHeader>("api/PosConcil", posConcil, true);
    }

    public async Task<PosConcilHeader> UpdatePosConcil(PosConcilHeader posConcil)
    {
        // No id appears in the route, so which reconciliation changes rests on the header sent in
        // the body.
        return await httpClientHelper.Update<PosConcilHeader, PosConcilHeader>("api/PosConcil", posConcil, true);
    }

    public async Task<PosConcilHeader> PostPosConcil(int Id)
    {
        // Posting needs only the id in the route. The caller gets the header back as the server
        // returns it, not its own local copy.
        return await httpClientHelper.Update<PosConcilHeader>($"api/PosConcil/Post/{Id}", true);
    }
}
