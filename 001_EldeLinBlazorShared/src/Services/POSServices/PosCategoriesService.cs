/*
 * Reads all POS categories and writes one category back, each through a single HttpClientHelper
 * call.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class PosCategoriesService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosCategoriesService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<PosCategory>> GetPosCategories()
    {
        return await httpClientHelper.Get<IEnumerable<PosCategory>>("api/PosCategories/Categories", true); ;
    }
    public async Task<PosCategory> UpdatePosCategories(PosCategory Category)
    {
        // The URL carries no id; the whole Category object is the only thing sent with the Update
        // call.
        return await httpClientHelper.Update<PosCategory,PosCategory>("api/PosCategories", Category, true); ;
    }
}
