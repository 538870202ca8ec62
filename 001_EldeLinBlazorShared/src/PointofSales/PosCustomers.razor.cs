/*
 * Routable page at /POS/Customers inside PointofSalesLayout. It renders the Customers component
 * with Module "Pos", then a ScreenExplantionComp with fixed ids, then its own style block. Frames
 * are separated by whitespace markup, and sequence numbers 0 to 8 stay fixed so diffing can match
 * them between renders.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;

namespace EldeLin.Blazor.Shared.PointofSales;
[Authorize, Layout(typeof(PointofSalesLayout)), Route("/POS/Customers")]
public class PosCustomers : ComponentBase
{
    /// <summary>
    /// CSS for this page's titles, header text, the .never class (red), the Progress and
    /// CustomerInfo dialogs, dialog close icons and spinners. The CustomerInfo header uses the same
    /// orange gradient that PointofSalesLayout passes as MainMenuColor.
    /// </summary>
    private const string CustomerStyles = "<style>\n    .title {\n        font-weight: bold;\n        color: #606060;\n    }\n\n    span.e-headertext {\n        font-weight: bold;\n        font-size: 1.45rem;\n    }\n\n    .never {\n        color: red;\n    }\n\n    div#Progress {\n        border-radius: 20px;\n        border: 2px solid black;\n    }\n\n    div#Progress_dialog-content {\n        border-radius: 20px;\n        background-color: white !important;\n        border: 2px solid black;\n    }\n\n    div#CustomerInfo_dialog-header {\n        background-color: #e63611;\n        background-image: linear-gradient(to bottom right, #e63611, #fa6e00);\n        padding: 1rem 2rem;\n        margin-bottom: 2rem;\n    }\n\n    div#CustomerInfo_title {\n        font-size: 2rem;\n        color: white;\n    }\n\n    div#CustomerInfox span.e-icon-dlg-close.e-icons.e-btn-icon {\n        font-size: 2rem !important;\n        color: white !important;\n    }\n\n\n    span.e-icon-dlg-close.e-icons.e-btn-icon {\n        color: white;\n        font-size: 2rem !important;\n        font-weight: bold;\n    }\n\n    .e-spinner-pane.spinner-color.e-spin-show {\n        background-color: #ffffff00 !important;\n    }\n\n    .e-spinner-pane.spinner-color .e-spinner-inner .e-spin-material {\n        stroke: #fa6e00 !important;\n    }\n\n    .e-spinner-pane .e-spinner-inner .e-spin-material {\n        stroke: #fa6e00 !important;\n    }\n\n    .e-spinner-pane .e-spinner-inner .e-spin-label {\n        font-size: 1.8rem !important;\n        margin-top: 25px;\n        text-align: center;\n        font-weight: 600;\n        color: black;\n        width: 245px;\n    }\n</style>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Customers>(0);
        builder.AddAttribute(1, "Module", "Pos");
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\n");

        int? customId = 337;
        builder.OpenComponent<ScreenExplantionComp>(3);
        builder.AddAttribute(4, "Screenid", 1332);
        builder.AddAttribute(5, "Customid", customId);
        builder.AddAttribute(6, "CallerId", 5);
        builder.CloseComponent();
        builder.AddMarkupContent(7, "\n");
        // Emitted last as raw markup, so the rules apply across the whole document for as long as
        // this page is shown, and they load along with the layout's own block.
        builder.AddMarkupContent(8, CustomerStyles);
    }
}
