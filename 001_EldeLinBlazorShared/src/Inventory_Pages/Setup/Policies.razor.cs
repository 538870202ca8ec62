/*
 * Adds an HttpClient, supplied by Blazor dependency injection, to the Policies page class.
 */
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup
{
    public partial class Policies
    {
        /// <summary>
        /// Blazor assigns this after construction, so it is still null inside the constructor and
        /// usable from lifecycle methods onward.
        /// </summary>
        [Inject] private HttpClient Http { get; set; }

    }
}
