/*
 * Exposes the shared SuppliersComp component at an inventory route, behind authorization and the
 * inventory layout, and renders nothing besides that component.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using System.Runtime.CompilerServices;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Pages;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route($"/INV/Suppliers")]
    public class Suppliers : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SuppliersComp>(0);
            // CallerId is passed as a fixed literal, and its meaning is defined inside
            // SuppliersComp.
            builder.AddAttribute(1, "CallerId", 2);
            builder.CloseComponent();
        }
    }
}
