using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// The company's payroll month: the day it starts and the day it ends. The payroll setup also
    /// injects it to read and store the setup through api/PayrollSetup.
    /// </summary>
    public class PayrollSetupView
    {
        private readonly HttpClientHelper httpClientHelper;

        public PayrollSetupView()
        {
        }

        public PayrollSetupView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public byte? MonthStart { get; set; }
        public byte? MonthEnd { get; set; }

        public async Task<PayrollSetupView> Get()
        {
            return await httpClientHelper.Get<PayrollSetupView>("api/PayrollSetup", true);
        }

        public async Task<PayrollSetupView> Update(PayrollSetupView setup)
        {
            return await httpClientHelper.Update<PayrollSetupView, PayrollSetupView>("api/PayrollSetup", setup, true);
        }
    }
}
