/*
 * Loads the signed-in user's permission map for each of seven screen codes when the dashboard
 * component initializes. It then loads a dictionary and the list of document statuses. It also
 * offers a helper that navigates to a relative route. The permission calls run one after another,
 * each awaited before the next starts, and the dictionary and status loads follow them, so none of
 * this data is complete until every call has finished.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class INVDashboardBase : ComponentBase
    {
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IAuthService AuthService { get; set; }
        [Inject] public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        [Inject] public LanguageHelper LanguageHelper { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until OnInitializedAsync reaches the dictionary
        /// load.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; }
        public List<DocumentStatus> DocumentStatuses { get; set; } = new List<DocumentStatus>();

        /// <summary>
        /// Each permission map starts empty rather than null, so markup can read it while
        /// OnInitializedAsync is still awaiting.
        /// </summary>
        public Dictionary<string, string> LCPR_Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> LUPR_Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> PPO_Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> TPPR_Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> TSPR_Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> AAZIF_Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> IIT_Perms { get; set; } = new Dictionary<string, string>();

        protected async override Task OnInitializedAsync()
        {
            LCPR_Perms = await AuthService.GetUserScreenPerms("LCPR");
            LUPR_Perms = await AuthService.GetUserScreenPerms("LUPR");
            AAZIF_Perms = await AuthService.GetUserScreenPerms("AAZIF");
            PPO_Perms = await AuthService.GetUserScreenPerms("PPO");
            TPPR_Perms = await AuthService.GetUserScreenPerms("TPPR");
            TSPR_Perms = await AuthService.GetUserScreenPerms("TSPR");
            IIT_Perms = await AuthService.GetUserScreenPerms("IIT");

            PDictionary = await Dictionary.GetDictionary(1);
            DocumentStatuses = (await PurchaseOrderService.getAllDocumentStatus()).ToList();
        }


        public void Link(string Link)
        {

            // Prepends a slash so the argument is resolved from the site root, e.g. "Transfers"
            // becomes "/Transfers"; forceLoad and replace are both false, so routing stays inside
            // the app and a history entry is added.
            NavigationManager.NavigateTo("/" + Link, false, false);
        }
    }
}
