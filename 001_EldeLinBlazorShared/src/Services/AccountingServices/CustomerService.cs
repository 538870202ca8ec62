/*
 * Each method maps one call onto an api/Customer route through HttpClientHelper: the paged list
 * escapes its search text, add returns a CustomerAddResponse rather than the customer, and delete
 * returns a CustomerActionResponseView.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Customer.
/// </summary>
public class CustomerService : ICustomerService
{
    private readonly HttpClientHelper httpClientHelper;

    public CustomerService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<CustomerDto>> GetCustomers()
    {
        // Returns every customer in one reply; GetCustomersPaged is the paged alternative on
        // api/Customer/Paged.
        return await httpClientHelper.Get<IEnumerable<CustomerDto>>("api/Customer", true);
    }

    public async Task<PagedList<CustomerDto>> GetCustomersPaged(PaginationParams paginationParams)
    {
        // Null search text becomes empty and is escaped, so "x y" goes as "x%20y".
        return await httpClientHelper.Get<PagedList<CustomerDto>>($"api/Customer/Paged?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<CustomerDto> GetCustomer(int id)
    {
        return await httpClientHelper.Get<CustomerDto>($"api/Customer/{id}", true);
    }

    public async Task<CustomerAddResponse> AddCustomer(CustomerDto customer)
    {
        // The reply is a CustomerAddResponse, not the saved CustomerDto; the helper takes the
        // reply type first.
        return await httpClientHelper.Add<CustomerAddResponse, CustomerDto>("api/Customer", customer, true);
    }

    public async Task<CustomerDto> UpdateCustomer(CustomerDto customer)
    {
        return await httpClientHelper.Update<CustomerDto, CustomerDto>($"api/Customer/{customer.Id}", customer, true);
    }

    public async Task<CustomerActionResponseView> DeleteCustomer(int id)
    {
        return await httpClientHelper.Delete<CustomerActionResponseView>($"api/Customer/{id}", true);
    }

    /// <summary>
    /// The walk-in customer the point of sale bills by default; the server creates it on first
    /// use.
    /// </summary>
    public async Task<CustomerDto> GetOrSetPOSCustomer()
    {
        // A plain Get, so each call asks the server afresh; nothing is cached here.
        return await httpClientHelper.Get<CustomerDto>("api/Customer/POSCustomer", true);
    }
}
