/*
 * Supplies the purchase dashboard with the current user's permissions for three screens, a
 * dictionary from the dictionary service and the list of document statuses. All of these are
 * fetched once when the component initializes. It also provides a helper that navigates to a
 * root-relative path.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Charts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Purchase
{

    public class PurchaseDashboardBase : ComponentBase
    {
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.Contracts.IAuthService authService { get; set; }
        [Inject] public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.Contracts.IDictionaryService Dictionary { get; set; }        

        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }

        public List<DocumentStatus> DocumentStatuses { get; set; } = new List<DocumentStatus>();

		/// <summary>
		/// These start as empty dictionaries so they can be read during the first render, which
		/// Blazor runs before OnInitializedAsync finishes. PDictionary has no initializer and stays
		/// null until its call returns.
		/// </summary>
		public Dictionary<string, string> PPO_Perms { get; set; } = new();
        public Dictionary<string, string> TPPR_Perms { get; set; } = new();
		public Dictionary<string, string> AAZIF_Perms { get; set; } = new();


		/// <summary>
		/// Each call is awaited before the next one starts, so the five requests run one after
		/// another in this order.
		/// </summary>
		protected override async Task OnInitializedAsync()
        {
			AAZIF_Perms = await authService.GetUserScreenPerms("AAZIF");
			PPO_Perms = await authService.GetUserScreenPerms("PPO");
			TPPR_Perms = await authService.GetUserScreenPerms("TPPR");
			PDictionary = await Dictionary.GetDictionary(1);
            DocumentStatuses = (await PurchaseOrderService.getAllDocumentStatus()).ToList();
        }

        public void Link(string Link)
        {
            // Prefixing a slash makes the path root-relative, so Link("PUR/BillSettlement")
            // navigates to /PUR/BillSettlement.
            NavigationManager.NavigateTo("/" + Link);
        }
    }
}
