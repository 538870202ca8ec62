/*
 * Renders the master-product editor for batch product creation with a hand-written
 * RenderTreeBuilder template. It has Save and Cancel buttons, then category, name, brand and
 * attribute inputs, then a grid of that product's variants. Each input writes straight into the
 * BatchProductMasterVM it was given through its change callback. The template also uses members
 * defined elsewhere in the class: TranslateTxt, CommandButtonsActions, SelectedAttributesList,
 * AddMasterProductVariant, VariantBeginHandler, VariantRowTemplate, AttributesGenerator,
 * CaptureCategoryComboBox, VariantProductsGrid and VariantsGrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class ProductsBatchCreation
    {
        /// <summary>
        /// Builds a field label from the translated text followed by a red asterisk, which marks
        /// the field as required. The sequence numbers 0–2 belong to this fragment's own builder,
        /// so they do not clash with the numbers in the template that embeds it.
        /// </summary>
        private RenderFragment RequiredFieldName(string label) => builder =>
        {
            builder.AddContent(0, TranslateTxt(label));
            builder.AddMarkupContent(1, "\n");
            builder.AddMarkupContent(2, "<span style=\"color: #f30000;\">\n    *\n</span>");
        };

        /// <summary>
        /// The grid passes the row as an object. If it is not a BatchProductMasterVM, a new empty
        /// instance is created on every render, and all the bindings below write into that local
        /// instance.
        /// </summary>
        private RenderFragment BatchProductTemplate(object context) => builder =>
        {
            var MasterProduct = context as BatchProductMasterVM ?? new BatchProductMasterVM();

            // Blazor diffs the render tree by these sequence numbers, so they must be literal and
            // increase within each builder. Each nested lambda starts again at 0 on its own
            // builder. Adding or moving an element means renumbering the ones that follow it in
            // the same builder.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "FlexStart padding-top");
            builder.OpenComponent<SfButton>(2);
            builder.AddAttribute(3, "IsPrimary", true);
            builder.AddAttribute(4, "CssClass", "e-outline");
            builder.AddAttribute(5, "IconCss", "e-icons e-update");
            builder.AddAttribute(6, "Content", TranslateTxt("Save"));
            // The two buttons send the characters 's' and 'c'. CommandButtonsActions decides what
            // each of them does.
            builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('s')));
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\n");
            builder.OpenComponent<SfButton>(9);
            builder.AddAttribute(10, "IsPrimary", true);
            builder.AddAttribute(11, "CssClass", "e-outline  e-danger");
            builder.AddAttribute(12, "IconCss", "e-icons e-cancel-icon");
            builder.AddAttribute(13, "Content", TranslateTxt("Cancel"));
            builder.AddAttribute(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandButtonsActions('c')));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "master-grid align-end height-fit padding");

            builder.OpenComponent<GridItem>(18);
            builder.AddAttribute(19, "NameTemplate", RequiredFieldName("Category"));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(categoryBuilder =>
            {
                categoryBuilder.OpenElement(0, "div");
                categoryBuilder.AddAttribute(1, "style", "width:100%");
                categoryBuilder.OpenComponent<CategoryHierarchyComp>(2);
                // CategoryHierarchyComp and the combo box below both read and write
                // MasterProduct.CategoryId. Whichever one changes it last wins, and the next
                // render passes the new value to both.
                categoryBuilder.AddAttribute(3, "CategoryId", MasterProduct.CategoryId);
                categoryBuilder.AddAttribute(4, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, value => MasterProduct.CategoryId = value));
                categoryBuilder.CloseComponent();
                categoryBuilder.AddMarkupContent(5, "\n");
                categoryBuilder.OpenComponent<SfComboBox<int, SearchCategories>>(6);
                categoryBuilder.AddAttribute(7, "Placeholder", TranslateTxt("Search Categories By Name"));
                categoryBuilder.AddAttribute(8, "Autofill", true);
                categoryBuilder.AddAttribute(9, "AllowFiltering", true);
                categoryBuilder.AddAttribute(10, "EnableVirtualization", true);
                categoryBuilder.AddAttribute(11, "Value", MasterProduct.CategoryId);
                categoryBuilder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<int>(this, value => MasterProduct.CategoryId = value));
                // Value, ValueChanged and ValueExpression together are what @bind-Value expands
                // to. ValueExpression tells form validation which model property this input edits.
                categoryBuilder.AddAttribute(13, "ValueExpression", (Expression<Func<int>>)(() => MasterProduct.CategoryId));
                categoryBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(comboBuilder =>
                {
                    comboBuilder.OpenComponent<SfDataManager>(0);
                    // Category search results come through the CustomAdaptor component from the
                    // given URL. Combined with filtering and virtualization, the list loads on
                    // demand instead of being held in memory.
                    comboBuilder.AddAttribute(1, "Adaptor", Adaptors.CustomAdaptor);
                    comboBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(adaptorBuilder =>
                    {
                        adaptorBuilder.OpenComponent<CustomAdaptor<SearchCategories>>(0);
                        adaptorBuilder.AddAttribute(1, "Url", "api/Product/SearchCategories");
                        adaptorBuilder.CloseComponent();
                    }));
                    comboBuilder.CloseComponent();
                    comboBuilder.AddMarkupContent(3, "\n");
                    comboBuilder.OpenComponent<ComboBoxFieldSettings>(4);
                    // CategoryName from each SearchCategories item is shown as the text, and its
                    // Id becomes the int value stored in CategoryId.
                    comboBuilder.AddAttribute(5, "Text", "CategoryName");
                    comboBuilder.AddAttribute(6, "Value", "Id");
                    comboBuilder.CloseComponent();
                    comboBuilder.AddMarkupContent(7, "\n");
                    comboBuilder.OpenComponent<ComboBoxEvents<int, SearchCategories>>(8);
                    comboBuilder.AddAttribute(9, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, SearchCategories>>(this, e =>
                    {
                        // Keeps the display name in step with the selected id. It falls back to an
                        // empty string when no item is attached to the change, for example when
                        // the selection is cleared. Rendering of VariantProductsGrid is then
                        // re-enabled with PreventRender(false).
                        MasterProduct.CategoryName = e.ItemData?.CategoryName ?? string.Empty;
                        VariantProductsGrid.PreventRender(false);
                    }));
                    comboBuilder.CloseComponent();
                }));
                // Captures the SfComboBox instance itself, not the surrounding div, through
                // CaptureCategoryComboBox. The capture has to be added after the component's
                // attributes and before it is closed.
                categoryBuilder.AddComponentReferenceCapture(15, CaptureCategoryComboBox);
                categoryBuilder.CloseComponent();
                categoryBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(21, "\n");

            builder.OpenComponent<GridItem>(22);
            builder.AddAttribute(23, "NameTemplate", RequiredFieldName("Product Name"));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(nameBuilder =>
            {
                nameBuilder.OpenComponent<SfTextBox>(0);
                nameBuilder.AddAttribute(1, "Placeholder", TranslateTxt("Product Name"));
                nameBuilder.AddAttribute(2, "Value", MasterProduct.ProductTitle);
                nameBuilder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, value => MasterProduct.ProductTitle = value));
                nameBuilder.AddAttribute(4, "ValueExpression", (Expression<Func<string>>)(() => MasterProduct.ProductTitle));
                nameBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(25, "\n");

            builder.OpenComponent<GridItem>(26);
            // Brand is the only field here built without RequiredFieldName, so it shows no
            // asterisk.
            builder.AddAttribute(27, "NameTemplate", (RenderFragment)(brandNameBuilder => brandNameBuilder.AddContent(0, TranslateTxt("Brand"))));
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(brandBuilder =>
            {
                brandBuilder.OpenComponent<SearchBrands>(0);
                // SearchBrands reports two separate changes. BrandChosen fills in BrandName from
                // the chosen BrandDto, and SelectedBrandChanged stores the nullable BrandId.
                brandBuilder.AddAttribute(1, "BrandChosen", EventCallback.Factory.Create<BrandDto>(this, brand => MasterProduct.BrandName = brand.BrandName));
                brandBuilder.AddAttribute(2, "SelectedBrand", MasterProduct.BrandId);
                brandBuilder.AddAttribute(3, "SelectedBrandChanged", EventCallback.Factory.Create<int?>(this, value => MasterProduct.BrandId = value));
                brandBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(29, "\n");

            builder.OpenComponent<GridItem>(30);
            builder.AddAttribute(31, "NameTemplate", RequiredFieldName("Attributes"));
            // The attribute editor comes from AttributesGenerator for this same MasterProduct
            // instance.
            builder.AddAttribute(32, "ChildContent", AttributesGenerator(MasterProduct));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\n");

            builder.OpenElement(34, "div");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "FlexStart");
            // The condition is evaluated at render time, so the button only changes state when the
            // template re-renders. For example, CategoryId 5 and title "Shirt" with
            // SelectedAttributesList empty leaves the button disabled. Note that
            // SelectedAttributesList is a class member, not a property of this master product.
            bool addVariantDisabled = MasterProduct.CategoryId == 0 || string.IsNullOrEmpty(MasterProduct.ProductTitle) || SelectedAttributesList.Count() == 0;
            builder.OpenComponent<SfButton>(37);
            builder.AddAttribute(38, "IsPrimary", true);
            builder.AddAttribute(39, "IconCss", "e-icons e-plus");
            builder.AddAttribute(40, "Disabled", addVariantDisabled);
            builder.AddAttribute(41, "Content", TranslateTxt("Add Variant"));
            // The variant is added to the same instance that this template's inputs edit.
            builder.AddAttribute(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddMasterProductVariant(MasterProduct)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(43, "\n");

            builder.OpenComponent<SfGrid<BatchProductVM>>(44);
            builder.AddAttribute(45, "ID", "variantsgrid");
            // The grid shows MasterProduct.Products, so the variant rows belong to this master
            // product.
            builder.AddAttribute(46, "DataSource", MasterProduct.Products);
            builder.AddAttribute(47, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEditSettings>(0);
                gridBuilder.AddAttribute(1, "AllowAdding", true);
                gridBuilder.AddAttribute(2, "AllowDeleting", true);
                gridBuilder.AddAttribute(3, "AllowEditing", true);
                // Edits open only in a dialog, because double-click editing is turned off. Add,
                // edit and delete actions all go through VariantBeginHandler before the grid
                // applies them.
                gridBuilder.AddAttribute(4, "AllowEditOnDblClick", false);
                gridBuilder.AddAttribute(5, "Mode", EditMode.Dialog);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(6, "\n");
                gridBuilder.OpenComponent<GridEvents<BatchProductVM>>(7);
                gridBuilder.AddAttribute(8, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<BatchProductVM>>(this, VariantBeginHandler));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(9, "\n");
                gridBuilder.OpenComponent<GridColumns>(10);
                gridBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(0);
                    // The hidden Id column is the primary key, which the grid uses to identify a
                    // row when it edits or deletes it.
                    columnsBuilder.AddAttribute(1, "Field", "Id");
                    columnsBuilder.AddAttribute(2, "IsPrimaryKey", true);
                    columnsBuilder.AddAttribute(3, "Visible", false);
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(4, "\n");
                    columnsBuilder.OpenComponent<GridColumn>(5);
                    columnsBuilder.AddAttribute(6, "Width", "80%");
                    // Each variant is drawn by VariantRowTemplate in one wide column rather than
                    // in separate field columns.
                    columnsBuilder.AddAttribute(7, "Template", (RenderFragment<object>)(VariantContext => VariantRowTemplate(VariantContext)));
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(8, "\n");
                    columnsBuilder.OpenComponent<GridColumn>(9);
                    columnsBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(commandsBuilder =>
                    {
                        commandsBuilder.OpenComponent<GridCommandColumns>(0);
                        commandsBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(commandBuilder =>
                        {
                            commandBuilder.OpenComponent<GridCommandColumn>(0);
                            // The per-row delete button starts the grid's Delete action, so it
                            // also passes through OnActionBegin.
                            commandBuilder.AddAttribute(1, "Type", CommandButtonType.Delete);
                            commandBuilder.AddAttribute(2, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat e-danger" });
                            commandBuilder.CloseComponent();
                        }));
                        commandsBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // Stores the rendered grid in VariantsGrid once it exists; the cast is needed because
            // the capture callback receives an object.
            builder.AddComponentReferenceCapture(48, value => VariantsGrid = (SfGrid<BatchProductVM>)value);
            builder.CloseComponent();
            builder.CloseElement();
        };
    }
}
