/*
 * Builds a stock transfer screen through explicit RenderTreeBuilder calls rather than Razor
 * markup, reading and writing state held in QuickTransferBase members such as GrnHeader,
 * SelectedProduct, Barcode, Index and Transfers. BuildRenderTree is the entry point. It lays out,
 * in order, a toolbar with actions and document navigation, the source and target location
 * pickers, either a status badge or a product entry card, the grid of detail lines, a product
 * search dialog and an inline style block. GrnHeader.Id and GrnHeader.DocumentStatusId decide what
 * is shown and enabled: an Id of zero is presented as a new transfer, status 1 unlocks editing,
 * and status 17 replaces the product card with a badge. Input widgets write straight back into
 * those shared objects through ValueChanged callbacks, while buttons call base-class handlers such
 * as FetchProduct, SaveProduct, Send and NextDoc.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Linq;
using System.Linq.Expressions;
using static EldeLin.Blazor.Shared.Components.inputs.MdButton;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.QuickTransfers;

/// <summary>
/// Renders inside QTLayout and is reachable at /QuickTransfer, so Blazor routing creates this
/// component directly rather than through a parent page.
/// </summary>
[Layout(typeof(QTLayout))]
[Route("/QuickTransfer")]
public class QuickTransfer : QuickTransferBase
{
    #region Inject
    /// <summary>
    /// Read only for IsRTL in RenderToolbar, where it swaps the previous and next chevron icons.
    /// </summary>
    [Inject] LanguageHelper _languageHelper { get; set; }
    #endregion

    /// <summary>
    /// Holds the classes the render methods reference by name: font-20, font-15,
    /// padding-margin-grid, Product-info-Card and red-message. Renaming a class here means updating
    /// the matching AddAttribute "class" values. It is emitted as raw markup at the end of every
    /// render.
    /// </summary>
    private const string PageStyle = @"<style>

    .font-20 {
        font-size: 20px;
    }

    .font-15 {
        font-size: 15px;
    }

    .padding-margin-grid {
        padding: .7rem;
        margin: 1rem;
    }

    .Product-info-Card {
        border-radius: 1rem;
        padding: 0.7rem;
        width: 100%;
        background-color: #f9f9f9;
        box-shadow: 0 4px 8px rgba(0, 0, 0, 0.1);
    }

    .red-message {
        color: #E25228;
        font-size: 2rem;
    }
</style>";

    /// <summary>
    /// Every builder call carries a hard-coded sequence number that Blazor's diffing uses to match
    /// output between renders. Each call site needs its own stable number, so new calls should take
    /// unused numbers rather than renumbering existing ones. Helper methods continue the numbering
    /// where BuildRenderTree leaves off.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "grid padding-margin-grid");

        // Emits the action buttons, title and navigation row. Its numbers 2–49 sit between the
        // outer div and the markup at 50.
        RenderToolbar(builder);

        builder.AddMarkupContent(50, "\n    <br>\n    ");

        // Emits the From/To location pickers using numbers 51–69.
        RenderLocations(builder);

        builder.AddMarkupContent(70, "\n    ");

        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "row");
        builder.AddAttribute(73, "style", "padding-top: 30px;");

        // Status 17 swaps the whole product entry card for an InventoryStatus badge, so no barcode
        // or quantity input is available in that state.
        if (GrnHeader.DocumentStatusId == 17)
        {
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "col-md-2 d-flex align-content-center justify-content-center p-2");
            builder.AddAttribute(76, "style", "font-size:3rem; height: fit-content;");
            builder.OpenComponent<InventoryStatus>(77);
            builder.AddAttribute(78, "StatusId", GrnHeader.DocumentStatusId);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            RenderProductCard(builder);
        }

        // Renders the detail grid inside the same row div as the badge or product card, so the two
        // appear side by side at medium widths.
        RenderDetailsGrid(builder);

        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(276, "\n\n\n");

        // The search dialog is rendered after the main layout on every render. Its selection
        // callback feeds SaveSearchedProduct.
        builder.OpenComponent<SearchProductComponent>(277);
        builder.AddAttribute(278, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
        // SearchModal is only assigned once this component has rendered, so code that opens the
        // dialog relies on at least one render having completed.
        builder.AddComponentReferenceCapture(279, value => SearchModal = (SearchProductComponent)value);
        builder.CloseComponent();

        builder.AddMarkupContent(280, "\n\n\n");
        // Appending the style block last places it after all content, and it is re-emitted on
        // every render.
        builder.AddMarkupContent(281, PageStyle);
    }

    /// <summary>
    /// Lays out three equal columns: left for actions, centre for the document title, right for
    /// printing and previous/next navigation.
    /// </summary>
    private void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-sm-4 d-flex justify-content-start p-1 gap-2");

        builder.OpenComponent<MdButton>(6);
        builder.AddAttribute(7, "Color", MdButton.Colors.White);
        // New Transfer is disabled while the Id is zero, because the screen is already showing an
        // unsaved transfer.
        builder.AddAttribute(8, "IsDisabled", GrnHeader.Id == 0);
        builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, NewTransfer));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(11, TranslateTxt("New Transfer"))));
        builder.CloseComponent();

        // Send and Send & Print appear only for an existing header (Id not zero) that is still at
        // status 1. Any other status hides both actions.
        if (GrnHeader.DocumentStatusId == 1 && GrnHeader.Id != 0)
        {
            builder.OpenComponent<MdButton>(12);
            builder.AddAttribute(13, "IconClass", "fa-regular fa-paper-plane");
            builder.AddAttribute(14, "MinWidth", "fit-content");
            builder.AddAttribute(15, "Color", MdButton.Colors.Blue);
            builder.AddAttribute(16, "OnClick", EventCallback.Factory.Create(this, Send));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(18, TranslateTxt("Send"))));
            builder.CloseComponent();

            builder.AddMarkupContent(19, "\n                ");

            builder.OpenComponent<MdButton>(20);
            builder.AddAttribute(21, "IconClass", "fa-solid fa-print");
            builder.AddAttribute(22, "MinWidth", "fit-content");
            builder.AddAttribute(23, "Color", MdButton.Colors.Blue);
            builder.AddAttribute(24, "OnClick", EventCallback.Factory.Create(this, SendAndPrint));
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddContent(26, TranslateTxt("Send & Print"))));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.AddMarkupContent(27, "\n        ");

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "col-sm-4 d-flex justify-content-center p-1");
        // The title shows the stored ReferenceNumber once the header has an Id, and the translated
        // "New Transfer" label otherwise.
        if (GrnHeader.Id != 0)
        {
            builder.OpenElement(30, "h3");
            builder.AddContent(31, GrnHeader.ReferenceNumber);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(32, "h3");
            builder.AddContent(33, TranslateTxt("New Transfer"));
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(34, "\n        ");

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "col-sm-4 d-flex justify-content-end p-1 gap-1");

        // In right-to-left languages the arrow directions are mirrored so that "previous" still
        // points toward the start of the reading direction.
        var prevIconClass = _languageHelper.IsRTL ? "fa-solid fa-chevron-right" : "fa-solid fa-chevron-left";
        var nextIconClass = _languageHelper.IsRTL ? "fa-solid fa-chevron-left" : "fa-solid fa-chevron-right";

        // PrintReport is created only for a saved header, because its URL embeds GrnHeader.Id.
        // DocumentTypeId is passed as the report id, and the captured reference lets base code
        // trigger printing, for example from SendAndPrint.
        if (GrnHeader.Id != 0)
        {
            builder.OpenComponent<PrintReport>(37);
            builder.AddAttribute(38, "URL", $"api/Grn/Header/{GrnHeader.Id}");
            builder.AddAttribute(39, "ReportId", GrnHeader.DocumentTypeId);
            builder.AddComponentReferenceCapture(40, value => PrintReportComp = (PrintReport)value);
            builder.CloseComponent();
        }

        builder.OpenComponent<SfButton>(41);
        // Previous is disabled at the first position. Example: Index 0 gives 0 <= 0, so the button
        // is disabled.
        builder.AddAttribute(42, "Disabled", Index <= 0);
        builder.AddAttribute(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevDoc));
        builder.AddAttribute(44, "IconCss", prevIconClass);
        builder.CloseComponent();

        builder.AddMarkupContent(45, "\n            ");

        builder.OpenComponent<SfButton>(46);
        // Next is disabled at the last position. With 3 transfers and Index 2, 2 >= 3 - 1, so it
        // is disabled. With no transfers the bound is -1, so any Index of -1 or more disables it.
        // Count() is re-evaluated on every render.
        builder.AddAttribute(47, "Disabled", Index >= Transfers.Count() - 1);
        builder.AddAttribute(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NextDoc));
        builder.AddAttribute(49, "IconCss", nextIconClass);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Both location pickers write directly into GrnHeader through their ValueChanged callbacks.
    /// Their values gate the barcode input in RenderProductCard.
    /// </summary>
    private void RenderLocations(RenderTreeBuilder builder)
    {
        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "d-flex justify-content-between gap-2");

        builder.OpenElement(53, "b");
        builder.AddAttribute(54, "class", "font-20");
        builder.AddContent(55, TranslateTxt("From"));
        builder.CloseElement();

        builder.AddMarkupContent(56, "\n        ");

        builder.OpenComponent<LocationSelect>(57);
        // Locations can only be chosen while the Id is zero. Once the header has an Id, both
        // pickers are read-only.
        builder.AddAttribute(58, "IsEnabled", GrnHeader.Id == 0);
        builder.AddAttribute(59, "Value", GrnHeader.SourceLocationId);
        builder.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<short>(this, value => GrnHeader.SourceLocationId = value));
        builder.CloseComponent();

        builder.AddMarkupContent(61, "\n        ");

        builder.OpenElement(62, "b");
        builder.AddAttribute(63, "class", "font-20");
        builder.AddContent(64, TranslateTxt("To"));
        builder.CloseElement();

        builder.AddMarkupContent(65, "\n        ");

        builder.OpenComponent<LocationSelect>(66);
        builder.AddAttribute(67, "IsEnabled", GrnHeader.Id == 0);
        builder.AddAttribute(68, "Value", GrnHeader.TargetLocationId);
        builder.AddAttribute(69, "ValueChanged", EventCallback.Factory.Create<short>(this, value => GrnHeader.TargetLocationId = value));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Shows the barcode entry row, and when a product is selected (SelectedProduct.Id not zero)
    /// its image, name, SKU, barcode and either the quantity/unit form or a deactivated notice.
    /// </summary>
    private void RenderProductCard(RenderTreeBuilder builder)
    {
        // Input is allowed only when both locations are set (non-zero) and the header is at status
        // 1. For example, a source location of 0 disables the barcode box, the search button and
        // the list button together.
        var allowInput = GrnHeader.SourceLocationId != 0 && GrnHeader.TargetLocationId != 0 && GrnHeader.DocumentStatusId == 1;

        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "class", "col-md-6 justify-content-center");
        builder.OpenElement(81, "div");
        builder.AddAttribute(82, "class", "Product-info-Card");

        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "d-flex justify-content-between gap-2 p-2");

        builder.OpenElement(85, "b");
        builder.AddAttribute(86, "class", "font-20");
        builder.AddContent(87, TranslateTxt("Barcode"));
        builder.CloseElement();

        builder.AddMarkupContent(88, "\n                        ");

        builder.OpenComponent<SfTextBox>(89);
        builder.AddAttribute(90, "Enabled", allowInput);
        builder.AddAttribute(91, "Placeholder", TranslateTxt("Barcode"));
        // The change event discards its arguments and calls FetchProduct, which reads the Barcode
        // member already updated through ValueChanged.
        builder.AddAttribute(92, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => FetchProduct()));
        builder.AddAttribute(93, "Value", Barcode);
        builder.AddAttribute(94, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Barcode = value));
        // The ValueExpression paired with Value and ValueChanged is the same triple that
        // @bind-Value generates, so the Syncfusion box can identify the bound field.
        builder.AddAttribute(95, "ValueExpression", (Expression<Func<string>>)(() => Barcode));
        // BarcodeTextbox is captured so base code can reach the box (for example to focus it)
        // after this render.
        builder.AddComponentReferenceCapture(96, value => BarcodeTextbox = (SfTextBox)value);
        builder.CloseComponent();

        builder.AddMarkupContent(97, "\n                        ");

        builder.OpenComponent<MdButton>(98);
        builder.AddAttribute(99, "IsDisabled", !allowInput);
        builder.AddAttribute(100, "IsWhite", true);
        builder.AddAttribute(101, "OnClick", EventCallback.Factory.Create(this, () => FetchProduct()));
        builder.AddAttribute(102, "IconClass", "fa-solid fa-magnifying-glass");
        builder.CloseComponent();

        builder.AddMarkupContent(103, "\n                        ");

        builder.OpenComponent<MdButton>(104);
        builder.AddAttribute(105, "IsDisabled", !allowInput);
        builder.AddAttribute(106, "Color", MdButton.Colors.Blue);
        // Opens the product search dialog. It depends on SearchModal having been captured by an
        // earlier render.
        builder.AddAttribute(107, "OnClick", EventCallback.Factory.Create(this, () => ShowProductSearchModel()));
        builder.AddAttribute(108, "IconClass", "fa-solid fa-list");
        builder.CloseComponent();

        builder.CloseElement();

        // Product details render only when the selected product has a non-zero Id, so a reset
        // SelectedProduct with Id 0 hides this block.
        if (SelectedProduct.Id != 0)
        {
            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "d-flex justify-content-around gap-3");

            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "d-flex align-self-center");
            // A null, empty or whitespace-only FeaturedImagePath falls back to a fixed placeholder
            // image. Any other path shows Base64Image as the img source, not the path itself.
            if (SelectedProduct.FeaturedImagePath == null || SelectedProduct.FeaturedImagePath.Trim().Length == 0)
            {
                builder.AddMarkupContent(113, "<figure class=\"img-container\"><img src=\"PlaceholderImages/NoImage.jpg\" style=\"height:120px;width:120px;\"></figure>");
            }
            else
            {
                builder.OpenElement(114, "figure");
                builder.OpenElement(115, "img");
                builder.AddAttribute(116, "src", SelectedProduct.Base64Image);
                builder.AddAttribute(117, "style", "height:120px;width:120px;");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(118, "\n                            ");

            builder.OpenElement(119, "div");

            builder.OpenElement(120, "div");
            builder.AddAttribute(121, "class", "p-3");
            builder.OpenElement(122, "b");
            builder.AddAttribute(123, "class", "font-15");
            builder.AddContent(124, TranslateTxt("Product Name"));
            builder.CloseElement();
            builder.AddMarkupContent(125, "\n                                    ");
            builder.OpenElement(126, "h3");
            builder.AddContent(127, SelectedProduct.ProductName);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(128, "\n                                ");

            builder.OpenElement(129, "div");
            builder.AddAttribute(130, "class", "p-3");
            builder.OpenElement(131, "b");
            builder.AddAttribute(132, "class", "font-15");
            builder.AddContent(133, TranslateTxt("Sku"));
            builder.CloseElement();
            builder.AddMarkupContent(134, "\n                                    ");
            builder.OpenElement(135, "h3");
            builder.AddContent(136, SelectedProduct.Sku);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(137, "\n                                ");

            builder.OpenElement(138, "div");
            builder.AddAttribute(139, "class", "p-3");
            builder.OpenElement(140, "b");
            builder.AddAttribute(141, "class", "font-15");
            builder.AddContent(142, TranslateTxt("Barcode"));
            builder.CloseElement();
            builder.AddMarkupContent(143, "\n                                    ");
            builder.OpenElement(144, "h3");
            builder.AddContent(145, SelectedProduct.Barcode);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // The quantity and unit form needs a non-null ProductUnits list and a product that is
            // not Disabled. If either condition fails, including a null unit list on an active
            // product, the deactivated message is shown instead.
            if (SelectedProduct.ProductUnits != null && !SelectedProduct.Disabled)
            {
                RenderProductUnitForm(builder);
            }
            else
            {
                builder.OpenElement(214, "div");
                builder.AddAttribute(215, "class", "d-flex gap-2 align-items-center");
                builder.OpenElement(216, "b");
                builder.AddAttribute(217, "class", "red-message");
                builder.AddContent(218, TranslateTxt("Product Has been Deactivated"));
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the quantity box, the unit dropdown and the Save/Cancel buttons. All inputs write
    /// straight into SelectedProduct.
    /// </summary>
    private void RenderProductUnitForm(RenderTreeBuilder builder)
    {
        builder.OpenElement(146, "div");

        // Takes the unit of measure with UnitTypeId 1 from the product's units as the reference
        // unit for the dropdown labels. It is null when no unit has that type.
        var baseUnit = SelectedProduct.ProductUnits.Select(a => a.UnitOfMeasure).FirstOrDefault(a => a.UnitTypeId == 1);

        builder.OpenElement(147, "div");
        builder.AddAttribute(148, "class", "p-3");
        builder.OpenElement(149, "b");
        builder.AddAttribute(150, "class", "font-15");
        builder.AddContent(151, TranslateTxt("Quantity"));
        builder.CloseElement();
        builder.AddMarkupContent(152, "\n                                        ");
        builder.OpenComponent<SfNumericTextBox<double>>(153);
        // The numeric box enforces a minimum of 1 on the quantity it writes into
        // SelectedProduct.Qty.
        builder.AddAttribute(154, "Min", 1d);
        builder.AddAttribute(155, "Value", SelectedProduct.Qty);
        builder.AddAttribute(156, "ValueChanged", EventCallback.Factory.Create<double>(this, value => SelectedProduct.Qty = value));
        builder.AddAttribute(157, "ValueExpression", (Expression<Func<double>>)(() => SelectedProduct.Qty));
        builder.AddComponentReferenceCapture(158, value => QuantityTextbox = (SfNumericTextBox<double>)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(159, "\n                                    ");

        builder.OpenElement(160, "div");
        builder.AddAttribute(161, "class", "p-3");
        builder.OpenElement(162, "b");
        builder.AddAttribute(163, "class", "font-15");
        builder.AddContent(164, TranslateTxt("Unit of Measure"));
        builder.CloseElement();
        builder.AddMarkupContent(165, "\n                                        ");
        // The dropdown binds ProductUnitId (nullable int) to the Id field of each ProductUnitPO in
        // SelectedProduct.ProductUnits.
        builder.OpenComponent<SfDropDownList<int?, ProductUnitPO>>(166);
        builder.AddAttribute(167, "DataSource", SelectedProduct.ProductUnits);
        builder.AddAttribute(168, "Value", SelectedProduct.ProductUnitId);
        builder.AddAttribute(169, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => SelectedProduct.ProductUnitId = value));
        builder.AddAttribute(170, "ValueExpression", (Expression<Func<int?>>)(() => SelectedProduct.ProductUnitId));
        builder.AddAttribute(171, "ChildContent", (RenderFragment)(dropDown =>
        {
            dropDown.OpenComponent<DropDownListFieldSettings>(172);
            dropDown.AddAttribute(173, "Value", "Id");
            dropDown.CloseComponent();
            dropDown.AddMarkupContent(174, "\n                                            ");
            dropDown.OpenComponent<DropDownListTemplates<ProductUnitPO>>(175);
            // The selected-value template and the item-list template share RenderUnitOption and
            // differ only in the separator. The selected value uses a non-breaking space before
            // the X.
            dropDown.AddAttribute(176, "ValueTemplate", (RenderFragment<ProductUnitPO>)(context => unit => RenderUnitOption(unit, context, baseUnit, " \u00a0X ")));
            dropDown.AddAttribute(187, "ItemTemplate", (RenderFragment<ProductUnitPO>)(context => unit => RenderUnitOption(unit, context, baseUnit, " X ")));
            dropDown.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(198, "\n\n                                    ");

        builder.OpenElement(199, "div");
        builder.AddAttribute(200, "class", "p-3 gap-1 d-flex justify-content-start");

        builder.OpenComponent<MdButton>(201);
        builder.AddAttribute(202, "MinWidth", "fit-content");
        builder.AddAttribute(203, "Color", MdButton.Colors.Blue);
        // SaveProduct takes the quantity and unit entered here. Cancel calls resetProductForm
        // instead.
        builder.AddAttribute(204, "OnClick", EventCallback.Factory.Create(this, SaveProduct));
        builder.AddAttribute(205, "ChildContent", (RenderFragment)(content => content.AddContent(206, TranslateTxt("Save"))));
        builder.CloseComponent();

        builder.AddMarkupContent(207, "\n                                            ");

        builder.OpenComponent<MdButton>(208);
        builder.AddAttribute(209, "MinWidth", "fit-content");
        builder.AddAttribute(210, "Color", MdButton.Colors.White);
        builder.AddAttribute(211, "OnClick", EventCallback.Factory.Create(this, resetProductForm));
        builder.AddAttribute(212, "ChildContent", (RenderFragment)(content => content.AddContent(213, TranslateTxt("Cancel"))));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders one unit label as its name, followed, for any unit other than baseUnit, by a
    /// bracketed ratio against the base unit. It is static and uses only its arguments, so it can
    /// be called from both dropdown templates.
    /// </summary>
    private static void RenderUnitOption(RenderTreeBuilder builder, ProductUnitPO context, UnitOfMeasureDto baseUnit, string separator)
    {
        // A null context is replaced by a new ProductUnitPO so that the template still has an
        // object to read from.
        var context_1 = context ?? new ProductUnitPO();
        var _val = context_1.PackUnits;
        // For UnitTypeId 2, or when PackUnits is 0, the ratio is PackUnits formatted as "0.#", so
        // 12 shows as "12". Otherwise it shows the result of 1 / PackUnits.
        var ratio = context_1.UnitOfMeasure.UnitTypeId == 2 || _val == 0 ? $"{_val:0.#}" : "" + (1 / _val);

        builder.OpenElement(177, "div");
        builder.AddAttribute(178, "class", "UomDiv");
        builder.OpenElement(179, "span");
        builder.AddContent(180, context_1.UnitOfMeasure.UnitName);
        builder.CloseElement();
        // The bracketed ratio is skipped when the unit compares equal to baseUnit under the !=
        // operator, so the base unit shows its name alone.
        if (context_1.UnitOfMeasure != baseUnit)
        {
            builder.OpenElement(181, "span");
            builder.AddContent(182, "(");
            builder.AddContent(183, ratio);
            builder.AddContent(184, separator);
            // When no base unit exists, baseUnit?.UnitName gives null and the brackets surround
            // only the ratio and the separator.
            builder.AddContent(185, baseUnit?.UnitName);
            builder.AddContent(186, ")");
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Hosts the Syncfusion grid bound to GrnHeader.StockDetails, with deletion enabled and the
    /// reference captured in DetailsGrid.
    /// </summary>
    private void RenderDetailsGrid(RenderTreeBuilder builder)
    {
        builder.OpenElement(219, "div");
        builder.AddAttribute(220, "class", "col-md");
        builder.OpenElement(221, "div");

        builder.OpenComponent<SfGrid<GrnDetail>>(222);
        builder.AddAttribute(223, "DataSource", GrnHeader.StockDetails);
        builder.AddAttribute(224, "AllowTextWrap", true);
        builder.AddAttribute(225, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridEditSettings>(226);
            grid.AddAttribute(227, "AllowDeleting", true);
            grid.CloseComponent();
            grid.AddMarkupContent(228, "\n                     ");
            grid.OpenComponent<GridEvents<GrnDetail>>(229);
            // Every grid action start, including deletes from the command column, passes through
            // GridBeginHandler before the grid applies it.
            grid.AddAttribute(230, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<GrnDetail>>(this, GridBeginHandler));
            grid.CloseComponent();
            grid.AddMarkupContent(231, "\n                    ");
            grid.OpenComponent<GridColumns>(232);
            grid.AddAttribute(233, "ChildContent", (RenderFragment)RenderGridColumns);
            grid.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(275, value => DetailsGrid = (SfGrid<GrnDetail>)value);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Defines the grid columns: a hidden key, name, barcode, quantity, unit of measure, and a
    /// delete command column at status 1.
    /// </summary>
    private void RenderGridColumns(RenderTreeBuilder columns)
    {
        columns.OpenComponent<GridColumn>(234);
        // The hidden Id column is marked as the primary key, which Syncfusion grid editing uses to
        // identify the row a delete applies to.
        columns.AddAttribute(235, "IsPrimaryKey", true);
        columns.AddAttribute(236, "Field", "Id");
        columns.AddAttribute(237, "Visible", false);
        columns.CloseComponent();

        columns.AddMarkupContent(238, "\n                         ");

        columns.OpenComponent<GridColumn>(239);
        columns.AddAttribute(240, "HeaderText", TranslateTxt("Product Name"));
        columns.AddAttribute(241, "Field", "ProductName");
        columns.CloseComponent();

        columns.AddMarkupContent(242, "\n                         ");

        columns.OpenComponent<GridColumn>(243);
        columns.AddAttribute(244, "HeaderText", TranslateTxt("Barcode"));
        // The header says Barcode, but the column is bound to the detail's ProductCode field.
        columns.AddAttribute(245, "Field", "ProductCode");
        columns.CloseComponent();

        columns.AddMarkupContent(246, "\n                         ");

        columns.OpenComponent<GridColumn>(247);
        columns.AddAttribute(248, "HeaderText", TranslateTxt("Quantity"));
        columns.AddAttribute(249, "Field", "Qty");
        columns.AddAttribute(250, "Template", (RenderFragment<object>)(context => cell =>
        {
            var PODetail = context as GrnDetail;
            cell.OpenElement(251, "b");
            // The cell shows the magnitude of Qty, so a stored -5 is displayed as 5.
            cell.AddContent(252, Math.Abs(PODetail.Qty));
            cell.CloseElement();
        }));
        columns.CloseComponent();

        columns.AddMarkupContent(253, "\n                        ");

        columns.OpenComponent<GridColumn>(254);
        columns.AddAttribute(255, "HeaderText", TranslateTxt("Unit of Measure"));
        columns.AddAttribute(256, "Template", (RenderFragment<object>)(context => cell =>
        {
            var PODetail = context as GrnDetail;
            // Rows without a Products object get an empty unit cell.
            if (PODetail.Products != null)
            {
                // ProductUnitChooseComp is shown in text-only mode, and its four change callbacks
                // write unit id, unit-of-measure id, package type and ratio back onto the row's
                // GrnDetail.
                cell.OpenComponent<ProductUnitChooseComp>(257);
                cell.AddAttribute(258, "ProductPO", PODetail.Products);
                cell.AddAttribute(259, "OnlyText", true);
                cell.AddAttribute(260, "ProductUnitId", PODetail.ProductUnitId);
                cell.AddAttribute(261, "ProductUnitIdChanged", EventCallback.Factory.Create<int?>(this, value => PODetail.ProductUnitId = value));
                cell.AddAttribute(262, "UoMId", PODetail.UnitOfMeasuresId);
                cell.AddAttribute(263, "UoMIdChanged", EventCallback.Factory.Create<byte>(this, value => PODetail.UnitOfMeasuresId = value));
                cell.AddAttribute(264, "TypeId", PODetail.PackageUnitTypeId);
                cell.AddAttribute(265, "TypeIdChanged", EventCallback.Factory.Create<byte>(this, value => PODetail.PackageUnitTypeId = value));
                cell.AddAttribute(266, "Ratio", PODetail.PackageUnitRatio);
                cell.AddAttribute(267, "RatioChanged", EventCallback.Factory.Create<decimal>(this, value => PODetail.PackageUnitRatio = value));
                cell.CloseComponent();
            }
        }));
        columns.CloseComponent();

        // The delete command column exists only at status 1. At any other status rows cannot be
        // removed from this grid.
        if (GrnHeader.DocumentStatusId == 1)
        {
            columns.OpenComponent<GridColumn>(268);
            columns.AddAttribute(269, "ChildContent", (RenderFragment)(column =>
            {
                column.OpenComponent<GridCommandColumns>(270);
                column.AddAttribute(271, "ChildContent", (RenderFragment)(commands =>
                {
                    commands.OpenComponent<GridCommandColumn>(272);
                    commands.AddAttribute(273, "Type", CommandButtonType.Delete);
                    commands.AddAttribute(274, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
                    commands.CloseComponent();
                }));
                column.CloseComponent();
            }));
            columns.CloseComponent();
        }
    }
}
