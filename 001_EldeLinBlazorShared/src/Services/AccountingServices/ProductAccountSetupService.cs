/*
 * Maintains the posting accounts and taxes attached to product categories through
 * api/ProductAccountSetup. Single rows are added, or updated by id. SaveCategoryAcc sends a whole
 * list in one update and reports success as a bool. The lookups return the setup types, the rows
 * of one category and the category tax settings.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/ProductAccountSetup: the accounts and taxes product categories post to.
/// </summary>
public class ProductAccountSetupService : IProductAccountSetupService
{
    private readonly HttpClientHelper httpClientHelper;

    public ProductAccountSetupService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<ProductAccountSetupView> AddAccountSetup(ProductAccountSetupView productAccountSetup)
    {
        return await httpClientHelper.Add<ProductAccountSetupView, ProductAccountSetupView>("api/ProductAccountSetup", productAccountSetup, true);
    }

    public async Task<ProductAccountSetupView> UpdateCategoryAccountsetup(int Id, ProductAccountSetupView productAccountSetupView)
    {
        // The Id argument fills the route and is passed apart from the view, so it decides which
        // row is addressed.
        return await httpClientHelper.Update<ProductAccountSetupView, ProductAccountSetupView>($"api/ProductAccountSetup/{Id}", productAccountSetupView, true);
    }

    public async Task<bool> SaveCategoryAcc(List<ProductAccountSetupView> productAccountSetupView)
    {
        // The whole list goes in one request body, so many category rows are saved in a single
        // round trip.
        return await httpClientHelper.Update<bool, List<ProductAccountSetupView>>("api/ProductAccountSetup/Categories", productAccountSetupView, true);
    }

    public async Task<IEnumerable<AccountSetupTypeDto>> GetAllAccountSetupTypes()
    {
        return await httpClientHelper.Get<IEnumerable<AccountSetupTypeDto>>("api/ProductAccountSetup/SetupTypes", true);
    }

    /// <summary>
    /// A null category gives the company-wide rows.
    /// </summary>
    public async Task<IEnumerable<ProductAccountSetupView>> GetCategoriesAcc(int? CategoryId)
    {
        // A null CategoryId formats as empty text, leaving CategoryId= with no value in the query.
        return await httpClientHelper.Get<IEnumerable<ProductAccountSetupView>>($"api/ProductAccountSetup/Categories?CategoryId={CategoryId}", true);
    }

    public async Task<List<CategoryTaxesDto>> GetCategorytaxes()
    {
        return await httpClientHelper.Get<List<CategoryTaxesDto>>("api/ProductAccountSetup/CategoryTaxes", true);
    }

    public async Task<CategoryTaxesDto> UpdateCategorytaxes(CategoryTaxesDto category)
    {
        // There is no id in the route, so which category changes rests on the body.
        return await httpClientHelper.Update<CategoryTaxesDto, CategoryTaxesDto>("api/ProductAccountSetup/CategoryTaxes", category, true);
    }
}
