/*
 * Loads a voucher's header by Id, the active company's settings and a dictionary whenever the
 * component's parameters are set, exposing them for the markup to render. The flag dic turns true
 * only after all three loads finish.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components
{
    public partial class VoucherComp : ComponentBase
    {
        [Parameter]
        public bool ShowCostCenterColumn { get; set; } = true;

        public SfGrid<VoucherDetail> VoucherDetailsGrid;

        [Parameter] public int Id { get; set; }

        [Inject]
        public JournalVoucherService journalVoucherService { get; set; }

        [Inject]
        public NavigationManager NavManager { get; set; }

        [Inject]
        public SharedAuthService AuthService { get; set; }

        [Inject]
        public IDictionaryService DictionarySrv { get; set; }

        public Dictionary<string, string> LDictionary { get; set; }

        public bool dic { get; set; }

        public VoucherHeader voucherHeader { get; set; }
        public ComanySettings comanySettings { get; set; }

        public decimal DebitSum { get; set; }

        public decimal CreditSum { get; set; }

        protected async override Task OnParametersSetAsync()
        {
            try
            {
                // The settings request starts here without being awaited, so it runs while the
                // voucher header is fetched.
                var CS = AuthService.GetActiveCompanySettings();
                voucherHeader = await journalVoucherService.GetVoucherHeader(Id);
                // ??= awaits the started task only when no settings are held yet; on later
                // parameter sets the existing settings are kept.
                comanySettings ??= await CS;
                LDictionary = await DictionarySrv.GetDictionary(77);
                // Set only after every load above has succeeded.
                dic = true;
            }
            catch (Exception)
            {

                // Rethrows the original exception unchanged.
                throw;
            }
        }
    }
}
