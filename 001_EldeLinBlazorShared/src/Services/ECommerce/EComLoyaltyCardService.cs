/*
 * Reads and updates the loyalty-card design profile through the injected HttpClientHelper.
 */
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Services.ECommerce ;


public class EComLoyaltyCardService
{
    private readonly HttpClientHelper httpClientHelper;

    public EComLoyaltyCardService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }
    public async Task<LoyaltyCardDesignView> GetDesignProfile()
    {
        return await httpClientHelper.Get<LoyaltyCardDesignView>($"api/LoyaltyCardDgn");
    }

    public async Task<LoyaltyCardDesignView> UpdateDesignProfile(LoyaltyCardDesignView NewDesign)
    {
        // Sends the whole design and returns the profile as the server answers it, rather than the
        // object that was sent.
        return await httpClientHelper.Update<LoyaltyCardDesignView, LoyaltyCardDesignView>("api/LoyaltyCardDgn/UpdateDesign", NewDesign);
    }

}
