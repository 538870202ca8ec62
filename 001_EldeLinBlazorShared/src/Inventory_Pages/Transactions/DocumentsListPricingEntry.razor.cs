/*
 * Blazor page that only signed-in users may open, shown inside InventoryLayout, which takes its
 * behavior from DocumentListPricingEntryBase and adds two injected services.
 */
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Net.Http;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    [Authorize]
    [Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]


    public partial class DocumentsListPricingEntry : DocumentListPricingEntryBase
    {
        /// <summary>
        /// Blazor sets this after the constructor runs, so it is not available in the constructor.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Resolved from the app's registered services when the component is created.
        /// </summary>
        [Inject]
        private HttpClient Http { get; set; }
    }

}
