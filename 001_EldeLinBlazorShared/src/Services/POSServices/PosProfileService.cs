/*
 * Client for a location's POS profile and its currency setup. It reads a profile by location id or
 * for the user's own location, plus the payment types, all POS currencies, the currencies selected
 * for a location, and a profile's default opening balance by denomination. The update methods send
 * back the edited profile, the selected currency list or the denomination list and return what the
 * server replies. Every call goes through HttpClientHelper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosProfileService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosProfileService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        /// <summary>
        /// LocationId is a short placed straight into the path, so 3 gives api/PosProfile/3.
        /// </summary>
        public async Task<PosProfileView> GetProfile(short LocationId)
        {
            return await httpClientHelper.Get<PosProfileView>($"api/PosProfile/{LocationId}", true);
        }
        public async Task<PosProfileView> GetUserLocationProfile()
        {
            return await httpClientHelper.Get<PosProfileView>($"api/PosProfile/UserLocation", true);
        }
        public async Task<IEnumerable<PaymentType>> GetPaymentType()
        {
            return await httpClientHelper.Get<IEnumerable<PaymentType>>("api/PosProfile/PaymentTypes", true);
        }
        public async Task<IEnumerable<CurrencyView>> GetAllPosCurrencies()
        {
            return await httpClientHelper.Get<IEnumerable<CurrencyView>>("api/PosCurrency/AllPosCurrencies", true);
        }
        /// <summary>
        /// ProfileID chooses which profile's denominations are read. UpdateDefaultOpeningBalance
        /// writes to the same profile id under a different route.
        /// </summary>
        public async Task<IEnumerable<PosOpeningBalanceByDenominationView>> GetDefaultOpeningBalance(int ProfileID)
        {
            return await httpClientHelper.Get<IEnumerable<PosOpeningBalanceByDenominationView>>($"api/PosCurrency/Denominations/{ProfileID}", true);
        }
        public async Task<IEnumerable<CurrencyView>> GetSelectedPosCurrencies()
        {
            return await httpClientHelper.Get<IEnumerable<CurrencyView>>("api/PosCurrency/PosCurrenciesOfSpecficLocation", true);
        }

        public async Task<PosProfileView> UpdateProfile(PosProfileView posProfileView)
        {
            return await httpClientHelper.Update<PosProfileView, PosProfileView>("api/PosProfile", posProfileView, true);
        }
        /// <summary>
        /// Sends CurrencyView items but reads the reply as LocationPosCurrencyView items. This
        /// route is under PosDownloads, while the currency reads use PosCurrency.
        /// </summary>
        public async Task<List<LocationPosCurrencyView>> UpdatePosCurrencies(List<CurrencyView> SelectedCurrencies)
        {
            return await httpClientHelper.Update<List<LocationPosCurrencyView>, List<CurrencyView>>("api/PosDownloads/AddSelectedPosCurrency", SelectedCurrencies, true);
        }
        public async Task<IEnumerable<PosOpeningBalanceByDenominationView>> UpdateDefaultOpeningBalance(int ProfileID, IEnumerable<PosOpeningBalanceByDenominationView> OpeningBalanceDenomination)
        {
            return await httpClientHelper.Update<IEnumerable<PosOpeningBalanceByDenominationView>, IEnumerable<PosOpeningBalanceByDenominationView>>($"api/PosCurrency/AddOpeningBalanceDenomination/{ProfileID}", OpeningBalanceDenomination, true);
        }
    }
}
