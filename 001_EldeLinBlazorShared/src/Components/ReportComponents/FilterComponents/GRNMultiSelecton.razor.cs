/*
 * Renders a Syncfusion multi-select of goods receive notes, with options fetched on demand by a
 * custom data adaptor that points at the api/Helper/SearchGRN endpoint. Each row shows its
 * ReferenceNumber and binds its Id. Selecting or removing an option changes the GRNs list in place
 * and raises GRNsChanged. When the parent supplied a GRNsDisplay list, that list of reference
 * numbers is updated in step and GRNsDisplayChanged is raised. The placeholder goes through
 * Translate, which uses the Lang entry when the injected LanguageHelper reports the ar language
 * code.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class GRNMultiSelecton:ComponentBase
{
    [Parameter]
    public List<string>? GRNsDisplay { get; set; }
    [Parameter]
    public EventCallback<List<string>> GRNsDisplayChanged { get; set; } = default!;
    [Parameter]
    public List<int>? GRNs { get; set; }
    [Parameter]
    public EventCallback<List<int>> GRNsChanged { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfMultiSelect<List<int>, SearchStockHeaderView>>(0);
        builder.AddAttribute(1, "Placeholder", Translate("Select a Goods Receive Note"));
        builder.AddAttribute(2, "Value", GRNs);
        // Bound value changes only reassign the local field; the parent is notified through
        // HandleSelect and HandleRemoveSelect, which invoke the Changed callbacks.
        builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<List<int>>(this, value => GRNs = value));
        builder.AddAttribute(4, "ValueExpression", (Expression<Func<List<int>>>)(() => GRNs!));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SfDataManager>(6);
            // In custom adaptor mode the nested CustomAdaptor component serves data requests
            // against the given Url, so no DataSource attribute is set on the multi-select.
            content.AddAttribute(7, "Adaptor", Adaptors.CustomAdaptor);
            content.AddAttribute(8, "ChildContent", (RenderFragment)(adaptor =>
            {
                adaptor.OpenComponent<CustomAdaptor<SearchStockHeaderView>>(9);
                adaptor.AddAttribute(10, "Url", "api/Helper/SearchGRN");
                adaptor.CloseComponent();
            }));
            content.CloseComponent();
            content.AddMarkupContent(11, "\n    ");
            // Value must name the int Id column so selected entries match the List<int> element
            // type; Text picks the ReferenceNumber shown to the user.
            content.OpenComponent<MultiSelectFieldSettings>(12);
            content.AddAttribute(13, "Text", "ReferenceNumber");
            content.AddAttribute(14, "Value", "Id");
            content.CloseComponent();
            content.AddMarkupContent(15, "\n    ");
            content.OpenComponent<MultiSelectEvents<List<int>, SearchStockHeaderView>>(16);
            content.AddAttribute(17, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<SearchStockHeaderView>>(this, HandleRemoveSelect));
            content.AddAttribute(18, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<SearchStockHeaderView>>(this, HandleSelect));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// List.Remove drops only the first equal entry and does nothing when the value is absent; the
    /// id list is reported before the display list is touched.
    /// </summary>
    public async Task HandleRemoveSelect(RemoveEventArgs<SearchStockHeaderView> args)
    {
        GRNs!.Remove(args.ItemData.Id);
        await GRNsChanged.InvokeAsync(GRNs);
        if(GRNsDisplay is not null)
        {
            GRNsDisplay.Remove(args.ItemData.ReferenceNumber);
            await GRNsDisplayChanged.InvokeAsync(GRNsDisplay);
        }
    }
    
    /// <summary>
    /// Appends without checking for duplicates, so the id and reference-number lists grow together,
    /// one entry per select event.
    /// </summary>
    public async Task HandleSelect(SelectEventArgs<SearchStockHeaderView> args)
    {
        GRNs!.Add(args.ItemData.Id);
        await GRNsChanged.InvokeAsync(GRNs);
        if(GRNsDisplay is not null)
        {
            GRNsDisplay.Add(args.ItemData.ReferenceNumber);
            await GRNsDisplayChanged.InvokeAsync(GRNsDisplay);
        }
    }
     [Inject] private LanguageHelper languageHelper { get; set; } = default!;
    /// <summary>
    /// ToLower makes the check case-insensitive, so "AR" and "ar" both look up Lang, while any
    /// other code returns the key itself, e.g. "en" gives "Select a Goods Receive Note".
    /// </summary>
    private string Translate(string key)
    {
        if (languageHelper.LangCode.ToLower() == "ar")
            return Lang.GetValueOrDefault(key);
        return key;
    }

    /// <summary>
    /// Keys are the exact English strings passed to Translate; a key that differs by a single
    /// character is not matched.
    /// </summary>
    public Dictionary<string, string> Lang { get; set; } = new()
    {
            {"Select a Goods Receive Note","اختر اوامر الاستلام"}
     };
}
