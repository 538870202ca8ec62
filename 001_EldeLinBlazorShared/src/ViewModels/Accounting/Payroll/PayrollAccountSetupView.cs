/*
 * Links one kind of payroll amount to the ledger account it posts to, and reads and stores these
 * links at api/PayrollAccountSetup through an injected HttpClientHelper. Get, Add and Update work
 * on the data passed to them, not on the instance's own fields. They only work on an instance
 * built with the helper constructor.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// The ledger account the payroll books one kind of amount (AccountSetupTypeId) to. The account
    /// setup also injects it to read and store the links through api/PayrollAccountSetup.
    /// </summary>
    public class PayrollAccountSetupView
    {
        private readonly HttpClientHelper httpClientHelper;

        public PayrollAccountSetupView()
        {
        }

        public PayrollAccountSetupView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Builds a link ready to send, but sets no httpClientHelper, so Get, Add or Update on this
        /// instance would hit a null reference. CompanyId and Id stay 0.
        /// </summary>
        public PayrollAccountSetupView(int? AccountId, byte? AccountSetupTypeId)
        {
            this.AccountId = AccountId;
            this.AccountSetupTypeId = AccountSetupTypeId;
        }

        public int Id { get; set; }
        public int? AccountId { get; set; }
        public byte? AccountSetupTypeId { get; set; }
        public byte CompanyId { get; set; }

        /// <summary>
        /// Reads every stored link in one call.
        /// </summary>
        public async Task<IEnumerable<PayrollAccountSetupView>> Get()
        {
            return await httpClientHelper.Get<IEnumerable<PayrollAccountSetupView>>("api/PayrollAccountSetup", true);
        }

        public async Task<PayrollAccountSetupView> Add(PayrollAccountSetupView setup)
        {
            return await httpClientHelper.Add<PayrollAccountSetupView, PayrollAccountSetupView>("api/PayrollAccountSetup", setup, true);
        }

        public async Task<PayrollAccountSetupView> Update(PayrollAccountSetupView setup)
        {
            // The link is addressed by its Id; for example, Id 5 goes to
            // api/PayrollAccountSetup/5, and a link whose Id is still 0 goes to
            // api/PayrollAccountSetup/0.
            return await httpClientHelper.Update<PayrollAccountSetupView, PayrollAccountSetupView>($"api/PayrollAccountSetup/{setup.Id}", setup, true);
        }
    }
}
