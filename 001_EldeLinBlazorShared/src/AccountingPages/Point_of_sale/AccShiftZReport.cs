/*
 * An authorized accounting route that renders the shared ZReports component, giving it a PageUrl
 * that matches its own route. Below it comes a ScreenExplantionComp with fixed screen and custom
 * ids.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Point_of_sale
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Acc/ZReports")]
    public class AccShiftZReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Unlike the X-report page, no Module attribute is set here, so ZReports receives only
            // PageUrl.
            builder.OpenComponent<ZReports>(0);
            builder.AddAttribute(1, "PageUrl", "./Acc/ZReports");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 305);
            builder.AddAttribute(4, "Customid", (int?)112);
            builder.AddAttribute(5, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
