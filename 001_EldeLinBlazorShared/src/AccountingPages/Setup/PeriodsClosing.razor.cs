/*
 * Renders the page routed at /PeriodsClosing for authorized users inside AccountsLayout: a
 * breadcrumb followed by a static animated SVG loader. The page keeps no state and calls no
 * service, so every render produces the same output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    [Authorize]
    [Route("/PeriodsClosing")]
    [Layout(typeof(AccountsLayout))]
    public class PeriodsClosing : ComponentBase
    {
        /// <summary>
        /// The loader is added as raw markup rather than as render-tree elements, so the renderer
        /// treats it as one opaque block and never diffs inside it.
        /// </summary>
        private const string LoaderMarkup =
            "<div class=\"items\" b-71yy9tcji8><svg class=\"pl\" viewBox=\"0 0 200 200\" xmlns=\"http://www.w3.org/2000/svg\" b-71yy9tcji8><defs b-71yy9tcji8><linearGradient id=\"pl-grad1\" x1=\"1\" y1=\"0.5\" x2=\"0\" y2=\"0.5\" b-71yy9tcji8><stop offset=\"0%\" stop-color=\"#191654\" b-71yy9tcji8></stop>\n\t\t\t\t<stop offset=\"100%\" stop-color=\"#43c6ac\" b-71yy9tcji8></stop></linearGradient>\n\t\t\t<linearGradient id=\"pl-grad2\" x1=\"0\" y1=\"0\" x2=\"0\" y2=\"1\" b-71yy9tcji8><stop offset=\"0%\" stop-color=\"#191654\" b-71yy9tcji8></stop>\n\t\t\t\t<stop offset=\"100%\" stop-color=\"#43c6ac\" b-71yy9tcji8></stop></linearGradient></defs>\n\t\t<circle class=\"pl__ring\" cx=\"100\" cy=\"100\" r=\"82\" fill=\"none\" stroke=\"url(#pl-grad1)\" stroke-width=\"14\" stroke-dasharray=\"0 257 1 257\" stroke-dashoffset=\"0.01\" stroke-linecap=\"round\" transform=\"rotate(-90,100,100)\" b-71yy9tcji8></circle>\n\t\t<line class=\"pl__ball\" stroke=\"url(#pl-grad2)\" x1=\"100\" y1=\"18\" x2=\"100.01\" y2=\"182\" stroke-width=\"14\" stroke-dasharray=\"1 165\" stroke-linecap=\"round\" b-71yy9tcji8></line></svg>\n\n\t<p b-71yy9tcji8></p></div>";

        [Inject] NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The breadcrumb is opened and closed with no attributes, so this page passes it no
            // items or parameters.
            builder.OpenComponent<SfBreadcrumb>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\n\n");
            // Sequence numbers 0 to 2 are fixed per call site, which lets the renderer match each
            // frame across renders.
            builder.AddMarkupContent(2, LoaderMarkup);
        }
    }
}
