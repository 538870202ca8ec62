/*
 * Declares the asynchronous contract for product-category account setups and category taxes. It
 * covers adding a setup, updating one by int Id, bulk saving a list that reports a bool, and
 * reading setup types, category setups and category taxes.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;

public interface IProductAccountSetupService
{
    Task<ProductAccountSetupView> AddAccountSetup(ProductAccountSetupView productAccountSetup);
    Task<ProductAccountSetupView> UpdateCategoryAccountsetup(int Id,ProductAccountSetupView productAccountSetupView);
    Task<bool> SaveCategoryAcc(List<ProductAccountSetupView> productAccountSetupView);
    Task<IEnumerable<AccountSetupTypeDto>> GetAllAccountSetupTypes();
    /// <summary>
    /// CategoryId is a nullable int, so null is a legal argument here.
    /// </summary>
    Task<IEnumerable<ProductAccountSetupView>> GetCategoriesAcc(int? CategoryId);
    Task<List<CategoryTaxesDto>> GetCategorytaxes();
    Task<CategoryTaxesDto> UpdateCategorytaxes(CategoryTaxesDto category);

}
