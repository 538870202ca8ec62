/*
 * An authorized accounting route that hosts the shared PosReports component for the POS financial
 * statement. Beneath it, a ScreenExplantionComp is rendered with fixed screen and custom ids.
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
    [Route("/Acc/PosFinancialStatement")]
    public class Acc_PosFinancialStatement : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PosReports>(0);
            // PageUrl is the Route path written as a relative path with a leading "./".
            builder.AddAttribute(1, "PageUrl", "./Acc/PosFinancialStatement");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 303);
            builder.AddAttribute(4, "Customid", (int?)108);
            builder.AddAttribute(5, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
