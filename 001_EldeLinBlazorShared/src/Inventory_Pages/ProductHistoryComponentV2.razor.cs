/*
 * Shows a product's history in a resizable, draggable modal Syncfusion dialog whose visibility is
 * two-way bound to the inherited Show property. DialogContent builds the dialog body: a translated
 * title plus a ProductHistoryCompV2 that receives the inherited IsMaster, ProductId, LocationId
 * and Sku values. After the dialog, a stylesheet string is written out as raw markup so that
 * classes such as modal_container have definitions on the page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

/// <summary>
/// Show, IsMaster, ProductId, LocationId, Sku and Trans all come from
/// ProductHistoryComponentV2Base.
/// </summary>
public class ProductHistoryComponentV2<TItem> : ProductHistoryComponentV2Base<TItem>
{
    /// <summary>
    /// The string is written out verbatim as markup, so these rules apply to the whole page rather
    /// than only to this component. The .equal-5 rule is repeated under .e-grid to gain specificity
    /// inside grids.
    /// </summary>
    private const string Styles =
        "<style>\n" +
        "    .grid {\n        display: inline-grid;\n        grid-template-columns: auto auto;\n    }\n\n" +
        "    .negative-number {\n        background-color: #df49499e;\n    }\n\n" +
        "    .positive-number {\n        background-color: #47cb8e;\n    }\n\n" +
        "    .number {\n        padding: 5px;\n        border-radius: 10px;\n        color: white;\n    }\n\n" +
        "    .modal_container {\n        display: flex;\n        flex-direction: column;\n        gap: 10px;\n    }\n\n" +
        "    .upper_buttons {\n        width: fit-content;\n    }\n\n" +
        "    .sup-child-div {\n        display: flex;\n        flex-direction: column;\n        align-items: center;\n    }\n\n" +
        "    .name_div {\n        display: flex;\n        flex-direction: column;\n        align-items: center;\n    }\n\n" +
        "    .unit_div {\n        display: flex;\n        gap: 8px;\n    }\n\n" +
        "    .product_sku {\n        display: flex;\n        flex-direction: column;\n        align-content: space-around;\n        justify-content: center;\n        align-items: center;\n    }\n\n" +
        "    .equal-5 {\n        background-color: #565e6445 !important;\n    }\n\n" +
        "    .e-grid .equal-5 {\n        background-color: #565e6445 !important;\n    }\n\n" +
        "    .header_div {\n        display: flex;\n        align-items: center;\n        justify-content: flex-start;\n        gap: 10px;\n    }\n" +
        "</style>";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfDialog>(0);
        __builder.AddAttribute(1, "EnableResize", true);
        __builder.AddAttribute(2, "AllowDragging", true);
        __builder.AddAttribute(3, "Width", "60%");
        __builder.AddAttribute(4, "Height", "835");
        __builder.AddAttribute(5, "ShowCloseIcon", true);
        __builder.AddAttribute(6, "IsModal", true);
        // Visible and VisibleChanged together form a two-way binding. Closing the dialog with the
        // close icon reports false, which is written back to Show so the next render keeps the
        // dialog closed.
        __builder.AddAttribute(7, "Visible", Show);
        __builder.AddAttribute(8, "VisibleChanged",
            EventCallback.Factory.Create<bool>(this, value => Show = value));
        // Passing the method as a RenderFragment delays building the body until the dialog renders
        // its child content.
        __builder.AddAttribute(9, "ChildContent", (RenderFragment)DialogContent);
        __builder.CloseComponent();
        // Sequence numbers 23 and 24 follow the 10–22 used in DialogContent, so every call site in
        // the class keeps a unique, stable number for render diffing.
        __builder.AddMarkupContent(23, "\n\n\n");
        __builder.AddMarkupContent(24, Styles);
    }

    /// <summary>
    /// Fills the Header and Content slots of DialogTemplates. Each slot is a lambda that
    /// DialogTemplates runs when it renders.
    /// </summary>
    private void DialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogTemplates>(10);
        builder.AddAttribute(11, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(12, "span");
            header.AddAttribute(13, "class", "page_title");
            // The title goes through Trans, so it follows the current translation.
            header.AddContent(14, Trans("Product History"));
            header.CloseElement();
        }));
        builder.AddAttribute(15, "Content", (RenderFragment)(content =>
        {
            content.OpenElement(16, "div");
            content.AddAttribute(17, "class", "modal_container");
            content.OpenComponent<ProductHistoryCompV2>(18);
            // These values are forwarded unchanged, so when the host's values change, the next
            // render passes them on to ProductHistoryCompV2.
            content.AddAttribute(19, "IsMaster", IsMaster);
            content.AddAttribute(20, "ProductId", ProductId);
            content.AddAttribute(21, "LocationId", LocationId);
            content.AddAttribute(22, "Sku", Sku);
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    #region Helper Methods

    /// <summary>
    /// Sequence 25 keeps this fragment's number separate from the 0–24 used above.
    /// </summary>
    private RenderFragment Text => __builder =>
    {
        __builder.AddMarkupContent(25, "<div> Custom Text</div>");
    };

    #endregion
}
