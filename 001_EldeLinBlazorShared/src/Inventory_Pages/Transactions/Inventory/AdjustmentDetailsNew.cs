/*
 * Serves the inventory adjustment detail screen for both an existing document id and a new
 * document. It hands the form to AdjustmentsDetailsComp with a fixed document type, screen code,
 * base route and module code, then adds one ScreenExplantionComp whose Customid depends on whether
 * an id was supplied.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/Adjustments/{POId:int}")]
    [Route("/Adjustments/New")]
    public class AdjustmentDetailsNew : ComponentBase
    {
        /// <summary>
        /// Bound from the int route segment; /Adjustments/New has no segment, so POId stays 0
        /// there, and BuildRenderTree treats 0 as the new-document case.
        /// </summary>
        [Parameter] public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdjustmentsDetailsComp>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)14);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "ScreenCode", "IIA");
            builder.AddAttribute(4, "BaseRoute", "Adjustments");
            builder.AddAttribute(5, "ModuleCode", "INV");
            builder.CloseComponent();

            if (POId == 0)
            {
                builder.OpenComponent<ScreenExplantionComp>(6);
                builder.AddAttribute(7, "Screenid", 36);
                builder.AddAttribute(8, "Customid", (int?)233);
                builder.AddAttribute(9, "CallerId", 2);
                builder.CloseComponent();
            }
            else
            {
                // These sequence numbers differ from the other branch, so Blazor treats the two
                // explanation components as distinct and replaces the instance, rather than
                // updating it, when POId moves between 0 and an id.
                builder.OpenComponent<ScreenExplantionComp>(10);
                builder.AddAttribute(11, "Screenid", 36);
                builder.AddAttribute(12, "Customid", (int?)303);
                builder.AddAttribute(13, "CallerId", 2);
                builder.CloseComponent();
            }
        }
    }
}
