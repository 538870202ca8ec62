/*
 * Backs an authorized payroll setup page whose initialization loads a translation dictionary, the
 * user's permissions and the current payroll setup, then picks a caller kind and id from CallerId.
 * SaveChanges reuses that state: it needs the EDIT permission, writes the chosen pay-period days
 * back through the injected payroll setup service, and then asks a child account-setup component
 * to save. Failures go to the cascading Error handler.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Payroll;

namespace EldeLin.Blazor.Shared.Pages.HR
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Setup")]
    public partial class SetUpHR : ComponentBase
    {
        public Dictionary<string, string> CDictionary { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public PayrollSetupView _PayrollSetup { get; set; }
        [Inject] public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] private LanguageHelper lang { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [CascadingParameter]
        public Shared.Error Error { get; set; } = new Shared.Error();
        [Parameter] public Dictionary<string, string> Perms { get; set; }
        [Parameter] public int CallerId { get; set; } = 1;
        public int custCallerId { get; set; }
        public int custId { get; set; }
        public PayrollSetupView payrollSetupView { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public bool value { get; set; }
        public byte? CompanyId { get; set; }
        private ProductAccountSetupsComp accountSetupsComp { get; set; }
        public bool dic { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
            // Loaded first because SaveChanges looks up its success message by key in this
            // dictionary.
            CDictionary = await DictionaryService.GetDictionary(165);
            // Opened from the menu, the page reads the user's rights on the payroll setup's screen.
            Perms ??= await authService.GetUserScreenPerms("VHAKC");
            payrollSetupView = await _PayrollSetup.Get();
            value = true;
            // CallerId defaults to 1, so only an explicit 2 selects the HR caller and id 180; any
            // other value gets the accounting caller and 179.
            if (CallerId == 2)
            {
                custCallerId = (int)FormCaller.HRSetup;
                custId = 180;
            }
            else
            {
                custCallerId = (int)FormCaller.AccountingHRSetup;
                custId = 179;
            }
        }

        /// <summary>
        /// Catches its own exceptions and reports them through Error, so a failing update or child
        /// save shows no success toast.
        /// </summary>
        public async void SaveChanges()
        {
            try
            {
                // Without the EDIT key nothing is saved and no message is shown.
                if(Perms.ContainsKey("EDIT")){
                    if (DateFrom != null)
                    {
                        if (DateTo != null)
                        {
                            // Only the day of month is kept: a 25 March start and a 24 April end
                            // store MonthStart 25 and MonthEnd 24. The period is updated only when
                            // both dates are set.
                            payrollSetupView.MonthStart = (byte?)DateFrom!.Value.Day;
                            payrollSetupView.MonthEnd = (byte?)DateTo!.Value.Day;
                            await _PayrollSetup.Update(payrollSetupView);
                        }
                    }
                    // Skipped while no component has been assigned to this field.
                    if (accountSetupsComp != null)
                        await accountSetupsComp.SavePayroll();
                    // Also shown when no dates were chosen and only the child save ran.
                    toastService.ShowSuccess(CDictionary["Changes saved successfully"]);
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
    }
}
