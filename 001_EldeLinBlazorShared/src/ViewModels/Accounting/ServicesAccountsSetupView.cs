/*
 * Holds one link between a service type and the ledger account for an AccountSetupTypeId, and
 * reads and writes these links through the injected HttpClientHelper. The same type serves as the
 * data sent and received and as the service that sends it. Only an instance built with the helper
 * constructor can make calls.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// The ledger account a service type books one kind of amount (AccountSetupTypeId) to. The
    /// account setup also injects it to read and store the links through api/ServicesAccountsSetup.
    /// </summary>
    public class ServicesAccountsSetupView
    {
        private readonly HttpClientHelper httpClientHelper;

        /// <summary>
        /// Leaves httpClientHelper null, so an instance built this way can hold data but cannot
        /// call the API.
        /// </summary>
        public ServicesAccountsSetupView()
        {
        }

        public ServicesAccountsSetupView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Builds a link for sending; Id and CompanyId stay 0.
        /// </summary>
        public ServicesAccountsSetupView(int? AccountId, int ServiceTypeId, byte? AccountSetupTypeId)
        {
            this.AccountId = AccountId;
            this.ServiceTypeId = ServiceTypeId;
            this.AccountSetupTypeId = AccountSetupTypeId;
        }

        public int? AccountId { get; set; }
        public byte? AccountSetupTypeId { get; set; }
        public byte CompanyId { get; set; }
        public int ServiceTypeId { get; set; }
        public int Id { get; set; }

        public async Task<IEnumerable<ServicesAccountsSetupView>> GetListByTypeAndComp(int ServiceTypeId)
        {
            // Only ServiceTypeId is sent, and the reply is returned as the helper gives it, with
            // no empty-list fallback.
            return await httpClientHelper.Get<IEnumerable<ServicesAccountsSetupView>>($"api/ServicesAccountsSetup?ServiceTypeId={ServiceTypeId}", true);
        }

        public async Task<ServicesAccountsSetupView> Add(ServicesAccountsSetupView setup)
        {
            return await httpClientHelper.Add<ServicesAccountsSetupView, ServicesAccountsSetupView>("api/ServicesAccountsSetup", setup, true);
        }

        public async Task<ServicesAccountsSetupView> Update(ServicesAccountsSetupView setup)
        {
            // The URL takes setup.Id, so the link must already exist on the server.
            return await httpClientHelper.Update<ServicesAccountsSetupView, ServicesAccountsSetupView>($"api/ServicesAccountsSetup/{setup.Id}", setup, true);
        }
    }
}
