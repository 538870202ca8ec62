/*
 * Gives the PriceGroup component's partial class an HttpClient that Blazor's dependency injection
 * supplies, for use by the rest of the component.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Neodynamic.Blazor.JSPrintManager;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Cards;
using Microsoft.AspNetCore.Http;
using System.Net.Http;
using System.Net.Http.Headers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup
{
    public partial class PriceGroup
    {

        /// <summary>
        /// Blazor assigns this after construction and before OnInitialized runs, so it can't be
        /// used in a constructor; default! only silences the nullable warning until then.
        /// </summary>
        [Inject] private HttpClient Http { get; set; } = default!;
       

    }
}
