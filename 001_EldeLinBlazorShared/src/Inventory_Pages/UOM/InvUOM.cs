/*
 * Hosts the inventory units-of-measure page at the "/UOM" route for authorized users, inside the
 * inventory layout. It renders the UnitsOfMeasure editor with module code "INV", followed by a
 * screen explanation component.
 */
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace EldeLin.Blazor.Shared.Inventory_Pages.UOM
{
    [Layout(typeof(InventoryLayout))]
    [Authorize]
    [Route("/UOM")]
    public class InvUOM : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Render tree sequence numbers 0 to 6 are fixed constants that rise in order, so the
            // renderer can diff this output between renders.
            builder.OpenComponent<UnitsOfMeasure>(0);
            builder.AddAttribute(1, "ModuleCode", "INV");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", 27);
            builder.AddAttribute(5, "Customid", (int?)201);
            builder.AddAttribute(6, "CallerId", 2);
            builder.CloseComponent();
        }
    }
}
