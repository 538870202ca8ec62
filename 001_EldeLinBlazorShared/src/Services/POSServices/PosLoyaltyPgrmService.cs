/*
 * Reads and saves loyalty programme settings and reads the company currency. Each operation is one
 * HttpClientHelper call that returns the server's deserialized reply.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;


namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosLoyaltyPgrmService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosLoyaltyPgrmService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<CompanyCurrencyView> GetCompanyCurrrency()
        {
            return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo", true);
        }
        public async Task<LoyaltyPgrmSettingsView> GetLoyaltyPgrmSettings()
        {
            return await httpClientHelper.Get<LoyaltyPgrmSettingsView>($"api/PosLoyaltyPgrm/Settings", true);
        }
        /// <summary>
        /// Sends the settings to the base route. AddLoyaltyPgrmSettings sends the same view type to
        /// the Add route, and both use the helper's Update call, so saving and adding differ only
        /// by route.
        /// </summary>
        public async Task<LoyaltyPgrmSettingsView> UpdateLoyaltyPgrmSettings(LoyaltyPgrmSettingsView RoyaltyPgrm)
        {

            return await httpClientHelper.Update<LoyaltyPgrmSettingsView, LoyaltyPgrmSettingsView>("api/PosLoyaltyPgrm", RoyaltyPgrm, true);
        }
        public async Task<LoyaltyPgrmSettingsView> AddLoyaltyPgrmSettings(LoyaltyPgrmSettingsView RoyaltyPgrm)
        {
            return await httpClientHelper.Update<LoyaltyPgrmSettingsView, LoyaltyPgrmSettingsView>("api/PosLoyaltyPgrm/Add", RoyaltyPgrm, true);
        } 
    }
}
