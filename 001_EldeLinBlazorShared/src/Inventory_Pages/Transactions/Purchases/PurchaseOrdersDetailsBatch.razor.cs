/*
 * Supplies the HttpClient that the page's partials use for their REST and report calls.
 */
using ISO3166;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        /// <summary>
        /// Blazor assigns this injected property after construction, so it is only usable from
        /// lifecycle methods onward.
        /// </summary>
        [Inject]
        private HttpClient Http { get; set; }
    }
}
