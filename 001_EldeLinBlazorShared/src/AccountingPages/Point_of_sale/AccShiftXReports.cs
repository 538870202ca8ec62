/*
 * An authorized accounting route that hosts the shared XReports component, passing it Module "Acc"
 * and this page's own path as PageUrl. A ScreenExplantionComp with fixed screen and custom ids is
 * appended after it.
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
    [Route("/Acc/XReports")]
    public class AccShiftXReports : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<XReports>(0);
            builder.AddAttribute(1, "Module", "Acc");
            // PageUrl carries the same path as the Route attribute, written as a relative path
            // with a leading "./".
            builder.AddAttribute(2, "PageUrl", "./Acc/XReports");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", 306);
            builder.AddAttribute(5, "Customid", (int?)110);
            builder.AddAttribute(6, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
