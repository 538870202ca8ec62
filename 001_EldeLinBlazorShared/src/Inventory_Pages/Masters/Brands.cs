/*
 * Partial Brands component deriving from BrandsBase that adds two services through Blazor
 * dependency injection: a JavaScript interop runtime and a LanguageHelper.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using System.Net.Http.Headers;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Components.inputs;
using System.Net.Http.Json;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public partial class Brands : BrandsBase
    {
        /// <summary>
        /// Blazor fills this property during injection, and default! only silences the nullable
        /// warning until then.
        /// </summary>
        [Inject] IJSRuntime jsRunTime { get; set; } = default!;
        /// <summary>
        /// Filled by injection in the same way, but with no initializer.
        /// </summary>
        [Inject] LanguageHelper _languageHelper { get; set; }
    }
}
