// Stand-in for the Syncfusion package: SfDashboardLayout, panels placed on a grid of columns.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Layouts
{
    public class SfDashboardLayout : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public int Columns { get; set; } = 1;
        [Parameter] public double[] CellSpacing { get; set; } = { 5, 5 };
        [Parameter] public double CellAspectRatio { get; set; } = 1;
        [Parameter] public string MediaQuery { get; set; }
        [Parameter] public string DraggableHandle { get; set; }
        /// <summary>
        /// AllowDragging, AllowResizing, AllowFloating, DraggableHandle, MediaQuery and
        /// CellAspectRatio are never read in this stub, so panels cannot be dragged or resized.
        /// Syncfusion's layout lets panels be dragged by default.
        /// </summary>
        [Parameter] public bool AllowDragging { get; set; } = true;
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool AllowFloating { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var gapX = CellSpacing != null && CellSpacing.Length > 0 ? CellSpacing[0] : 5;
            var gapY = CellSpacing != null && CellSpacing.Length > 1 ? CellSpacing[1] : gapX;
            OpenRoot(b, 0, "div", "e-control e-dashboardlayout e-lib",
                $"display:grid;grid-template-columns:repeat({Math.Max(1, Columns)},minmax(0,1fr));gap:{gapY}px {gapX}px;grid-auto-flow:row dense;");
            b.AddContent(10, ChildContent);
            b.CloseElement();
        }
    }

    public class DashboardLayoutPanels : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class DashboardLayoutPanel : ComponentBase
    {
        [Parameter] public string Id { get; set; }
        /// <summary>
        /// Row is ignored in this stub, so panels flow into rows in the order they appear, unlike
        /// Syncfusion, which places each panel at its Row.
        /// </summary>
        [Parameter] public int Row { get; set; }
        [Parameter] public int Column { get; set; }
        [Parameter] public int SizeX { get; set; } = 1;
        [Parameter] public int SizeY { get; set; } = 1;
        [Parameter] public string CssClass { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "id", Id);
            b.AddAttribute(2, "class", "e-panel" + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass));
            b.AddAttribute(3, "style", $"grid-column:{Column + 1} / span {Math.Max(1, SizeX)};grid-row:span {Math.Max(1, SizeY)};border:1px solid #e0e0e0;border-radius:4px;display:flex;flex-direction:column;min-width:0;");
            if (HeaderTemplate != null)
            {
                b.OpenElement(4, "div");
                b.AddAttribute(5, "class", "e-panel-header");
                b.AddContent(6, HeaderTemplate);
                b.CloseElement();
            }
            b.OpenElement(7, "div");
            b.AddAttribute(8, "class", "e-panel-content");
            b.AddAttribute(9, "style", "flex:1;overflow:auto;");
            b.AddContent(10, ContentTemplate);
            b.CloseElement();
            b.CloseElement();
        }
    }
}
