/*
 * Page at /PartnerGroup/{PartnerTypeId}/1 that passes the route's integer PartnerTypeId to
 * PartnerGroupComp with CallerId fixed at 1. It then adds a ScreenExplantionComp whose Customid
 * depends on the partner type.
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
    [Route("/PartnerGroup/{PartnerTypeId:int}/1")]
    public class PartnerGroupAcc : ComponentBase
    {
        [Parameter] public int PartnerTypeId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PartnerGroupComp>(0);
            builder.AddAttribute(1, "PartnerTypeId", PartnerTypeId);
            builder.AddAttribute(2, "CallerId", 1);
            builder.CloseComponent();
            // Only partner types 2 and 1 get the extra component, each with its own Customid (76
            // and 134) under the same Screenid. Any other value, such as 0 or 3, renders the group
            // component alone.
            if (PartnerTypeId == 2)
            {
                builder.OpenComponent<ScreenExplantionComp>(3);
                builder.AddAttribute(4, "Screenid", 265);
                builder.AddAttribute(5, "Customid", (int?)76);
                builder.AddAttribute(6, "CallerId", 1);
                builder.CloseComponent();
            }
            else if (PartnerTypeId == 1)
            {
                builder.OpenComponent<ScreenExplantionComp>(7);
                builder.AddAttribute(8, "Screenid", 265);
                builder.AddAttribute(9, "Customid", (int?)134);
                builder.AddAttribute(10, "CallerId", 1);
                builder.CloseComponent();
            }
        }
    }
}
