/*
 * Authorized page at /Wholesale in AccountsLayout that renders an empty Syncfusion breadcrumb
 * followed by a fixed SVG graphic: a gradient ring and a vertical gradient line, then an empty
 * paragraph. It has no state, parameters or event handlers, so each render produces identical
 * output.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    [Authorize]
    [Route("/Wholesale")]
    [Layout(typeof(AccountsLayout))]
    public class Wholesale: ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfBreadcrumb>(0);
            builder.CloseComponent();

            // The whole graphic is one raw markup frame, so Blazor neither diffs nor binds
            // anything inside it. The ring's dash gap of 257 is about half its circumference, 2π ×
            // 82 ≈ 515, and both strokes take their colours from the gradients defined in defs.
            builder.AddMarkupContent(1,
                "<div class=\"items\">" +
                "<svg class=\"pl\" viewBox=\"0 0 200 200\" xmlns=\"http://www.w3.org/2000/svg\">" +
                "<defs>" +
                "<linearGradient id=\"pl-grad1\" x1=\"1\" y1=\"0.5\" x2=\"0\" y2=\"0.5\">" +
                "<stop offset=\"0%\" stop-color=\"#191654\"></stop>" +
                "<stop offset=\"100%\" stop-color=\"#43c6ac\"></stop>" +
                "</linearGradient>" +
                "<linearGradient id=\"pl-grad2\" x1=\"0\" y1=\"0\" x2=\"0\" y2=\"1\">" +
                "<stop offset=\"0%\" stop-color=\"#191654\"></stop>" +
                "<stop offset=\"100%\" stop-color=\"#43c6ac\"></stop>" +
                "</linearGradient>" +
                "</defs>" +
                "<circle class=\"pl__ring\" cx=\"100\" cy=\"100\" r=\"82\" fill=\"none\" stroke=\"url(#pl-grad1)\" stroke-width=\"14\" stroke-dasharray=\"0 257 1 257\" stroke-dashoffset=\"0.01\" stroke-linecap=\"round\" transform=\"rotate(-90,100,100)\"></circle>" +
                "<line class=\"pl__ball\" stroke=\"url(#pl-grad2)\" x1=\"100\" y1=\"18\" x2=\"100.01\" y2=\"182\" stroke-width=\"14\" stroke-dasharray=\"1 165\" stroke-linecap=\"round\"></line>" +
                "</svg>" +
                "<p></p>" +
                "</div>");
        }
    }
}
