/*
 * Shows one request-for-quotation document, either an existing one by integer id or a new one,
 * followed by explanation panels chosen by whether an id was given. The single POId parameter
 * flows from the route into the details component and into the branch at the end.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize()]
    [Route("/PUR/RequestForQoutation/{POId:int}")]
    [Route("/PUR/RequestForQoutation/New")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class QoutationDetails : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.PurchaseOrdersDetailsBatch>(0);
            __builder.AddAttribute(1, "DocumentTypeId", (byte)1);
            // TypeCheck only ties the value to the parameter's declared type at compile time. The
            // POId value itself is passed through unchanged.
            __builder.AddAttribute(2, "POId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(POId));
            __builder.AddAttribute(3, "BaseRoute", "PUR/RequestForQoutation");
            __builder.AddAttribute(4, "ScreenCode", "PQR");
            __builder.AddAttribute(5, "ModuleCode", "PUR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(6, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(7);
            __builder.AddAttribute(8, "Screenid", 15);
            __builder.AddAttribute(9, "Customid", 121);
            __builder.AddAttribute(10, "CallerId", 3);
            __builder.CloseComponent();

            // Example: "/PUR/RequestForQoutation/New" gives POId 0 and takes the first branch.
            // "/PUR/RequestForQoutation/7" takes the second, with Customid 155. The branches use
            // different sequence numbers, so moving between them replaces the panel instead of
            // updating it.
            if (POId == 0)
            {

                // This repeats the Screenid 15 and Customid 121 values already rendered
                // unconditionally just above.
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(11);
                __builder.AddAttribute(12, "Screenid", 15);
                __builder.AddAttribute(13, "Customid", 121);
                __builder.AddAttribute(14, "CallerId", 3);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(15);
                __builder.AddAttribute(16, "Screenid", 15);
                __builder.AddAttribute(17, "Customid", 155);
                __builder.AddAttribute(18, "CallerId", 3);
                __builder.CloseComponent();
            }
        }
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()] public int POId { get; set; }
    }
}
