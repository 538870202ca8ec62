using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using BrandDto = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters.BrandDto;
using ProductVariantsDto = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.ProductVariantsDto;
using SearchCategories = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories.SearchCategories;
using UnitCategoryDto = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM.UnitCategoryDto;
using UnitOfMeasureDto = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM.UnitOfMeasureDto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
#pragma warning disable CS1591
    [Authorize]
    public partial class ProductsBatchCreation : ComponentBase
    {
        /// <summary>
        /// The page body is typed as RenderFragment&lt;Dictionary&lt;string, string&gt;&gt; and
        /// given to Perm, so none of RenderPage runs until Perm invokes that fragment with a
        /// dictionary. The same dictionary instance is then passed down to every helper that needs
        /// to check permissions.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Perm gets a redirect route under /Products and a screen code; this page only builds
            // content through the child fragment that Perm calls back.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "RedirectRoute", "/Products");
            builder.AddAttribute(2, "ScreenCode", "IPBC");
            // Each time Perm renders its child content with a dictionary, the lambda returns a
            // fresh fragment that calls RenderPage on the nested builder (pageBuilder), not on the
            // outer builder of this method.
            builder.AddAttribute(3, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => pageBuilder => RenderPage(pageBuilder, perms)));
            builder.CloseComponent();
            // The style blocks are added after Perm as sibling markup, so they are emitted even
            // when Perm never renders its child content. Their sequence numbers sit above every
            // number the helpers use, which keeps the numbering ascending through the file;
            // sequence numbers are how the renderer matches frames between renders, so they stay
            // as literals.
            builder.AddMarkupContent(740, "\n\n\n\n\n");
            // Defines the layout classes used by every helper: master-grid lays out up to three
            // columns of at most 350px, and TwoRows-grid lays out two columns of at most 700px.
            // The block also enlarges checkbox frames and labels, hides the column headers of the
            // elements with ids UnitsGrid and variantsgrid, and forces hovered and selected grid
            // cells to stay white so the card-style row templates do not show a row highlight.
            builder.AddMarkupContent(741, "<style>\n    .master-grid {\n        white-space: nowrap;\n        display: grid;\n        grid-template-columns: repeat(3,minmax(min-content,350px));\n        justify-content: flex-start;\n        gap: 0 1rem;\n    }\n\n    .TwoRows-grid {\n        white-space: nowrap;\n        display: grid;\n        grid-template-columns: repeat(2,minmax(min-content,700px));\n        justify-content: flex-start;\n        gap: 0 1rem;\n    }\n\n    .FlexEnd {\n        display: flex;\n        justify-content: flex-end;\n        align-items: center;\n    }\n\n    .FlexStart {\n        display: flex;\n        justify-content: flex-start;\n        align-items: center;\n    }\n\n    .page-border {\n        border: 1px solid #adb5bd;\n        border-radius: 0.5rem;\n        padding: 1rem;\n    }\n\n    .align-end {\n        align-items: end;\n    }\n\n    .padding {\n        padding: 1rem;\n    }\n\n    .padding-top {\n        padding: 1rem;\n    }\n\n    .height-fit {\n        height: fit-content;\n    }\n\n    .grid-item {\n        display: block !important;\n    }\n\n    /*Check box size and font-size*/\n    .e-checkbox-wrapper .e-label, .e-css.e-checkbox-wrapper .e-label {\n        font-family: inherit;\n    }\n\n    .e-checkbox-wrapper .e-frame, .e-css.e-checkbox-wrapper .e-frame {\n        height: 2rem;\n        width: 2rem;\n    }\n\n        .e-checkbox-wrapper .e-frame + .e-label, .e-css.e-checkbox-wrapper .e-frame + .e-label {\n            font-size: 1.5rem;\n        }\n\n    /* Hide Units Grid Header */\n    #UnitsGrid.e-grid .e-gridheader .e-columnheader {\n        display: none;\n    }\n\n    #UnitsGrid.e-bigger .e-grid.e-row-responsive .e-gridcontent td::before, .e-bigger .e-grid.e-row-responsive .e-summarycontent td::before, .e-bigger.e-grid.e-row-responsive .e-gridcontent td::before, .e-bigger.e-grid.e-row-responsive .e-summarycontent td::before {\n        padding-right: 0px;\n    }\n\n    #variantsgrid.e-grid .e-gridheader .e-columnheader {\n        display: none;\n    }\n\n    #variantsgrid.e-bigger .e-grid.e-row-responsive .e-gridcontent td::before, .e-bigger .e-grid.e-row-responsive .e-summarycontent td::before, .e-bigger.e-grid.e-row-responsive .e-gridcontent td::before, .e-bigger.e-grid.e-row-responsive .e-summarycontent td::before {\n        padding-right: 0px;\n    }\n\n    #ProductsGrid.e-grid .e-row:hover .e-rowcell {\n        background-color: #fff !important;\n    }\n\n    .e-grid .e-gridcontent .e-row:hover .e-rowcell {\n        background-color: #ffffff !important;\n    }\n\n    .e-grid .e-gridcontent .e-row:hover .e-rowcell {\n        background-color: #ffffff !important;\n    }\n\n    .e-grid .e-gridcontent .e-row .e-rowcell.e-selectionbackground {\n        background-color: #ffffff;\n    }\n\n    .e-grid .e-gridcontent .e-row .e-rowcell.e-selectionbackground {\n        background-color: #ffffff;\n    }\n\n</style>\n\n");
            // At 900px wide or less, both grid classes collapse to a single column; for example,
            // on a 600px screen the category, supplier and Has Variants fields stack vertically.
            builder.AddMarkupContent(742, "<style media=\"only screen and (max-width: 900px)\">\n    .master-grid {\n        grid-template-columns: repeat(1,1fr);\n    }\n\n    .TwoRows-grid {\n        grid-template-columns: repeat(1,1fr);\n    }\n</style>\n\n");
            // Between 901px and 1300px, master-grid drops to two columns while TwoRows-grid keeps
            // the two columns from the main block. For example, at 1000px the category and
            // supplier pickers share a row and the Has Variants checkbox wraps below them.
            builder.AddMarkupContent(743, "<style media=\"only screen and ( max-width: 1300px) and (min-width: 901px)\">\n    .master-grid {\n        grid-template-columns: repeat(2,minmax( min-content,350px));\n    }\n</style>");
        }

        /// <summary>
        /// Emits everything that lives inside Perm's fragment: the layout that carries the main
        /// content, and then as siblings the variant edit dialog, the product-reference search
        /// modal, the delete confirmation and the screen explanation panel. Only RenderPageContent
        /// receives perms.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // While renderPage is false nothing at all is emitted, including the modals and grids,
            // so references such as ProductsGrid, DeleteConfirm and ProductRefModal are not
            // assigned until a render with the flag set has happened.
            if (!renderPage)
            {
                return;
            }

            builder.OpenComponent<ProductPagesLayout>(4);
            builder.AddAttribute(5, "PageTitle", TranslateTxt("Products Batch Creation"));
            // The closure captures perms, so the layout's child content always sees the dictionary
            // from the current Perm render.
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => RenderPageContent(content, perms)));
            builder.CloseComponent();

            // The dialog is emitted on every page render whatever its Visible value is, so the
            // state its content reads (EditingVariant) has to be usable whenever the dialog
            // renders that content.
            RenderEditVariantDialog(builder);

            // ProductReference is bound two-way to the modal's SelectedRef, and the modal's
            // SaveSupplier callback passes a bool to OnSaveProductReference. The instance is
            // captured into ProductRefModal so other methods of the class can reach it.
            builder.OpenComponent<Components.ProductComponents.SearchProductsByReference>(727);
            builder.AddAttribute(728, "SaveSupplier", EventCallback.Factory.Create<bool>(this, OnSaveProductReference));
            builder.AddAttribute(729, "SelectedRef", ProductReference);
            builder.AddAttribute(730, "SelectedRefChanged", EventCallback.Factory.Create<string>(this, value => ProductReference = value));
            builder.AddComponentReferenceCapture(731, value => ProductRefModal = (Components.ProductComponents.SearchProductsByReference)value);
            builder.CloseComponent();

            // DeleteMessage is bound two-way to the modal, and ConfirmDelete receives the bool the
            // modal reports. The captured DeleteConfirm reference is what the rest of the class
            // uses to reach this modal.
            builder.OpenComponent<DeleteConfirmModal>(732);
            builder.AddAttribute(733, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(734, "ConfirmationMessage", DeleteMessage);
            builder.AddAttribute(735, "ConfirmationMessageChanged", EventCallback.Factory.Create<string>(this, value => DeleteMessage = value));
            builder.AddComponentReferenceCapture(736, value => DeleteConfirm = (DeleteConfirmModal)value);
            builder.CloseComponent();

            // Passes literal screen identifiers to the explanation panel; the int? cast only fixes
            // the static type of the boxed value given to AddAttribute.
            builder.OpenComponent<ScreenExplantionComp>(737);
            builder.AddAttribute(738, "Screenid", 80);
            builder.AddAttribute(739, "Customid", (int?)310);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the title, then a bordered section holding the header inputs, the Add Product
        /// button and exactly one of the two product grids.
        /// </summary>
        private void RenderPageContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "FlexStart padding");
            builder.OpenElement(9, "h3");
            builder.OpenElement(10, "b");
            builder.AddContent(11, TranslateTxt("Batch Creation of Retail Products"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(12, "\n                ");

            // This bordered div stays open until the end of the method, so whichever grid is
            // chosen renders inside the same border as the header inputs.
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "page-border");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "master-grid align-end");

            // The category dropdown lists UoMCategoriesList by CategoryName with byte Id values.
            // Its Enabled flag is the inverse of DisableAddButton, so the category locks whenever
            // the Add Product button is disabled. The red asterisk is always shown.
            builder.OpenComponent<GridItem>(17);
            builder.AddAttribute(18, "NameTemplate", (RenderFragment)(name =>
            {
                name.AddContent(19, TranslateTxt("Unit Of Measure Category"));
                name.AddMarkupContent(20, "\n                                ");
                name.AddMarkupContent(21, "<span style=\"color: #f30000;\">\n                                    *\n                                </span>");
            }));
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SfDropDownList<byte, UnitCategoryDto>>(23);
                item.AddAttribute(24, "Enabled", !DisableAddButton);
                item.AddAttribute(25, "DataSource", UoMCategoriesList);
                item.AddAttribute(26, "Value", UnitCategory);
                // ValueChanged writes the selection straight into UnitCategory, and
                // ValueExpression gives Blazor forms the field identity it uses for validation
                // messages.
                item.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => UnitCategory = value));
                item.AddAttribute(28, "ValueExpression", (Expression<Func<byte>>)(() => UnitCategory));
                item.AddAttribute(29, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListFieldSettings>(30);
                    settings.AddAttribute(31, "Text", "CategoryName");
                    settings.AddAttribute(32, "Value", "Id");
                    settings.CloseComponent();
                }));
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(33, "\n                        ");

            builder.OpenComponent<GridItem>(34);
            builder.AddAttribute(35, "NameTemplate", (RenderFragment)(name =>
            {
                name.AddContent(36, TranslateTxt("Supplier"));
                // The asterisk is shown only when SupplierPolicy is true; it is a visual marker,
                // and nothing in this method blocks an empty supplier.
                if (SupplierPolicy)
                {
                    name.AddMarkupContent(37, "<span style=\"color: #f30000;\">\n                                        *\n                                    </span>");
                }
            }));
            builder.AddAttribute(38, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(39, "div");
                item.AddAttribute(40, "style", "width:100%");
                // The tooltip targets the #refdiv wrapper and opens on "Custom", so it never
                // appears on hover; it is shown only when code calls it through the RefTooltip
                // reference captured below.
                item.OpenComponent<SfTooltip>(41);
                item.AddAttribute(42, "Target", "#refdiv");
                item.AddAttribute(43, "OpensOn", "Custom");
                item.AddAttribute(44, "Content", TranslateTxt("Cannot Create a Product Reference without a supplier"));
                item.AddAttribute(45, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenElement(46, "div");
                    tooltip.AddAttribute(47, "id", "refdiv");
                    tooltip.OpenComponent<SearchSuppliers>(48);
                    // The supplier picker is bound two-way to the nullable SupplierId, where null
                    // means no supplier. It has no Enabled or Disabled binding, so it stays
                    // editable while DisableAddButton locks the category and the checkbox.
                    tooltip.AddAttribute(49, "SupplierIdValue", SupplierId);
                    tooltip.AddAttribute(50, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => SupplierId = value));
                    tooltip.CloseComponent();
                    tooltip.CloseElement();
                }));
                item.AddComponentReferenceCapture(51, value => RefTooltip = (SfTooltip)value);
                item.CloseComponent();
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(52, "\n                        ");

            builder.OpenComponent<GridItem>(53);
            builder.AddAttribute(54, "ChildContent", (RenderFragment)(item =>
            {
                // Toggling this checkbox writes HasVariants, and the next render of this method
                // swaps which grid is emitted. It is disabled together with the Add Product
                // button, so the mode cannot change while adding is locked.
                item.OpenComponent<SfCheckBox<bool>>(55);
                item.AddAttribute(56, "Disabled", DisableAddButton);
                item.AddAttribute(57, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                item.AddAttribute(58, "Label", TranslateTxt("Has Variants"));
                item.AddAttribute(59, "Checked", HasVariants);
                item.AddAttribute(60, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => HasVariants = value));
                item.AddAttribute(61, "CheckedExpression", (Expression<Func<bool>>)(() => HasVariants));
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(62, "\n\n                    ");

            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "FlexStart padding");
            // The tooltip around the Add Product button also opens only on "Custom". Its content
            // is read from CannotAddTooltipMsg on each render, so that field must hold the message
            // before the tooltip is opened through AddTooltip.
            builder.OpenComponent<SfTooltip>(65);
            builder.AddAttribute(66, "Target", "#AddButtondiv");
            builder.AddAttribute(67, "Position", Syncfusion.Blazor.Popups.Position.BottomCenter);
            builder.AddAttribute(68, "OpensOn", "Custom");
            builder.AddAttribute(69, "Content", CannotAddTooltipMsg);
            builder.AddAttribute(70, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenElement(71, "div");
                tooltip.AddAttribute(72, "id", "AddButtondiv");
                tooltip.OpenComponent<SfButton>(73);
                tooltip.AddAttribute(74, "Disabled", DisableAddButton);
                tooltip.AddAttribute(75, "IsPrimary", true);
                tooltip.AddAttribute(76, "IconCss", "e-icons e-plus");
                tooltip.AddAttribute(77, "Content", TranslateTxt("Add Product"));
                // AddProduct receives only whether the "ADD" key exists, never the value stored
                // under it: a dictionary holding "ADD" gives true and an empty one gives false.
                // The button itself is disabled only by DisableAddButton, so a user without the
                // key can still click it, and AddProduct then gets false.
                tooltip.AddAttribute(78, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddProduct(perms.ContainsKey("ADD"))));
                tooltip.CloseComponent();
                tooltip.CloseElement();
            }));
            builder.AddComponentReferenceCapture(79, value => AddTooltip = (SfTooltip)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Only one grid is emitted per render. After HasVariants flips, the other grid is
            // removed from the tree, and its captured reference (ProductsGrid or
            // VariantProductsGrid) is not assigned again until that grid renders again.
            if (!HasVariants)
            {
                RenderProductsGrid(builder, perms);
            }
            else
            {
                RenderVariantProductsGrid(builder, perms);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// The grid shows ProductsList as one card per product. Adding is allowed only with the
        /// "ADD" key, while deleting and editing are always allowed. Double-click editing is off,
        /// so a row enters edit mode only through the buttons in the card template. OnActionBegin
        /// sends each grid action to ProductBeginHandler before the grid applies it.
        /// </summary>
        private void RenderProductsGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<SfGrid<BatchProductVM>>(80);
            builder.AddAttribute(81, "ID", "ProductsGrid");
            builder.AddAttribute(82, "DataSource", ProductsList);
            builder.AddAttribute(83, "EnableStickyHeader", true);
            builder.AddAttribute(84, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEditSettings>(85);
                grid.AddAttribute(86, "AllowAdding", perms.ContainsKey("ADD"));
                grid.AddAttribute(87, "AllowDeleting", true);
                grid.AddAttribute(88, "AllowEditing", true);
                grid.AddAttribute(89, "AllowEditOnDblClick", false);
                grid.CloseComponent();
                grid.AddMarkupContent(90, "\n\n                             ");
                grid.OpenComponent<GridEvents<BatchProductVM>>(91);
                grid.AddAttribute(92, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<BatchProductVM>>(this, ProductBeginHandler));
                grid.CloseComponent();
                grid.AddMarkupContent(93, "\n\n                             ");
                grid.OpenComponent<GridColumns>(94);
                grid.AddAttribute(95, "ChildContent", (RenderFragment)(columns =>
                {
                    // The hidden Id column is marked as the primary key, which is what the grid
                    // uses to tell rows apart when it edits or deletes one.
                    columns.OpenComponent<GridColumn>(96);
                    columns.AddAttribute(97, "Field", "Id");
                    columns.AddAttribute(98, "IsPrimaryKey", true);
                    columns.AddAttribute(99, "Visible", false);
                    columns.CloseComponent();
                    columns.AddMarkupContent(100, "\n                                 ");
                    // A single full-width column draws the whole product as a card, with
                    // ProductTemplate in view mode and ProductEditTemplate in edit mode. Its
                    // sequence numbers jump from 105 to 174 because the view template's numbers
                    // fill the gap between them.
                    columns.OpenComponent<GridColumn>(101);
                    columns.AddAttribute(102, "HeaderText", TranslateTxt("Products List"));
                    columns.AddAttribute(103, "HeaderTextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    columns.AddAttribute(104, "Width", "100%");
                    columns.AddAttribute(105, "Template", (RenderFragment<object>)ProductTemplate);
                    columns.AddAttribute(174, "EditTemplate", (RenderFragment<object>)ProductEditTemplate);
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // The instance is captured into ProductsGrid on each render; the category combo box in
            // the edit template calls PreventRender on it.
            builder.AddComponentReferenceCapture(389, value => ProductsGrid = (SfGrid<BatchProductVM>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns the view-mode card for one grid row. The grid supplies the row as object;
        /// anything that is not a BatchProductVM is replaced by an empty model, so the card renders
        /// blank fields instead of throwing.
        /// </summary>
        private RenderFragment ProductTemplate(object context) => builder =>
        {
            var product = context as BatchProductVM ?? new BatchProductVM();

            builder.OpenElement(106, "div");
            builder.AddAttribute(107, "class", "FlexStart padding-top");
            builder.OpenComponent<SfButton>(108);
            builder.AddAttribute(109, "IsPrimary", true);
            builder.AddAttribute(110, "CssClass", "e-outline");
            builder.AddAttribute(111, "IconCss", "e-icons e-edit");
            builder.AddAttribute(112, "Content", TranslateTxt("Edit"));
            // Edit sends 'e' and Delete sends 'd' to CommandButtonsActions; neither button passes
            // the row, only the command letter. The edit template uses 's' and 'c' in the same
            // way.
            builder.AddAttribute(113, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('e')));
            builder.CloseComponent();
            builder.AddMarkupContent(114, "\n                                             ");
            builder.OpenComponent<SfButton>(115);
            builder.AddAttribute(116, "IsPrimary", true);
            builder.AddAttribute(117, "CssClass", "e-outline e-danger");
            builder.AddAttribute(118, "IconCss", "e-icons e-delete");
            builder.AddAttribute(119, "Content", TranslateTxt("Delete"));
            builder.AddAttribute(120, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('d')));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(121, "\n                                         ");

            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "TwoRows-grid padding");
            builder.OpenElement(124, "div");
            builder.AddAttribute(125, "class", "TwoRows-grid align-end");

            builder.OpenComponent<GridItem>(126);
            builder.AddAttribute(127, "NameTemplate", (RenderFragment)(name => name.AddContent(128, TranslateTxt("Category"))));
            builder.AddAttribute(129, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(130, "b");
                item.AddContent(131, product.CategoryName);
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(132, "\n                                                 ");

            builder.OpenComponent<GridItem>(133);
            builder.AddAttribute(134, "NameTemplate", (RenderFragment)(name => name.AddContent(135, TranslateTxt("Product Name"))));
            builder.AddAttribute(136, "ChildContent", (RenderFragment)(item => item.AddContent(137, product.ProductName)));
            builder.CloseComponent();

            // The brand line appears only when BrandPolicy is true; otherwise the card shows
            // category, name and reference only.
            if (BrandPolicy)
            {
                builder.OpenComponent<GridItem>(138);
                builder.AddAttribute(139, "NameTemplate", (RenderFragment)(name => name.AddContent(140, TranslateTxt("Brand"))));
                builder.AddAttribute(141, "ChildContent", (RenderFragment)(item => item.AddContent(142, product.BrandName)));
                builder.CloseComponent();
            }

            builder.OpenComponent<GridItem>(143);
            builder.AddAttribute(144, "NameTemplate", (RenderFragment)(name => name.AddContent(145, TranslateTxt("Product Reference"))));
            builder.AddAttribute(146, "ChildContent", (RenderFragment)(item => item.AddContent(147, product.ProductReference)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(148, "\n                                            ");

            builder.OpenElement(149, "div");
            builder.OpenComponent<GridItem>(150);
            builder.AddAttribute(151, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(152, "b");
                name.AddContent(153, TranslateTxt("Barcode/Packing Details"));
                name.CloseElement();
            }));
            builder.AddAttribute(154, "ChildContent", (RenderFragment)(item =>
            {
                // Draws one bordered box per entry in ProductUnits, in list order, showing unit
                // name, packing and barcode; an empty list leaves the section with only its
                // heading. The sequence numbers repeat on each pass, which is expected for frames
                // emitted in a loop.
                foreach (var unit in product.ProductUnits)
                {
                    item.OpenElement(155, "div");
                    item.AddAttribute(156, "class", "master-grid page-border");
                    item.OpenComponent<GridItem>(157);
                    item.AddAttribute(158, "NameTemplate", (RenderFragment)(name => name.AddContent(159, TranslateTxt("Unit"))));
                    item.AddAttribute(160, "ChildContent", (RenderFragment)(cell => cell.AddContent(161, unit.UoMName)));
                    item.CloseComponent();
                    item.AddMarkupContent(162, "\n                                                                ");
                    item.OpenComponent<GridItem>(163);
                    item.AddAttribute(164, "NameTemplate", (RenderFragment)(name => name.AddContent(165, TranslateTxt("Packing"))));
                    item.AddAttribute(166, "ChildContent", (RenderFragment)(cell => cell.AddContent(167, unit.PackUnits)));
                    item.CloseComponent();
                    item.AddMarkupContent(168, "\n                                                                ");
                    item.OpenComponent<GridItem>(169);
                    item.AddAttribute(170, "NameTemplate", (RenderFragment)(name => name.AddContent(171, TranslateTxt("Barcode"))));
                    item.AddAttribute(172, "ChildContent", (RenderFragment)(cell => cell.AddContent(173, unit.Barcode)));
                    item.CloseComponent();
                    item.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Returns the edit-mode card for one row. Each input writes straight into the
        /// BatchProductVM taken from the context, so typed values change that object as soon as
        /// each field's value changes, before Save is pressed; what Cancel does with those values
        /// depends on CommandButtonsActions.
        /// </summary>
        private RenderFragment ProductEditTemplate(object context) => builder =>
        {
            var product = context as BatchProductVM ?? new BatchProductVM();

            builder.OpenElement(175, "div");
            builder.AddAttribute(176, "class", "FlexStart padding-top");
            builder.OpenComponent<SfButton>(177);
            builder.AddAttribute(178, "IsPrimary", true);
            builder.AddAttribute(179, "CssClass", "e-outline");
            builder.AddAttribute(180, "IconCss", "e-icons e-update");
            builder.AddAttribute(181, "Content", TranslateTxt("Save"));
            // Save sends 's' and Cancel sends 'c' to the same CommandButtonsActions that handles
            // the view card's buttons.
            builder.AddAttribute(182, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('s')));
            builder.CloseComponent();
            builder.AddMarkupContent(183, "\n                                             ");
            builder.OpenComponent<SfButton>(184);
            builder.AddAttribute(185, "IsPrimary", true);
            builder.AddAttribute(186, "CssClass", "e-outline  e-danger");
            builder.AddAttribute(187, "IconCss", "e-icons e-cancel-icon");
            builder.AddAttribute(188, "Content", TranslateTxt("Cancel"));
            builder.AddAttribute(189, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('c')));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(190, "\n                                         ");

            builder.OpenElement(191, "div");
            builder.AddAttribute(192, "class", "TwoRows-grid  padding");
            builder.OpenElement(193, "div");
            builder.AddAttribute(194, "class", "TwoRows-grid align-end height-fit");

            builder.OpenComponent<GridItem>(195);
            builder.AddAttribute(196, "NameTemplate", (RenderFragment)(name =>
            {
                name.AddContent(197, TranslateTxt("Category"));
                name.AddMarkupContent(198, "\n                                                         ");
                name.AddMarkupContent(199, "<span style=\"color: #f30000;\">\n                                                             *\n                                                         </span>");
            }));
            builder.AddAttribute(200, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(201, "div");
                item.AddAttribute(202, "style", "width:100%");
                // Two inputs edit the same category: a hierarchy browser and a searchable combo
                // box. Both read and write product.CategoryId, so a choice made in either one
                // shows in the other after the next render.
                item.OpenComponent<Components.ProductComponents.CategoryHierarchyComp>(203);
                item.AddAttribute(204, "CategoryId", product.CategoryId);
                item.AddAttribute(205, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, value => product.CategoryId = value));
                item.CloseComponent();
                item.AddMarkupContent(206, "\n                                                             ");
                // The combo box loads its options through the custom adaptor from
                // api/Product/SearchCategories. With filtering and virtualization on, items are
                // requested as the user types and scrolls rather than all loaded up front, and
                // Autofill completes the typed text with the first match.
                item.OpenComponent<SfComboBox<int, SearchCategories>>(207);
                item.AddAttribute(208, "Placeholder", TranslateTxt("Search Categories By Name"));
                item.AddAttribute(209, "Autofill", true);
                item.AddAttribute(210, "AllowFiltering", true);
                item.AddAttribute(211, "EnableVirtualization", true);
                item.AddAttribute(212, "Value", product.CategoryId);
                item.AddAttribute(213, "ValueChanged", EventCallback.Factory.Create<int>(this, value => product.CategoryId = value));
                item.AddAttribute(214, "ValueExpression", (Expression<Func<int>>)(() => product.CategoryId));
                item.AddAttribute(215, "ChildContent", (RenderFragment)(combo =>
                {
                    combo.OpenComponent<SfDataManager>(216);
                    combo.AddAttribute(217, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
                    combo.AddAttribute(218, "ChildContent", (RenderFragment)(manager =>
                    {
                        manager.OpenComponent<helper.CustomAdaptor<SearchCategories>>(219);
                        manager.AddAttribute(220, "Url", "api/Product/SearchCategories");
                        manager.CloseComponent();
                    }));
                    combo.CloseComponent();
                    combo.AddMarkupContent(221, "\n                                                             ");
                    combo.OpenComponent<ComboBoxFieldSettings>(222);
                    combo.AddAttribute(223, "Text", "CategoryName");
                    combo.AddAttribute(224, "Value", "Id");
                    combo.CloseComponent();
                    combo.AddMarkupContent(225, "\n                                                             ");
                    combo.OpenComponent<ComboBoxEvents<int, SearchCategories>>(226);
                    // Only this change event fills CategoryName, which the view card displays;
                    // choosing through the hierarchy component updates CategoryId alone. When the
                    // event carries no item data, for example after the box is cleared, the name
                    // becomes an empty string.
                    combo.AddAttribute(227, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, SearchCategories>>(this, e =>
                    {
                        product.CategoryName = e.ItemData?.CategoryName ?? string.Empty;
                        // PreventRender(false) lets the products grid render again so it can pick
                        // up the new category name. It relies on ProductsGrid having been
                        // captured, which holds while this template is drawn inside that grid.
                        ProductsGrid.PreventRender(false);
                    }));
                    combo.CloseComponent();
                }));
                // CategorySearch holds the combo box of whichever edit template rendered last.
                item.AddComponentReferenceCapture(228, value => CategorySearch = (SfComboBox<int, SearchCategories>)value);
                item.CloseComponent();
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(229, "\n                                             ");

            builder.OpenComponent<GridItem>(230);
            builder.AddAttribute(231, "NameTemplate", (RenderFragment)(name =>
            {
                name.AddContent(232, TranslateTxt("Product Name"));
                name.AddMarkupContent(233, "\n                                                     ");
                name.AddMarkupContent(234, "<span style=\"color: #f30000;\">\n                                                         *\n                                                     </span>");
            }));
            builder.AddAttribute(235, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(236, "div");
                item.AddAttribute(237, "style", "width:100%");
                item.OpenComponent<SfTextBox>(238);
                item.AddAttribute(239, "Placeholder", TranslateTxt("Product Name"));
                item.AddAttribute(240, "Value", product.ProductName);
                item.AddAttribute(241, "ValueChanged", EventCallback.Factory.Create<string>(this, value => product.ProductName = value));
                item.AddAttribute(242, "ValueExpression", (Expression<Func<string>>)(() => product.ProductName));
                item.CloseComponent();
                item.CloseElement();
            }));
            builder.CloseComponent();

            // The brand picker appears only under BrandPolicy. It reports a choice through two
            // callbacks: SelectedBrandChanged writes the id into BrandId, and BrandChosen supplies
            // the whole BrandDto so BrandName can be copied for the view card.
            if (BrandPolicy)
            {
                builder.OpenComponent<GridItem>(243);
                builder.AddAttribute(244, "NameTemplate", (RenderFragment)(name => name.AddContent(245, TranslateTxt("Brand"))));
                builder.AddAttribute(246, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<Components.ProductComponents.SearchBrands>(247);
                    item.AddAttribute(248, "BrandChosen", EventCallback.Factory.Create<BrandDto>(this, brand => product.BrandName = brand.BrandName));
                    item.AddAttribute(249, "SelectedBrand", product.BrandId);
                    item.AddAttribute(250, "SelectedBrandChanged", EventCallback.Factory.Create<int?>(this, value => product.BrandId = value));
                    item.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<GridItem>(251);
            builder.AddAttribute(252, "NameTemplate", (RenderFragment)(name =>
            {
                name.AddContent(253, TranslateTxt("Product Reference"));
                // The reference is marked required only under SupplierPolicy, matching the
                // asterisk on the header's supplier field; the mark is visual only.
                if (SupplierPolicy)
                {
                    name.AddMarkupContent(254, "<span style=\"color: #f30000;\">\n                                                                *\n                                                            </span>");
                }
            }));
            builder.AddAttribute(255, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SfTextBox>(256);
                item.AddAttribute(257, "Placeholder", TranslateTxt("Product Reference"));
                item.AddAttribute(258, "Value", product.ProductReference);
                item.AddAttribute(259, "ValueChanged", EventCallback.Factory.Create<string>(this, value => product.ProductReference = value));
                item.AddAttribute(260, "ValueExpression", (Expression<Func<string>>)(() => product.ProductReference));
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(261, "\n                                            ");

            builder.OpenElement(262, "div");
            builder.OpenComponent<GridItem>(263);
            builder.AddAttribute(264, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(265, "div");
                name.AddAttribute(266, "class", "FlexStart");
                name.OpenElement(267, "b");
                name.AddContent(268, TranslateTxt("Barcode/Packing Details"));
                name.CloseElement();
                name.AddMarkupContent(269, "\n                                                            ");
                // The Add Unit button sits in the heading of the details block. AddUnit receives
                // only the mouse event, not this product or its unit list.
                name.OpenComponent<SfButton>(270);
                name.AddAttribute(271, "CssClass", "e-flat e-success");
                name.AddAttribute(272, "IconCss", "e-icons e-circle-add");
                name.AddAttribute(273, "Content", TranslateTxt("Add Unit"));
                name.AddAttribute(274, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddUnit));
                name.CloseComponent();
                name.CloseElement();
            }));
            builder.AddAttribute(275, "ChildContent", (RenderFragment)(item =>
            {
                // The nested units grid uses this product's ProductUnits as its data source, so
                // its rows are the same unit objects that the view card lists.
                item.OpenComponent<SfGrid<BatchProductUnitVm>>(276);
                item.AddAttribute(277, "ID", "UnitsGrid");
                item.AddAttribute(278, "DataSource", product.ProductUnits);
                item.AddAttribute(279, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<GridEditSettings>(280);
                    grid.AddAttribute(281, "AllowEditing", true);
                    grid.AddAttribute(282, "AllowAdding", true);
                    grid.AddAttribute(283, "AllowDeleting", true);
                    grid.CloseComponent();
                    grid.AddMarkupContent(284, "\n                                                             ");
                    grid.OpenComponent<GridEvents<BatchProductUnitVm>>(285);
                    // The lambda captures this row's product, so every unit action reaches
                    // ProductUnitBeginHandler together with that product's BaseUnitId and
                    // ProductUnits list, and the handler can tell which product the unit belongs
                    // to.
                    grid.AddAttribute(286, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<BatchProductUnitVm>>(this, args => ProductUnitBeginHandler(args, product.BaseUnitId, product.ProductUnits)));
                    // LoadHandler is wired to the grid's Created event and runs once the units
                    // grid instance has been created.
                    grid.AddAttribute(287, "Created", EventCallback.Factory.Create<object>(this, LoadHandler));
                    grid.CloseComponent();
                    grid.AddMarkupContent(288, "\n                                                             ");
                    grid.OpenComponent<GridColumns>(289);
                    grid.AddAttribute(290, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(291);
                        columns.AddAttribute(292, "Field", "Id");
                        columns.AddAttribute(293, "IsPrimaryKey", true);
                        columns.AddAttribute(294, "Visible", false);
                        columns.CloseComponent();
                        columns.AddMarkupContent(295, "\n                                                                 ");
                        columns.OpenComponent<GridColumn>(296);
                        columns.AddAttribute(297, "Width", "80%");
                        columns.AddAttribute(298, "Template", (RenderFragment<object>)UnitTemplate);
                        // The edit template wrapper closes over the product so UnitEditTemplate
                        // can compare each unit's Id with that product's BaseUnitId.
                        columns.AddAttribute(318, "EditTemplate", (RenderFragment<object>)(editUnitContext => UnitEditTemplate(editUnitContext, product)));
                        columns.CloseComponent();
                        columns.AddMarkupContent(368, "\n                                                                ");
                        columns.OpenComponent<GridColumn>(369);
                        columns.AddAttribute(370, "ChildContent", (RenderFragment)(column =>
                        {
                            // The command column gives each unit row its own buttons; the grid
                            // shows Edit and Delete while a row is being viewed and Save and
                            // Cancel while it is being edited.
                            column.OpenComponent<GridCommandColumns>(371);
                            column.AddAttribute(372, "ChildContent", (RenderFragment)(commands =>
                            {
                                commands.OpenComponent<GridCommandColumn>(373);
                                commands.AddAttribute(374, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Edit);
                                commands.AddAttribute(375, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                                commands.CloseComponent();
                                commands.AddMarkupContent(376, "\n                                                                        ");
                                commands.OpenComponent<GridCommandColumn>(377);
                                commands.AddAttribute(378, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                                commands.AddAttribute(379, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat e-danger" });
                                commands.CloseComponent();
                                commands.AddMarkupContent(380, "\n                                                                        ");
                                commands.OpenComponent<GridCommandColumn>(381);
                                commands.AddAttribute(382, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Save);
                                commands.AddAttribute(383, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-update", CssClass = "e-flat" });
                                commands.CloseComponent();
                                commands.AddMarkupContent(384, "\n                                                                        ");
                                commands.OpenComponent<GridCommandColumn>(385);
                                commands.AddAttribute(386, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Cancel);
                                commands.AddAttribute(387, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat e-danger" });
                                commands.CloseComponent();
                            }));
                            column.CloseComponent();
                        }));
                        columns.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                // ProductUnitsGrid holds whichever units grid instance was attached last.
                item.AddComponentReferenceCapture(388, value => ProductUnitsGrid = (SfGrid<BatchProductUnitVm>)value);
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Renders one unit read-only: name, packing and barcode. A context that is not a
        /// BatchProductUnitVm is replaced by an empty unit.
        /// </summary>
        private RenderFragment UnitTemplate(object unitContext) => builder =>
        {
            var unit = unitContext as BatchProductUnitVm ?? new BatchProductUnitVm();

            builder.OpenElement(299, "div");
            builder.AddAttribute(300, "class", "master-grid");
            builder.OpenComponent<GridItem>(301);
            builder.AddAttribute(302, "NameTemplate", (RenderFragment)(name => name.AddContent(303, TranslateTxt("Unit"))));
            builder.AddAttribute(304, "ChildContent", (RenderFragment)(item => item.AddContent(305, unit.UoMName)));
            builder.CloseComponent();
            builder.AddMarkupContent(306, "\n                                                                            ");
            builder.OpenComponent<GridItem>(307);
            builder.AddAttribute(308, "NameTemplate", (RenderFragment)(name => name.AddContent(309, TranslateTxt("Packing"))));
            builder.AddAttribute(310, "ChildContent", (RenderFragment)(item => item.AddContent(311, unit.PackUnits)));
            builder.CloseComponent();
            builder.AddMarkupContent(312, "\n                                                                            ");
            builder.OpenComponent<GridItem>(313);
            builder.AddAttribute(314, "NameTemplate", (RenderFragment)(name => name.AddContent(315, TranslateTxt("Barcode"))));
            builder.AddAttribute(316, "ChildContent", (RenderFragment)(item => item.AddContent(317, unit.Barcode)));
            builder.CloseComponent();
            builder.CloseElement();
        };

        /// <summary>
        /// Renders one unit in edit mode. The layout branches on whether this unit is the product's
        /// base unit, and the barcode field is added after the branch either way.
        /// </summary>
        private RenderFragment UnitEditTemplate(object editUnitContext, BatchProductVM product) => builder =>
        {
            var unit = editUnitContext as BatchProductUnitVm ?? new BatchProductUnitVm();

            builder.OpenElement(319, "div");
            builder.AddAttribute(320, "class", "master-grid");
            // The base unit's name and packing are shown as fixed text, and only its barcode can
            // be edited. For example, with BaseUnitId 3, the row with Id 3 shows text while the
            // row with Id 4 gets the unit dropdown and the packing input.
            if (unit.Id == product.BaseUnitId)
            {
                builder.OpenComponent<GridItem>(321);
                builder.AddAttribute(322, "NameTemplate", (RenderFragment)(name => name.AddContent(323, TranslateTxt("Base Unit"))));
                builder.AddAttribute(324, "ChildContent", (RenderFragment)(item => item.AddContent(325, unit.UoMName)));
                builder.CloseComponent();
                builder.AddMarkupContent(326, "\n                                                                                ");
                builder.OpenComponent<GridItem>(327);
                builder.AddAttribute(328, "NameTemplate", (RenderFragment)(name => name.AddContent(329, TranslateTxt("Packing"))));
                builder.AddAttribute(330, "ChildContent", (RenderFragment)(item => item.AddContent(331, unit.PackUnits)));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridItem>(332);
                builder.AddAttribute(333, "NameTemplate", (RenderFragment)(name => name.AddContent(334, TranslateTxt("Unit"))));
                builder.AddAttribute(335, "ChildContent", (RenderFragment)(item =>
                {
                    // The unit dropdown lists AvaliableUnits by UnitName with byte Id values and
                    // is bound two-way to UnitOfMeasureId. Its ValueChange event also passes the
                    // chosen UnitOfMeasureDto and this unit to UnitChange.
                    item.OpenComponent<SfDropDownList<byte, UnitOfMeasureDto>>(336);
                    item.AddAttribute(337, "DataSource", AvaliableUnits);
                    item.AddAttribute(338, "Value", unit.UnitOfMeasureId);
                    item.AddAttribute(339, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => unit.UnitOfMeasureId = value));
                    item.AddAttribute(340, "ValueExpression", (Expression<Func<byte>>)(() => unit.UnitOfMeasureId));
                    item.AddAttribute(341, "ChildContent", (RenderFragment)(dropDown =>
                    {
                        dropDown.OpenComponent<DropDownListFieldSettings>(342);
                        dropDown.AddAttribute(343, "Text", "UnitName");
                        dropDown.AddAttribute(344, "Value", "Id");
                        dropDown.CloseComponent();
                        dropDown.AddMarkupContent(345, "\n                                                                                            ");
                        dropDown.OpenComponent<DropDownListEvents<byte, UnitOfMeasureDto>>(346);
                        dropDown.AddAttribute(347, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<byte, UnitOfMeasureDto>>(this, e => UnitChange(e.ItemData, unit)));
                        dropDown.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(348, "\n                                                                                ");
                builder.OpenComponent<GridItem>(349);
                builder.AddAttribute(350, "NameTemplate", (RenderFragment)(name => name.AddContent(351, TranslateTxt("Packing"))));
                builder.AddAttribute(352, "ChildContent", (RenderFragment)(item =>
                {
                    // Packing is editable only while unit.AllowChanging is true. The N3 format
                    // shows three decimals, so 12 displays as 12.000 and 0.5 as 0.500, and with
                    // the spin buttons hidden the value has to be typed.
                    item.OpenComponent<SfNumericTextBox<decimal>>(353);
                    item.AddAttribute(354, "Enabled", unit.AllowChanging);
                    item.AddAttribute(355, "Format", "N3");
                    item.AddAttribute(356, "ShowSpinButton", false);
                    item.AddAttribute(357, "Value", unit.PackUnits);
                    item.AddAttribute(358, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => unit.PackUnits = value));
                    item.AddAttribute(359, "ValueExpression", (Expression<Func<decimal>>)(() => unit.PackUnits));
                    item.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // The barcode input is present for base and non-base units alike and accepts an empty
            // value.
            builder.OpenComponent<GridItem>(360);
            builder.AddAttribute(361, "NameTemplate", (RenderFragment)(name => name.AddContent(362, TranslateTxt("Barcode"))));
            builder.AddAttribute(363, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SfTextBox>(364);
                item.AddAttribute(365, "Value", unit.Barcode);
                item.AddAttribute(366, "ValueChanged", EventCallback.Factory.Create<string>(this, value => unit.Barcode = value));
                item.AddAttribute(367, "ValueExpression", (Expression<Func<string>>)(() => unit.Barcode));
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        };

        /// <summary>
        /// Shows VariantProductsList as one card per master product, using the same edit settings
        /// as the simple grid: adding only with the "ADD" key, deleting and editing always allowed,
        /// and no double-click editing. Unlike the simple grid, no ID is set on this grid.
        /// </summary>
        private void RenderVariantProductsGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<SfGrid<BatchProductMasterVM>>(390);
            builder.AddAttribute(391, "DataSource", VariantProductsList);
            builder.AddAttribute(392, "EnableStickyHeader", true);
            builder.AddAttribute(393, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEditSettings>(394);
                grid.AddAttribute(395, "AllowAdding", perms.ContainsKey("ADD"));
                grid.AddAttribute(396, "AllowDeleting", true);
                grid.AddAttribute(397, "AllowEditing", true);
                grid.AddAttribute(398, "AllowEditOnDblClick", false);
                grid.CloseComponent();
                grid.AddMarkupContent(399, "\n\n                             ");
                grid.OpenComponent<GridEvents<BatchProductMasterVM>>(400);
                // Each action on this grid goes to VariantProductBeginHandler before the grid
                // applies it.
                grid.AddAttribute(401, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<BatchProductMasterVM>>(this, VariantProductBeginHandler));
                grid.CloseComponent();
                grid.AddMarkupContent(402, "\n\n                             ");
                grid.OpenComponent<GridColumns>(403);
                grid.AddAttribute(404, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(405);
                    columns.AddAttribute(406, "Field", "Id");
                    columns.AddAttribute(407, "IsPrimaryKey", true);
                    columns.AddAttribute(408, "Visible", false);
                    columns.CloseComponent();
                    columns.AddMarkupContent(409, "\n                                 ");
                    columns.OpenComponent<GridColumn>(410);
                    columns.AddAttribute(411, "HeaderText", TranslateTxt("Products with Variants List"));
                    columns.AddAttribute(412, "HeaderTextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    columns.AddAttribute(413, "Width", "100%");
                    columns.AddAttribute(414, "Template", (RenderFragment<object>)VariantProductTemplate);
                    // In edit mode the row is drawn by BatchProductTemplate; the jump to sequence
                    // 478 leaves room for the view template's numbers.
                    columns.AddAttribute(478, "EditTemplate", (RenderFragment<object>)BatchProductTemplate);
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // The instance is captured into VariantProductsGrid on each render.
            builder.AddComponentReferenceCapture(646, value => VariantProductsGrid = (SfGrid<BatchProductMasterVM>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns the view-mode card for one master product and its variants. A context that is
        /// not a BatchProductMasterVM is replaced by an empty master.
        /// </summary>
        private RenderFragment VariantProductTemplate(object context) => builder =>
        {
            var MasterProduct = context as BatchProductMasterVM ?? new BatchProductMasterVM();

            builder.OpenElement(415, "div");
            builder.AddAttribute(416, "class", "FlexStart padding-top");
            builder.OpenComponent<SfButton>(417);
            builder.AddAttribute(418, "IsPrimary", true);
            builder.AddAttribute(419, "CssClass", "e-outline");
            builder.AddAttribute(420, "IconCss", "e-icons e-edit");
            builder.AddAttribute(421, "Content", TranslateTxt("Edit"));
            // These buttons send the same 'e' and 'd' letters as the simple product card, so
            // CommandButtonsActions receives clicks from both grids with nothing telling it which
            // grid they came from.
            builder.AddAttribute(422, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('e')));
            builder.CloseComponent();
            builder.AddMarkupContent(423, "\n                                             ");
            builder.OpenComponent<SfButton>(424);
            builder.AddAttribute(425, "IsPrimary", true);
            builder.AddAttribute(426, "CssClass", "e-outline e-danger");
            builder.AddAttribute(427, "IconCss", "e-icons e-delete");
            builder.AddAttribute(428, "Content", TranslateTxt("Delete"));
            builder.AddAttribute(429, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('d')));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(430, "\n                                         ");

            builder.OpenElement(431, "div");
            builder.AddAttribute(432, "class", "master-grid align-end height-fit padding");
            builder.OpenComponent<GridItem>(433);
            builder.AddAttribute(434, "NameTemplate", (RenderFragment)(name => name.AddContent(435, TranslateTxt("Category"))));
            builder.AddAttribute(436, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(437, "b");
                item.AddContent(438, MasterProduct.CategoryName);
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(439, "\n                                             ");
            builder.OpenComponent<GridItem>(440);
            builder.AddAttribute(441, "NameTemplate", (RenderFragment)(name => name.AddContent(442, TranslateTxt("Product Name"))));
            builder.AddAttribute(443, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(444, "b");
                item.AddContent(445, MasterProduct.ProductTitle);
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(446, "\n                                             ");
            // The brand is always shown here, whatever the BrandPolicy value, unlike the simple
            // product card.
            builder.OpenComponent<GridItem>(447);
            builder.AddAttribute(448, "NameTemplate", (RenderFragment)(name => name.AddContent(449, TranslateTxt("Brand"))));
            builder.AddAttribute(450, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(451, "b");
                item.AddContent(452, MasterProduct.BrandName);
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(453, "\n                                         ");

            builder.OpenElement(454, "div");
            builder.AddAttribute(455, "class", "master-grid");
            // Draws one fieldset per entry in Products, titled with that variant's ProductName and
            // showing its reference, barcode and attributes.
            foreach (var variant in MasterProduct.Products)
            {
                builder.OpenComponent<Components.Layouts.MdFieldSet>(456);
                builder.AddAttribute(457, "Title", variant.ProductName);
                builder.AddAttribute(458, "ChildContent", (RenderFragment)(fieldSet =>
                {
                    fieldSet.OpenElement(459, "div");
                    fieldSet.AddAttribute(460, "class", "master-grid");
                    fieldSet.OpenComponent<GridItem>(461);
                    fieldSet.AddAttribute(462, "Name", TranslateTxt("Reference"));
                    fieldSet.AddAttribute(463, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenElement(464, "b");
                        item.AddContent(465, variant.ProductReference);
                        item.CloseElement();
                    }));
                    fieldSet.CloseComponent();
                    fieldSet.AddMarkupContent(466, "\n                                                            ");
                    fieldSet.OpenComponent<GridItem>(467);
                    fieldSet.AddAttribute(468, "Name", TranslateTxt("Barcode"));
                    fieldSet.AddAttribute(469, "ChildContent", (RenderFragment)(item =>
                    {
                        // Only the first unit's barcode is shown; a variant with no units shows
                        // empty text instead of throwing.
                        string barcode = variant.ProductUnits.FirstOrDefault()?.Barcode ?? string.Empty;
                        item.OpenElement(470, "b");
                        item.AddContent(471, barcode);
                        item.CloseElement();
                    }));
                    fieldSet.CloseComponent();
                    fieldSet.AddMarkupContent(472, "\n                                                            ");
                    fieldSet.OpenComponent<GridItem>(473);
                    fieldSet.AddAttribute(474, "Name", TranslateTxt("Attributes"));
                    fieldSet.AddAttribute(475, "ChildContent", (RenderFragment)(item =>
                    {
                        // Attribute names are written as consecutive bold elements with no
                        // separator markup between them.
                        foreach (ProductVariantsDto attribute in variant.ProductAttributeVariants)
                        {
                            item.OpenElement(476, "b");
                            item.AddContent(477, attribute.AttributeName);
                            item.CloseElement();
                        }
                    }));
                    fieldSet.CloseComponent();
                    fieldSet.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        };

        /// <summary>
        /// Builds the modal dialog that edits EditingVariant. Visible is bound two-way to
        /// ShowEditVariantDialog, so closing it with the close icon writes false back to that
        /// field.
        /// </summary>
        private void RenderEditVariantDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(647);
            builder.AddAttribute(648, "IsModal", true);
            builder.AddAttribute(649, "ShowCloseIcon", true);
            builder.AddAttribute(650, "AllowDragging", true);
            builder.AddAttribute(651, "Width", "600px");
            builder.AddAttribute(652, "Visible", ShowEditVariantDialog);
            builder.AddAttribute(653, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowEditVariantDialog = value));
            builder.AddAttribute(654, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(655);
                dialog.AddAttribute(656, "Content", (RenderFragment)(content =>
                {
                    // First() throws when ProductUnits is empty, so EditingVariant must be set and
                    // hold at least one unit whenever the dialog renders its content. Only this
                    // first unit's barcode is edited here; any other units are not shown.
                    var unit = EditingVariant.ProductUnits.First();

                    content.OpenComponent<GridItem>(657);
                    content.AddAttribute(658, "NameTemplate", (RenderFragment)(name =>
                    {
                        name.AddContent(659, TranslateTxt("Product Name"));
                        name.AddMarkupContent(660, "\n                            ");
                        name.AddMarkupContent(661, "<span style=\"color: #f30000;\">\n                                *\n                            </span>");
                    }));
                    content.AddAttribute(662, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<SfTextBox>(663);
                        item.AddAttribute(664, "Value", EditingVariant.ProductName);
                        item.AddAttribute(665, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditingVariant.ProductName = value));
                        item.AddAttribute(666, "ValueExpression", (Expression<Func<string>>)(() => EditingVariant.ProductName));
                        item.CloseComponent();
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(667, "\n                    ");

                    content.OpenComponent<GridItem>(668);
                    // The label says an empty barcode leads to a generated one; this field only
                    // writes unit.Barcode, and nothing in this method generates a barcode.
                    content.AddAttribute(669, "NameTemplate", (RenderFragment)(name => name.AddContent(670, TranslateTxt("Barcode -Leave empty to generate barcode"))));
                    content.AddAttribute(671, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<SfTextBox>(672);
                        item.AddAttribute(673, "Value", unit.Barcode);
                        item.AddAttribute(674, "ValueChanged", EventCallback.Factory.Create<string>(this, value => unit.Barcode = value));
                        item.AddAttribute(675, "ValueExpression", (Expression<Func<string>>)(() => unit.Barcode));
                        item.CloseComponent();
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(676, "\n                    ");

                    content.OpenComponent<GridItem>(677);
                    content.AddAttribute(678, "NameTemplate", (RenderFragment)(name =>
                    {
                        name.AddContent(679, TranslateTxt("Product Reference"));
                        if (SupplierPolicy)
                        {
                            name.AddMarkupContent(680, "<span style=\"color: #f30000;\">\n                                    *\n                                </span>");
                        }
                    }));
                    content.AddAttribute(681, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<SfTextBox>(682);
                        item.AddAttribute(683, "Value", EditingVariant.ProductReference);
                        item.AddAttribute(684, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditingVariant.ProductReference = value));
                        item.AddAttribute(685, "ValueExpression", (Expression<Func<string>>)(() => EditingVariant.ProductReference));
                        item.CloseComponent();
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(686, "\n                    ");

                    content.OpenComponent<GridItem>(687);
                    content.AddAttribute(688, "NameTemplate", (RenderFragment)(name => name.AddContent(689, TranslateTxt("Attributes"))));
                    content.AddAttribute(690, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenElement(691, "div");
                        item.AddAttribute(692, "class", "master-grid");
                        // Each attribute gets a header from VariantHeader and a selector from
                        // VariantSelector. The selector receives a Query that keeps only records
                        // whose ProductAttributeId equals this attribute's AttributeId, with both
                        // the ignore-case and ignore-accent flags set to false. For example, an
                        // attribute with AttributeId 7 offers only rows whose ProductAttributeId
                        // is 7.
                        foreach (ProductVariantsDto attr in EditingVariant.ProductAttributeVariants)
                        {
                            // A new Query is built for each attribute on every render of the
                            // dialog content.
                            var VarQuery = new Query().Where("ProductAttributeId", "equals", attr.AttributeId, false, false);
                            item.OpenComponent<GridItem>(693);
                            item.AddAttribute(694, "NameTemplate", VariantHeader(attr));
                            item.AddAttribute(699, "ChildContent", VariantSelector(attr, VarQuery));
                            item.CloseComponent();
                        }
                        item.CloseElement();
                    }));
                    content.CloseComponent();
                }));
                // The footer's Save button calls SaveVariant with the mouse event. It is wrapped
                // in a tooltip on #savediv that opens only on "Custom", through the VaraintTooltip
                // reference, to show the required-fields message.
                dialog.AddAttribute(714, "FooterTemplate", (RenderFragment)(footer =>
                {
                    footer.OpenComponent<SfTooltip>(715);
                    footer.AddAttribute(716, "Target", "#savediv");
                    footer.AddAttribute(717, "OpensOn", "Custom");
                    footer.AddAttribute(718, "Content", TranslateTxt("All Fields with (*) are Required"));
                    footer.AddAttribute(719, "ChildContent", (RenderFragment)(tooltip =>
                    {
                        tooltip.OpenElement(720, "div");
                        tooltip.AddAttribute(721, "id", "savediv");
                        tooltip.OpenComponent<SfButton>(722);
                        tooltip.AddAttribute(723, "IsPrimary", true);
                        tooltip.AddAttribute(724, "Content", TranslateTxt("Save"));
                        tooltip.AddAttribute(725, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveVariant));
                        tooltip.CloseComponent();
                        tooltip.CloseElement();
                    }));
                    footer.AddComponentReferenceCapture(726, value => VaraintTooltip = (SfTooltip)value);
                    footer.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
#pragma warning restore CS1591
