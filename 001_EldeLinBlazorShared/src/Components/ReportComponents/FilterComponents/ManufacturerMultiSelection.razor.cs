/*
 * Renders a Syncfusion multi-select of manufacturers fetched through IProductsService whenever
 * parameters are set, showing ManufacturerName and binding Id. Each select or remove changes the
 * Manufacturers id list in place and raises ManufacturersChanged. It then updates
 * ManufacturersDisplay with the name and raises ManufacturersDisplayChanged. Only select and
 * remove events are handled, and the placeholder is localized through Translate and Lang.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class ManufacturerMultiSelection:ComponentBase
{
    [Inject] public IProductsService ProductsService { get; set; } = default!;

    [Parameter]
    public List<short> Manufacturers { get; set; } = new();
    [Parameter]
    public List<string> ManufacturersDisplay { get; set; } = new();
    
    [Parameter] public EventCallback<List<short>> ManufacturersChanged { get; set; }
    [Parameter] public EventCallback<List<string>> ManufacturersDisplayChanged { get; set; }
    public List<ManufacturersDto> ManufacturerData { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // No Value is bound, so the chips follow user interaction; the parent's lists are kept in
        // step only by the handlers below.
        builder.OpenComponent<SfMultiSelect<List<short>, ManufacturersDto>>(0);
        builder.AddAttribute(1, "Placeholder", Translate("Select a Manufacturer"));
        builder.AddAttribute(2, "DataSource", ManufacturerData);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MultiSelectFieldSettings>(4);
            content.AddAttribute(5, "Text", "ManufacturerName");
            content.AddAttribute(6, "Value", "Id");
            content.CloseComponent();
            content.AddMarkupContent(7, "\n    ");
            content.OpenComponent<MultiSelectEvents<List<short>, ManufacturersDto>>(8);
            content.AddAttribute(9, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<ManufacturersDto>>(this, HandleRemoveSelect));
            content.AddAttribute(10, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ManufacturersDto>>(this, HandleSelect));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Refetches after every parameter update, replacing ManufacturerData wholesale.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        ManufacturerData = (await ProductsService.GetManufacturers()).ToList();
    }

    /// <summary>
    /// Removes the Id and then the name; each Remove drops only the first equal entry and ignores
    /// values that are absent.
    /// </summary>
    public async Task HandleRemoveSelect(RemoveEventArgs<ManufacturersDto> args)
    {
        Manufacturers.Remove(args.ItemData.Id);
        await ManufacturersChanged.InvokeAsync(Manufacturers);
        if(ManufacturersDisplay is not null)
        {
            ManufacturersDisplay.Remove(args.ItemData.ManufacturerName);
            await ManufacturersDisplayChanged.InvokeAsync(ManufacturersDisplay);
        }
    }
    
    /// <summary>
    /// Appends without checking for duplicates; the id callback fires before the display list is
    /// updated.
    /// </summary>
    public async Task HandleSelect(SelectEventArgs<ManufacturersDto> args)
    {
        Manufacturers.Add(args.ItemData.Id);
        await ManufacturersChanged.InvokeAsync(Manufacturers);
        if(ManufacturersDisplay is not null)
        {
            ManufacturersDisplay.Add(args.ItemData.ManufacturerName);
            await ManufacturersDisplayChanged.InvokeAsync(ManufacturersDisplay);
        }
    }
     [Inject] private LanguageHelper languageHelper { get; set; } = default!;
    /// <summary>
    /// ToLower makes the check case-insensitive; any code other than ar returns the key as given.
    /// </summary>
    private string Translate(string key)
    {
        if (languageHelper.LangCode.ToLower() == "ar")
            return Lang.GetValueOrDefault(key);
        return key;
    }

    /// <summary>
    /// Keys are the exact English placeholder strings passed to Translate.
    /// </summary>
    public Dictionary<string, string> Lang { get; set; } = new()
    {
            {"Select a Manufacturer","اختر الشركة المصنعة"}
     };
}
