/*
 * Builds the product-details part of the create-product dialog as a RenderFragment. It renders an
 * optional error banner, then a grid of category, name, code, expense-type, shelf-life,
 * manufacturer and brand fields, then a packing-units editor, an extra-details section and, when
 * allowed, an attributes section. Most field bodies come from named fragments such as
 * CategoryContent and ProductNameContent. The unit rows are built inline, so each row's inputs
 * bind straight to that row's object in ProductUnits. Which parts appear is decided on each render
 * from CreatedProduct and the permission and policy flags. Two Syncfusion tooltips are captured
 * into UnitsTooltip and AttributesTooltip so that other code can show UnitsErrorMessage and
 * AttributesErrorMessage beside their sections.
 */
using System;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class CreateProductDialog
    {
        /// <summary>
        /// Each run of the fragment rebuilds the whole details layout from current state. The
        /// integer passed to every Open/Add call is the builder's sequence number, which Blazor's
        /// diff uses to match frames between renders, so each call site keeps a fixed number.
        /// Inside the unit loop the same numbers repeat for every row.
        /// </summary>
        RenderFragment ProdDetailsTemp => __builder4 =>
        {
            // The red banner appears only while ErrorMessage differs from string.Empty. The four
            // elements opened here (row, column, h3, b) are closed by the four CloseElement calls
            // below, in reverse order.
            if (this.ErrorMessage != string.Empty)
            {
                __builder4.OpenElement(20, "div");
                __builder4.AddAttribute(21, "class", "row");
                __builder4.OpenElement(23, "div");
                __builder4.AddAttribute(24, "class", "col-sm-12 d-flex justify-content-center mt-0 pt-0 m-2 p-2 ");
                __builder4.OpenElement(26, "h3");
                __builder4.AddAttribute(27, "style", "color:red;");
                __builder4.OpenElement(29, "b");
                __builder4.AddContent(31, ErrorMessage);
                __builder4.CloseElement();
                __builder4.CloseElement();
                __builder4.CloseElement();
                __builder4.CloseElement();
            }

            // This is the outer master-grid wrapper. It stays open until the aside column is
            // closed, so the info grid and the aside both sit inside it.
            __builder4.OpenElement(32, "div");
            __builder4.AddAttribute(33, "class", "master-grid space");
            __builder4.OpenElement(35, "div");
            __builder4.AddAttribute(36, "class", "info-grid info-border align-end");

            // This is set during render rather than in a handler, so the flag follows the category
            // each time the fragment runs. CategoryId 0 gives false and any other value, such as
            // 5, gives true. Anything reading the flag later in the same pass sees the current
            // category's value.
            EnableProductNameEditing = CreatedProduct.CategoryId != 0;

            // With the policy on, CategorySelection edits CreatedProduct.CategoryId through a
            // two-way binding, and its instance is stored in the CategorySelection field.
            // Otherwise the category is shown through the CategoryNameTemplate and CategoryContent
            // fragments.
            if (CategorySelectionPolicy)
            {
                __builder4.OpenComponent<CategorySelection>(38);
                __builder4.AddAttribute(39, "CategoryId", CreatedProduct.CategoryId);
                __builder4.AddAttribute(40, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, __value => CreatedProduct.CategoryId = __value));
                __builder4.AddComponentReferenceCapture(41, __value => CategorySelection = (CategorySelection)__value);
                __builder4.CloseComponent();
            }
            else
            {
                __builder4.OpenComponent<GridItem>(42);
                __builder4.AddAttribute(43, "NameTemplate", new RenderFragment(CategoryNameTemplate));
                __builder4.AddAttribute(47, "ChildContent", new RenderFragment(CategoryContent));
                __builder4.CloseComponent();
            }

            // Product name and foreign name fill the remaining info-grid cells. The name label
            // comes from a template, while the foreign-name label is a PDictionary lookup.
            __builder4.OpenComponent<GridItem>(75);
            __builder4.AddAttribute(76, "NameTemplate", new RenderFragment(ProductNameTemplate));
            __builder4.AddAttribute(80, "ChildContent", new RenderFragment(ProductNameContent));
            __builder4.CloseComponent();

            __builder4.OpenComponent<GridItem>(90);
            __builder4.AddAttribute(91, "Name", PDictionary["Product Foreign Name"]);
            __builder4.AddAttribute(92, "ChildContent", new RenderFragment(ForeignNameContent));
            __builder4.CloseComponent();
            // Closes the info grid. The aside column that follows holds code, expense type, shelf
            // life, manufacturer and brand.
            __builder4.CloseElement();

            __builder4.OpenElement(102, "div");
            __builder4.AddAttribute(103, "class", "aside info-border");
            __builder4.OpenElement(105, "div");
            __builder4.AddAttribute(106, "class", "d-flex gap-2");
            __builder4.OpenComponent<GridItem>(108);
            __builder4.AddAttribute(109, "NameTemplate", new RenderFragment(CodeNameTemplate));
            __builder4.AddAttribute(111, "ChildContent", new RenderFragment(CodeContent));
            __builder4.CloseComponent();

            // The expense-type cell is added only when ProductTypeId equals 1. It sits in the same
            // flex row as the code cell, which is closed right after.
            if (CreatedProduct.ProductTypeId == 1)
            {
                __builder4.OpenComponent<GridItem>(125);
                __builder4.AddAttribute(126, "ChildContent", new RenderFragment(ExpenseTypeContent));
                __builder4.CloseComponent();
            }
            __builder4.CloseElement();

            // The shelf-life cell appears only for products marked Expires, so changing that flag
            // adds or removes this cell on the next render.
            if (CreatedProduct.Expires)
            {
                __builder4.OpenComponent<GridItem>(132);
                __builder4.AddAttribute(133, "NameTemplate", new RenderFragment(LifeInDaysNameTemplate));
                __builder4.AddAttribute(137, "ChildContent", new RenderFragment(LifeInDaysContent));
                __builder4.CloseComponent();
            }

            __builder4.OpenComponent<GridItem>(144);
            // Manufacturer's label goes through TranslateTxt while Brand's comes from PDictionary.
            // The two CloseElement calls after Brand close the aside and then the master grid.
            __builder4.AddAttribute(145, "Name", TranslateTxt("Manufacturer"));
            __builder4.AddAttribute(146, "ChildContent", new RenderFragment(ManufacturerContent));
            __builder4.CloseComponent();

            __builder4.OpenComponent<GridItem>(151);
            __builder4.AddAttribute(152, "Name", PDictionary["Brand"]);
            __builder4.AddAttribute(153, "ChildContent", new RenderFragment(BrandContent));
            __builder4.CloseComponent();
            __builder4.CloseElement();
            __builder4.CloseElement();

            // This div wraps the units, extra-details and attributes sections and is closed by the
            // fragment's last CloseElement.
            __builder4.OpenElement(158, "div");

            // Packing Units
            __builder4.OpenElement(160, "div");
            __builder4.AddAttribute(161, "class", "space");
            // All unit rows sit inside one tooltip whose Target selector matches the id of the
            // inner div, so the error tooltip anchors to the whole unit list. Changing one without
            // the other detaches it.
            __builder4.OpenComponent<MdFieldSet>(163);
            __builder4.AddAttribute(164, "TitleTemplate", new RenderFragment(UnitsTitleTemplate));
            __builder4.AddAttribute(189, "ChildContent", new RenderFragment(__builder5 =>
            {
                __builder5.OpenElement(190, "div");
                __builder5.AddAttribute(191, "style", "width:100%");
                __builder5.OpenComponent<SfTooltip>(193);
                // The tooltip opens toward the bottom left in right-to-left languages and toward
                // the bottom right otherwise.
                __builder5.AddAttribute(194, "Position", _languageHelper.IsRTL ? Syncfusion.Blazor.Popups.Position.BottomLeft : Syncfusion.Blazor.Popups.Position.BottomRight);
                __builder5.AddAttribute(195, "Target", "#unitdiv");
                // With OpensOn set to Custom the tooltip has no hover or click trigger.
                // UnitsErrorMessage is therefore seen only when code opens it through the
                // UnitsTooltip reference captured below.
                __builder5.AddAttribute(196, "OpensOn", "Custom");
                __builder5.AddAttribute(197, "Content", UnitsErrorMessage);
                __builder5.AddAttribute(198, "ChildContent", new RenderFragment(__builder6 =>
                {
                    __builder6.OpenElement(199, "div");
                    __builder6.AddAttribute(200, "id", "unitdiv");

                    // Each ProductUnits entry becomes one row. Because foreach gives every
                    // iteration its own unit variable, each lambda in a row reads and writes that
                    // row's object only.
                    foreach (var unit in ProductUnits)
                    {
                        __builder6.OpenElement(202, "div");
                        __builder6.AddAttribute(203, "class", "row");

                        __builder6.OpenElement(205, "div");
                        __builder6.AddAttribute(206, "class", "col-sm-3");
                        __builder6.OpenComponent<GridItem>(208);
                        __builder6.AddAttribute(209, "NameTemplate", new RenderFragment(__builder7 => __builder7.AddContent(210, PDictionary["Unit"])));
                        __builder6.AddAttribute(211, "ChildContent", new RenderFragment(__builder7 =>
                        {
                            // The row whose Id is 1 shows an autocomplete preset to
                            // GetProductDefaultUnit with no change callback, so a selection there
                            // is not written back to the unit. Any other row edits unit.Id
                            // directly as a number. Typing 1 into such a row turns it into the
                            // fixed kind on the next render.
                            if (unit.Id == 1)
                            {
                                __builder7.OpenComponent<MdAutocomplete<EldeLin.Domain.Entities.Catalog.Unit>>(212);
                                __builder7.AddAttribute(213, "Dense", false);
                                __builder7.AddAttribute(214, "Value", EldeLin.Blazor.Shared.Infrastructure.StaticMethods.GetProductDefaultUnit());
                                __builder7.CloseComponent();
                            }
                            else
                            {
                                __builder7.OpenComponent<MdNumericField<int>>(215);
                                __builder7.AddAttribute(216, "Dense", false);
                                __builder7.AddAttribute(217, "Value", unit.Id);
                                __builder7.AddAttribute(218, "ValueChanged", EventCallback.Factory.Create<int>(this, __value => unit.Id = __value));
                                // ValueExpression names unit.Id as the bound field, so form
                                // validation in an enclosing edit context can tie messages to it.
                                __builder7.AddAttribute(219, "ValueExpression", (Expression<Func<int>>)(() => unit.Id));
                                __builder7.CloseComponent();
                            }
                        }));
                        __builder6.CloseComponent();
                        __builder6.CloseElement();

                        __builder6.OpenElement(227, "div");
                        __builder6.AddAttribute(228, "class", "col-sm-2");
                        __builder6.OpenComponent<GridItem>(230);
                        __builder6.AddAttribute(231, "NameTemplate", new RenderFragment(__builder7 => __builder7.AddContent(232, PDictionary["Pack Units"])));
                        __builder6.AddAttribute(233, "ChildContent", new RenderFragment(__builder7 =>
                        {
                            __builder7.OpenComponent<MdNumericField<decimal>>(234);
                            // Pack units are locked only on the Id 1 row, and only when
                            // CreatedProduct.PackSize isn't 1. For example, PackSize 12 disables
                            // the field and PackSize 1 leaves it editable. Other rows are always
                            // editable.
                            __builder7.AddAttribute(235, "Disabled", unit.Id == 1 && CreatedProduct.PackSize != 1);
                            __builder7.AddAttribute(236, "Value", unit.PackUnits);
                            __builder7.AddAttribute(237, "ValueChanged", EventCallback.Factory.Create<decimal>(this, __value => unit.PackUnits = __value));
                            __builder7.AddAttribute(238, "ValueExpression", (Expression<Func<decimal>>)(() => unit.PackUnits));
                            __builder7.CloseComponent();
                        }));
                        __builder6.CloseComponent();
                        __builder6.CloseElement();

                        // Per-row barcodes are offered only for products without variants.
                        if (!CreatedProduct.HasVariants)
                        {
                            __builder6.OpenElement(242, "div");
                            __builder6.AddAttribute(243, "class", "col-sm-4");
                            __builder6.OpenComponent<GridItem>(245);
                            __builder6.AddAttribute(246, "NameTemplate", new RenderFragment(__builder7 =>
                            {
                                __builder7.AddContent(247, TranslateTxt("Barcode"));
                                __builder7.AddContent(248, " \u00A0 ");
                                // Every row's header carries this checkbox, but all of them bind
                                // to the single CreatedProduct.ScaleBarcode. Ticking it in one row
                                // therefore ticks it in every row.
                                __builder7.OpenComponent<SfCheckBox<bool>>(249);
                                __builder7.AddAttribute(250, "Checked", CreatedProduct.ScaleBarcode);
                                __builder7.AddAttribute(251, "CheckedChanged", EventCallback.Factory.Create<bool>(this, __value => CreatedProduct.ScaleBarcode = __value));
                                __builder7.AddAttribute(252, "CheckedExpression", (Expression<Func<bool>>)(() => CreatedProduct.ScaleBarcode));
                                __builder7.AddAttribute(253, "ChildContent", new RenderFragment(__builder8 =>
                                {
                                    __builder8.OpenElement(254, "b");
                                    __builder8.AddContent(256, TranslateTxt("For Scale"));
                                    __builder8.CloseElement();
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.AddAttribute(257, "ChildContent", new RenderFragment(__builder7 =>
                            {
                                // The barcode text is stored on the row's own unit, unlike the
                                // shared scale flag above.
                                __builder7.OpenComponent<MdTextField<string>>(258);
                                __builder7.AddAttribute(259, "TextFieldType", TextFieldType.Text);
                                __builder7.AddAttribute(260, "Value", unit.Barcode);
                                __builder7.AddAttribute(261, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => unit.Barcode = __value));
                                __builder7.AddAttribute(262, "ValueExpression", (Expression<Func<string>>)(() => unit.Barcode));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.CloseElement();
                        }

                        // The retail-price column needs both the ADDPRICE key in Perms and
                        // AllowPriceEdit. If either is missing, no price input is rendered and
                        // unit.RetailPrice is left as it is.
                        if (Perms.ContainsKey("ADDPRICE") && AllowPriceEdit)
                        {
                            __builder6.OpenElement(266, "div");
                            __builder6.AddAttribute(267, "class", "col-sm-2");
                            __builder6.OpenComponent<GridItem>(269);
                            __builder6.AddAttribute(270, "NameTemplate", new RenderFragment(__builder7 => __builder7.AddContent(271, PDictionary["Retail Price"])));
                            __builder6.AddAttribute(272, "ChildContent", new RenderFragment(__builder7 =>
                            {
                                __builder7.OpenComponent<MdNumericField<decimal>>(273);
                                __builder7.AddAttribute(274, "Value", unit.RetailPrice);
                                __builder7.AddAttribute(275, "ValueChanged", EventCallback.Factory.Create<decimal>(this, __value => unit.RetailPrice = __value));
                                __builder7.AddAttribute(276, "ValueExpression", (Expression<Func<decimal>>)(() => unit.RetailPrice));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.CloseElement();
                        }

                        // Only rows whose Id isn't 1 get a remove button, so the Id 1 row can't be
                        // deleted here.
                        if (unit.Id != 1)
                        {
                            __builder6.OpenElement(284, "div");
                            __builder6.AddAttribute(285, "class", "col-sm-1 FlexCenter");
                            __builder6.OpenComponent<SfButton>(287);
                            __builder6.AddAttribute(288, "CssClass", "e-flat e-danger");
                            __builder6.AddAttribute(289, "IconCss", "e-icons e-close");
                            // The removal runs in a click handler after rendering, so ProductUnits
                            // isn't being enumerated when it changes. The callback's receiver is
                            // this component, which re-renders afterwards without that row.
                            __builder6.AddAttribute(290, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ProductUnits.Remove(unit)));
                            __builder6.CloseComponent();
                            __builder6.CloseElement();
                        }

                        __builder6.CloseElement();
                    }

                    // The Add Unit button sits after the last row inside the same targeted div. It
                    // calls AddUnit, and whatever that adds to ProductUnits shows up as a new row
                    // on the next render.
                    __builder6.OpenElement(291, "div");
                    __builder6.AddAttribute(292, "class", "FlexStart");
                    __builder6.OpenComponent<SfButton>(294);
                    __builder6.AddAttribute(295, "IsPrimary", true);
                    __builder6.AddAttribute(296, "Content", PDictionary["Add Unit"]);
                    __builder6.AddAttribute(297, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddUnit));
                    __builder6.CloseComponent();
                    __builder6.CloseElement();
                    __builder6.CloseElement();
                }));
                // The tooltip instance is assigned to UnitsTooltip after the render completes, so
                // the field is unset until the fragment has rendered at least once.
                __builder5.AddComponentReferenceCapture(298, __value => UnitsTooltip = (SfTooltip)__value);
                __builder5.CloseComponent();
                __builder5.CloseElement();
            }));
            __builder4.CloseComponent();
            __builder4.CloseElement();

            __builder4.OpenElement(300, "div");
            __builder4.AddAttribute(301, "class", "space");
            // Extra details are always shown and are built entirely from ExtraDetailsTitleTemplate
            // and ExtraDetailsContent.
            __builder4.OpenComponent<MdFieldSet>(303);
            __builder4.AddAttribute(304, "TitleTemplate", new RenderFragment(ExtraDetailsTitleTemplate));
            __builder4.AddAttribute(312, "ChildContent", new RenderFragment(ExtraDetailsContent));
            __builder4.CloseComponent();
            __builder4.CloseElement();

            // The attributes section exists only when AllowAddVaraints is true. Its tooltip
            // likewise targets the id of the inner div and opens only from code.
            if (AllowAddVaraints)
            {
                __builder4.OpenElement(357, "div");
                __builder4.AddAttribute(358, "class", "p-1");
                __builder4.OpenComponent<MdFieldSet>(360);
                __builder4.AddAttribute(361, "TitleTemplate", new RenderFragment(AttributesTitleTemplate));
                __builder4.AddAttribute(369, "ChildContent", new RenderFragment(__builder5 =>
                {
                    __builder5.OpenElement(370, "div");
                    __builder5.AddAttribute(371, "style", "width:100%");
                    __builder5.OpenComponent<SfTooltip>(373);
                    __builder5.AddAttribute(374, "Content", AttributesErrorMessage);
                    // CloseDelay is in milliseconds, so the attribute error stays 2 seconds after
                    // closing starts. It also appears without a pointer arrow.
                    __builder5.AddAttribute(375, "CloseDelay", 2000d);
                    __builder5.AddAttribute(376, "ShowTipPointer", false);
                    __builder5.AddAttribute(377, "Position", _languageHelper.IsRTL ? Syncfusion.Blazor.Popups.Position.BottomLeft : Syncfusion.Blazor.Popups.Position.BottomRight);
                    __builder5.AddAttribute(378, "Target", "#attrsdiv");
                    __builder5.AddAttribute(379, "OpensOn", "Custom");
                    __builder5.AddAttribute(380, "ChildContent", new RenderFragment(__builder6 =>
                    {
                        __builder6.OpenElement(381, "div");
                        __builder6.AddAttribute(382, "id", "attrsdiv");
                        __builder6.OpenComponent<GridItem>(384);
                        __builder6.AddAttribute(385, "NameTemplate", new RenderFragment(AttributesNameTemplate));
                        __builder6.AddAttribute(388, "ChildContent", new RenderFragment(AttributesListContent));
                        __builder6.CloseComponent();
                        __builder6.CloseElement();
                    }));
                    // Captures this tooltip into AttributesTooltip. While the section isn't
                    // rendered, this fragment doesn't assign it.
                    __builder5.AddComponentReferenceCapture(494, __value => AttributesTooltip = (SfTooltip)__value);
                    __builder5.CloseComponent();
                    __builder5.CloseElement();
                }));
                __builder4.CloseComponent();
                __builder4.CloseElement();
            }

            // Closes the wrapper opened before the units section, which leaves every opened
            // element closed.
            __builder4.CloseElement();
        };
    }
}
