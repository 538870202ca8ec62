/*
 * Builds, in C# render-tree code, the attribute parts of the product batch creation form. These
 * are a multi-select for choosing the product's attributes and, for each chosen attribute, a bold
 * required-field header and a dropdown for its variant. The multi-select binds to AttributesIds
 * and reports picks and removals to AttributeSelected and AttributeRemoved. Each variant dropdown
 * writes straight into the ProductVariantsDto it was given. The numeric arguments are render-tree
 * sequence numbers. They must stay fixed literals, distinct within each fragment, so Blazor's
 * diffing can match frames between renders.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class ProductsBatchCreation
    {
        private RenderFragment AttributesGenerator(BatchProductMasterVM MasterProduct) => builder =>
        {
            // Attribute selection is locked once the master has any product. For example, Count 0
            // enables the control and Count 1 disables it.
            bool noProductsYet = MasterProduct.Products.Count() == 0;
            // TValue is byte[], so each selected item's Id is stored as one byte in AttributesIds.
            builder.OpenComponent<SfMultiSelect<byte[], ProductAttributeDto>>(559);
            builder.AddAttribute(560, "Enabled", noProductsYet);
            builder.AddAttribute(561, "Mode", VisualMode.Box);
            builder.AddAttribute(562, "Placeholder", TranslateTxt("Select Attributes"));
            builder.AddAttribute(563, "ShowDropDownIcon", true);
            builder.AddAttribute(564, "ShowClearButton", false);
            builder.AddAttribute(565, "Value", AttributesIds);
            // ValueChanged and ValueExpression together form the two-way binding that @bind-Value
            // would generate. Without ValueChanged, selections would never reach AttributesIds.
            builder.AddAttribute(566, "ValueChanged", EventCallback.Factory.Create<byte[]>(this, value => AttributesIds = value));
            builder.AddAttribute(567, "ValueExpression", (Expression<Func<byte[]>>)(() => AttributesIds));
            builder.AddAttribute(568, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<SfDataManager>(569);
                // Items come from this relative endpoint through the Web API adaptor, not from a
                // local list.
                childBuilder.AddAttribute(570, "Url", "api/ProductAttributes/Attributes");
                childBuilder.AddAttribute(571, "Adaptor", Adaptors.WebApiAdaptor);
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(572, "\n                                                     ");
                childBuilder.OpenComponent<MultiSelectEvents<byte[], ProductAttributeDto>>(573);
                // Select and remove events are routed to AttributeSelected and AttributeRemoved,
                // bound to this component so it re-renders after each call.
                childBuilder.AddAttribute(574, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ProductAttributeDto>>(this, new Action<SelectEventArgs<ProductAttributeDto>>(AttributeSelected)));
                childBuilder.AddAttribute(575, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<ProductAttributeDto>>(this, new Action<RemoveEventArgs<ProductAttributeDto>>(AttributeRemoved)));
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(576, "\n                                                     ");
                childBuilder.OpenComponent<MultiSelectFieldSettings>(577);
                // Shows each item's DisplayName and stores its Id as the selected value.
                childBuilder.AddAttribute(578, "Text", "DisplayName");
                childBuilder.AddAttribute(579, "Value", "Id");
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        };

        private void AddMasterProductVariant(BatchProductMasterVM MasterProduct)
        {
            // Passes the current product count together with the master title to AddVariant. For
            // example, with three products the first argument is 3.
            AddVariant(MasterProduct.Products.Count(), MasterProduct.ProductTitle);
        }

        private RenderFragment VariantHeader(ProductVariantsDto attr) => builder =>
        {
            builder.OpenElement(695, "b");
            // AddContent encodes the name as text, while the asterisk after it is inserted as raw
            // markup.
            builder.AddContent(696, attr.ParentAttributeName);
            builder.CloseElement();
            builder.AddMarkupContent(697, "\n                                            ");
            builder.AddMarkupContent(698, "<span style=\"color: #f30000;\">\n                                                *\n                                            </span>");
        };

        private RenderFragment VariantSelector(ProductVariantsDto attr, Query VarQuery) => builder =>
        {
            builder.OpenComponent<SfDropDownList<short, ProductAttributeVariantsDto>>(700);
            builder.AddAttribute(701, "Placeholder", attr.ParentAttributeName);
            // Every dropdown shares AttributeVariantslist; the Query passed in narrows it to the
            // rows for this attribute.
            builder.AddAttribute(702, "DataSource", AttributeVariantslist);
            builder.AddAttribute(703, "Query", VarQuery);
            builder.AddAttribute(704, "Value", attr.AttributesVariantId);
            // Writes the chosen variant Id back into this same attr object, so each attribute row
            // keeps its own selection.
            builder.AddAttribute(705, "ValueChanged", EventCallback.Factory.Create<short>(this, value => attr.AttributesVariantId = value));
            builder.AddAttribute(706, "ValueExpression", (Expression<Func<short>>)(() => attr.AttributesVariantId));
            builder.AddAttribute(707, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<DropDownListFieldSettings>(708);
                childBuilder.AddAttribute(709, "Value", "Id");
                childBuilder.AddAttribute(710, "Text", "VariantName");
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(711, "\n                                                ");
                childBuilder.OpenComponent<DropDownListEvents<short, ProductAttributeVariantsDto>>(712);
                // Copies the picked variant's name into attr.AttributeName, so the stored name
                // matches the Id set through ValueChanged.
                childBuilder.AddAttribute(713, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ProductAttributeVariantsDto>>(this, args => attr.AttributeName = args.ItemData.VariantName));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        };
    }
}
