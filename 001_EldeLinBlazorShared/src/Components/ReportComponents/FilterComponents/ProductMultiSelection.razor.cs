/*
 * Lets the user pick several products from a filterable multi-select whose items come through a
 * custom data adaptor pointed at api/Helper/ProductDropDown. The selected product Ids live in the
 * Products parameter, and their names can also be kept in ProductsDisplay. Select and remove
 * events edit these lists in place and then report them through ProductsChanged and
 * ProductsDisplayChanged. Clearing replaces both with new empty lists before reporting them. The
 * placeholder is localized through an Arabic lookup table.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class ProductMultiSelection : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The bound value is a list of product Ids. The field settings map each
        // ProductDropDownView's Id to the value and its ProductName to the shown text.
        builder.OpenComponent<SfMultiSelect<List<int>, ProductDropDownView>>(0);
        builder.AddAttribute(1, "Placeholder", Translate("Select a Products"));
        builder.AddAttribute(2, "AllowFiltering", true);
        builder.AddAttribute(3, "FilterBarPlaceholder", "ttt");
        builder.AddAttribute(4, "Value", Products);
        // The widget's own ValueChanged only replaces Products and does not raise ProductsChanged.
        // The parent is notified from the select, remove and clear handlers instead.
        builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<List<int>>(this, value => Products = value));
        builder.AddAttribute(6, "ValueExpression", (Expression<Func<List<int>>>)(() => Products));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SfDataManager>(8);
            // With the CustomAdaptor setting, data loading is handed to the CustomAdaptor child
            // component, which receives the endpoint Url.
            content.AddAttribute(9, "Adaptor", Adaptors.CustomAdaptor);
            content.AddAttribute(10, "ChildContent", (RenderFragment)(adaptorContent =>
            {
                adaptorContent.OpenComponent<CustomAdaptor<ProductDropDownView>>(11);
                adaptorContent.AddAttribute(12, "Url", "api/Helper/ProductDropDown");
                adaptorContent.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<MultiSelectFieldSettings>(14);
            content.AddAttribute(15, "Text", "ProductName");
            content.AddAttribute(16, "Value", "Id");
            content.CloseComponent();

            content.OpenComponent<MultiSelectEvents<List<int>, ProductDropDownView>>(18);
            content.AddAttribute(19, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<ProductDropDownView>>(this, HandleRemoveSelect));
            content.AddAttribute(20, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ProductDropDownView>>(this, HandleSelect));
            content.AddAttribute(21, "Cleared", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cleared));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    [Parameter] public EventCallback<List<int>> ProductsChanged { get; set; }
    [Parameter] public EventCallback<List<string>> ProductsDisplayChanged { get; set; }

    public async Task HandleRemoveSelect(RemoveEventArgs<ProductDropDownView> args)
    {
        // This removes the first matching Id from the same list instance the parent passed in, so
        // the parent's list has already changed before ProductsChanged fires.
        Products.Remove(args.ItemData.Id);
        await ProductsChanged.InvokeAsync(Products);

        // ProductsDisplay is null when the parent binds it to null; in that case only Ids are
        // tracked.
        if (ProductsDisplay != null)
        {
            // Names are removed by value. If two selected products share a name, only the first
            // matching entry is removed.
            ProductsDisplay.Remove(args.ItemData.ProductName);
            await ProductsDisplayChanged.InvokeAsync(ProductsDisplay);
        }
    }

    public async Task HandleSelect(SelectEventArgs<ProductDropDownView> args)
    {
        // Add does not check whether the Id is already in the list.
        Products.Add(args.ItemData.Id);
        await ProductsChanged.InvokeAsync(Products);

        if (ProductsDisplay != null)
        {
            ProductsDisplay.Add(args.ItemData.ProductName);
            await ProductsDisplayChanged.InvokeAsync(ProductsDisplay);
        }
    }

    private async Task Cleared()
    {
        // New lists are assigned instead of clearing the old ones, so a list the parent still
        // holds keeps its contents. The parent sees the empty lists only through the two
        // callbacks.
        Products = new List<int>();
        ProductsDisplay = new List<string>();
        await ProductsChanged.InvokeAsync(Products);
        await ProductsDisplayChanged.InvokeAsync(ProductsDisplay);
    }

    /// <summary>
    /// Returns the Arabic text for Arabic language codes and the key itself otherwise; a missing
    /// key gives null.
    /// </summary>
    private string Translate(string key)
    {
        if (languageHelper.LangCode.ToLower() == "ar")
        {
            return Lang.GetValueOrDefault(key);
        }
        return key;
    }


    [Inject] private LanguageHelper languageHelper { get; set; }
    [Parameter] public List<int> Products { get; set; } = new List<int>();
    [Parameter] public List<string> ProductsDisplay { get; set; } = new List<string>();

    public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>()
    {
        { "Select a Products", "اختر الأصناف" },
    };
}
