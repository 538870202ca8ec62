/*
 * Lets the user pick a manufacturer from a combo box and add a new one from a dialog, with labels
 * translated through a dictionary loaded at initialization. The chosen or newly created id goes to
 * the parent through ManufacturerIdChanged, which supports two-way binding of ManufacturerId.
 * AddManufacturer opens the dialog; SaveManufacturer validates the name, stores it through the
 * masters service and then closes the dialog.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using System.Linq.Expressions;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components.ProductComponents;

public partial class SearchManufacturers
{
    
    [Parameter]
    public EventCallback<ManufacturersDto> ManufacturerSaved { get; set; }
    [Parameter]
    public short? ManufacturerId { get; set; }
    [Parameter]
    public EventCallback<short?> ManufacturerIdChanged { get; set; }
    public byte CountryId { get; set; }

    [Inject]
    public IDictionaryService Dictionary { get; set; }
    [Inject]
    public LanguageHelper languageHelper { get; set; }
    [Inject]
    public IMastersService MastersService { get; set; }

    public Dictionary<string, string> MDictionary { get; set; } = new Dictionary<string, string>();
    public SfComboBox<short?, ManufacturersDto> ManufacturerComboBox = new SfComboBox<short?, ManufacturersDto>();
    public ManufacturersDto NewManufacturer { get; set; } = new ManufacturersDto();
    public SfComboBox<byte?, CountryView> CountryComboBox = new SfComboBox<byte?, CountryView>();
    public bool DialogOpened { get; set; }
    public SfTooltip WarningTooltip { get; set; } = new SfTooltip();
    public string TranslateTxt(string Txt)
    {
        // Returns null for a key missing from the dictionary, including before the dictionary has
        // loaded.
        return MDictionary.GetValueOrDefault(Txt);
    }
    protected override async Task OnInitializedAsync()
    {
        try
        {
            MDictionary = await Dictionary.GetDictionary(40);
        }
        catch (Exception)
        {

            throw;
        }
    }
    public async void ManufacturerSelected(ChangeEventArgs<short?, ManufacturersDto> args)
    {
        try
        {
            // A selected value of 0 goes to the parent as null, so the parent sees no manufacturer
            // rather than id 0.
            if (args.Value == 0)
            {
                args.Value = null ;
            }
            await ManufacturerIdChanged.InvokeAsync(args.Value);
        }
        catch (Exception)
        {

            throw;
        }

    }
    public void AddManufacturer()
    {
        try
        {
            DialogOpened = true;
        }
        catch (Exception)
        {

            throw;
        }
    }
    public async Task SaveManufacturer()
    {
        try
        {
            // An empty or whitespace-only name only shows the warning tooltip; nothing is saved
            // and the dialog stays open.
            if (string.IsNullOrWhiteSpace(NewManufacturer.ManufacturerName))
            {
                await WarningTooltip.OpenAsync();
                return;
            }
            var NewItem = await MastersService.AddManufacturer(NewManufacturer);
            // The dialog closes only after both the save and the parent notification succeed; an
            // exception from either rethrows and leaves it open.
            await ManufacturerIdChanged.InvokeAsync(NewItem.Id);
            DialogOpened = false;
        }
        catch (Exception)
        {
            
            throw;
        }
    }
}
