/*
 * Wraps the expense product endpoints for listing, reading, creating, updating and deleting
 * expense items, and for setting an item's image path. Each method maps to one request and keeps
 * no state.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/ExpenseProduct: the expense items bills and disbursements are written against.
/// </summary>
public class ExpenseProductService : IExpenseProductService
{
    private readonly HttpClientHelper httpClientHelper;

    public ExpenseProductService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<ExpenseProduct>> GetExpenses()
    {
        return await httpClientHelper.Get<IEnumerable<ExpenseProduct>>("api/ExpenseProduct", true);
    }

    public async Task<ExpenseProduct> GetExpense(int id)
    {
        return await httpClientHelper.Get<ExpenseProduct>($"api/ExpenseProduct/{id}", true);
    }

    public async Task<ExpenseProduct> AddExpense(ExpenseProduct expenseProduct)
    {
        return await httpClientHelper.Add<ExpenseProduct, ExpenseProduct>("api/ExpenseProduct", expenseProduct, true);
    }

    public async Task<ExpenseProduct> UpdateExpense(ExpenseProduct expenseProduct)
    {
        // Unlike UpdateLogo, the id travels inside the body rather than in the route.
        return await httpClientHelper.Update<ExpenseProduct, ExpenseProduct>("api/ExpenseProduct", expenseProduct, true);
    }

    /// <summary>
    /// Points the expense at an uploaded image.
    /// </summary>
    public async Task<ExpenseProduct> UpdateLogo(int ExpenseId, string imagePath)
    {
        // The image path goes in the query string and is escaped, so slashes and spaces in it stay
        // part of the one value. A null path is sent as an empty value.
        return await httpClientHelper.Update<ExpenseProduct>($"api/ExpenseProduct/Logo/{ExpenseId}?imagePath={Uri.EscapeDataString(imagePath ?? string.Empty)}", true);
    }

    public async Task DeleteExpense(int id)
    {
        await httpClientHelper.Delete($"api/ExpenseProduct/{id}", true);
    }
}
