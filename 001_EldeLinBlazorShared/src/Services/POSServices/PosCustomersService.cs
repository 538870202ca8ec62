/*
 * Calls the POS customer endpoints: add a customer, read or update a minimal view by id, list all
 * customers, and check whether contact details already exist. Each method is one awaited
 * HttpClientHelper request.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class PosCustomersService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosCustomersService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<PosCustomerView> AddCustomers(PosCustomerView PosCustomer)
    {
        return await httpClientHelper.Add<PosCustomerView,PosCustomerView>("api/PosCustomer/AddCustomer", PosCustomer, true); ;
    }

    public async Task<PosCustomerMinimalView> UpdateMinimalCustomerDetails(PosCustomerMinimalView PosCustomer)
    {
        // Goes through the helper's Add method, the same one AddCustomers uses, not Update.
        return await httpClientHelper.Add<PosCustomerMinimalView,PosCustomerMinimalView>("api/PosCustomer/UpdateCustomerDetailsMinimal", PosCustomer, true); ;
    }

    public async Task<PosCustomerMinimalView> GetMinimalCustomerDetails(int Id)
    {
        return await httpClientHelper.Get<PosCustomerMinimalView>($"api/PosCustomer/GetCustomerDetailsMinimal/{Id}", true); ;
    }



    public async Task<bool> CheckIfCustomerExsists(string ContactInfo,  string Email = "")
    {
        // ContactInfo and Email are joined into the path as given. With the default Email the URL
        // ends in "CheckCustomer/{ContactInfo}/".
        return await httpClientHelper.Get<bool>("api/PosCustomer/CheckCustomer/" + ContactInfo + "/" + Email, true); ;
    }

    public async Task<bool> CheckIfCustomerExsistsById(int Id, string ContactInfo, string Email = "")
    {
        // The path order is ContactInfo, then Id, then Email, which differs from the parameter
        // order.
        return await httpClientHelper.Get<bool>($"api/PosCustomer/CheckCustomerById/{ContactInfo}/{Id}/{Email}", true); ;
    }

    public async Task<IEnumerable<PosCustomerView>> GetCustomers()
    {
        return await httpClientHelper.Get<IEnumerable<PosCustomerView>>("api/PosCustomer/Customers", true); ;
    }
}
