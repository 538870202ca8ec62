/*
 * Renders the /ECom/Customers page for authorized users inside ECommerceLayout. It places the
 * shared Customers component, configured with Module "ECom" and ScreenCode "SWTCL", above a
 * ScreenExplantionComp with fixed ids, then emits a style block for dialogs and spinners. The
 * component holds no state or handlers, and every value it passes is a constant set on each
 * render.
 */
using EldeLin.Blazor.Shared.Components;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.ECommerce;
[Authorize]
[Route("/ECom/Customers")]
[Layout(typeof(ECommerceLayout))]
public class ECommerceCustomers : ComponentBase
{

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Customers is opened before the explanation component, the reverse of the currency page,
        // so it appears first on this page.
        __builder.OpenComponent<EldeLin.Blazor.Shared.PointofSales.Components.Customers>(0);
        __builder.AddAttribute(1, "Module", "ECom");
        __builder.AddAttribute(2, "ScreenCode", "SWTCL");
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\n");
        __builder.OpenComponent<ScreenExplantionComp>(4);
        __builder.AddAttribute(5, "Screenid", 1332);
        __builder.AddAttribute(6, "Customid", (int?)351);
        __builder.AddAttribute(7, "CallerId", 8);
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\n\n\n");
        // The style element is written into the DOM as raw markup, so its rules apply to the whole
        // document and not only to this component. The selectors match elements by id (Progress,
        // Progress_dialog-content, CustomerInfo_dialog-header, CustomerInfo_title), and the
        // spinner rules give the pane a fully transparent background (#ffffff00) and a #1D2671
        // stroke.
        __builder.AddMarkupContent(9, "<style>\n    .title {\n        font-weight: bold;\n        color: #606060;\n    }\n\n    span.e-headertext {\n        font-weight: bold;\n        font-size: 1.45rem;\n    }\n\n    .never {\n        color: red;\n    }\n\n    div#Progress {\n        border-radius: 20px;\n        border: 2px solid black;\n    }\n\n    div#Progress_dialog-content {\n        border-radius: 20px;\n        background-color: white !important;\n        border: 2px solid black;\n    }\n\n    div#CustomerInfo_dialog-header {\n        background-color: #1D2671;\n        background-image: linear-gradient(to bottom right, #0f0c43, #302b75);\n        padding: 1rem 2rem;\n        margin-bottom: 2rem;\n    }\n\n    div#CustomerInfo_title {\n        font-size: 2rem;\n        color: white;\n    }\n\n    div#CustomerInfox span.e-icon-dlg-close.e-icons.e-btn-icon {\n        font-size: 2rem !important;\n        color: white !important;\n    }\n\n\n    span.e-icon-dlg-close.e-icons.e-btn-icon {\n        color: white;\n        font-size: 2rem !important;\n        font-weight: bold;\n    }\n\n    .e-spinner-pane.spinner-color.e-spin-show {\n        background-color: #ffffff00 !important;\n    }\n\n    .e-spinner-pane.spinner-color .e-spinner-inner .e-spin-material {\n        stroke: #1D2671 !important;\n    }\n\n    .e-spinner-pane .e-spinner-inner .e-spin-material {\n        stroke: #1D2671 !important;\n    }\n\n    .e-spinner-pane .e-spinner-inner .e-spin-label {\n        font-size: 1.8rem !important;\n        margin-top: 25px;\n        text-align: center;\n        font-weight: 600;\n        color: black;\n        width: 245px;\n    }\n</style>");
    }}
