/*
 * Supplier list page at /ACC/Suppliers that renders SuppliersComp and a ScreenExplantionComp,
 * passing CallerId 1 to both. It has no parameters or state.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/ACC/Suppliers")]
    public class Suppliers : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SuppliersComp>(0);
            builder.AddAttribute(1, "CallerId", 1);
            builder.CloseComponent();
            // Screenid and Customid are fixed literals, so every visit renders the same
            // explanation entry.
            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 12);
            builder.AddAttribute(4, "Customid", (int?)74);
            builder.AddAttribute(5, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
