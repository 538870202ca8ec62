/*
 * Manages the per-location payment setup rows through api/PosPaymentSetup: the payment types to
 * choose from, the setups of one location, and adding, updating and deleting a setup. Update and
 * delete address the row by the setup's own Id, so both need a setup whose Id is set.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/PosPaymentSetup: the account each payment type posts to, per location.
/// </summary>
public class PosPaymentSetupService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosPaymentSetupService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<List<PaymentType>> GetPaymentTypes()
    {
        return await httpClientHelper.Get<List<PaymentType>>("api/PosPaymentSetup/PaymentTypes", true);
    }

    public async Task<IEnumerable<PosPaymentSetupView>> GetPaymentSetups(int LocationId)
    {
        // Only the rows of the given location are asked for, so each location's setups are loaded
        // separately.
        return await httpClientHelper.Get<IEnumerable<PosPaymentSetupView>>($"api/PosPaymentSetup?LocationId={LocationId}", true);
    }

    public async Task<PosPaymentSetupView> AddPayment(PosPaymentSetupView setup)
    {
        return await httpClientHelper.Add<PosPaymentSetupView, PosPaymentSetupView>("api/PosPaymentSetup", setup, true);
    }

    public async Task<PosPaymentSetupView> UpdatePayment(PosPaymentSetupView setup)
    {
        return await httpClientHelper.Update<PosPaymentSetupView, PosPaymentSetupView>($"api/PosPaymentSetup/{setup.Id}", setup, true);
    }

    public async Task<PosPaymentSetupView> DeletePayment(PosPaymentSetupView setup)
    {
        // Only setup.Id is used, in the route. The rest of the object is not passed to the helper.
        return await httpClientHelper.Delete<PosPaymentSetupView>($"api/PosPaymentSetup/{setup.Id}", true);
    }
}
