/*
 * Serves /JournalsPurchases inside the accounts layout, rendering only a parameterless breadcrumb
 * and a fixed SVG ring-and-ball figure with an empty paragraph, with no data loading or user
 * interaction.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals
{
    [Layout(typeof(AccountsLayout))]
    [Route("/JournalsPurchases")]
    public class JournalsPurchases : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Opened and closed with no parameters, so what the breadcrumb shows is decided by the
            // component itself.
            builder.OpenComponent<SfBreadcrumb>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\n\n");
            // This is one static markup frame that the renderer treats as a whole. The
            // b-svv0rq41ic attribute on each element links it to this component's scoped
            // stylesheet, so that attribute must stay if the markup is edited.
            builder.AddMarkupContent(2, "<div class=\"items\" b-svv0rq41ic><svg class=\"pl\" viewBox=\"0 0 200 200\" xmlns=\"http://www.w3.org/2000/svg\" b-svv0rq41ic><defs b-svv0rq41ic><linearGradient id=\"pl-grad1\" x1=\"1\" y1=\"0.5\" x2=\"0\" y2=\"0.5\" b-svv0rq41ic><stop offset=\"0%\" stop-color=\"#191654\" b-svv0rq41ic></stop>\n\t\t\t\t<stop offset=\"100%\" stop-color=\"#43c6ac\" b-svv0rq41ic></stop></linearGradient>\n\t\t\t<linearGradient id=\"pl-grad2\" x1=\"0\" y1=\"0\" x2=\"0\" y2=\"1\" b-svv0rq41ic><stop offset=\"0%\" stop-color=\"#191654\" b-svv0rq41ic></stop>\n\t\t\t\t<stop offset=\"100%\" stop-color=\"#43c6ac\" b-svv0rq41ic></stop></linearGradient></defs>\n\t\t<circle class=\"pl__ring\" cx=\"100\" cy=\"100\" r=\"82\" fill=\"none\" stroke=\"url(#pl-grad1)\" stroke-width=\"14\" stroke-dasharray=\"0 257 1 257\" stroke-dashoffset=\"0.01\" stroke-linecap=\"round\" transform=\"rotate(-90,100,100)\" b-svv0rq41ic></circle>\n\t\t<line class=\"pl__ball\" stroke=\"url(#pl-grad2)\" x1=\"100\" y1=\"18\" x2=\"100.01\" y2=\"182\" stroke-width=\"14\" stroke-dasharray=\"1 165\" stroke-linecap=\"round\" b-svv0rq41ic></line></svg>\n\n\t<p b-svv0rq41ic></p></div>");
        }
    }
}
