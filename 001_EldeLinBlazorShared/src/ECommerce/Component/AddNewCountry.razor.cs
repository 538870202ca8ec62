/*
 * Dialog component that adds one country to an e-commerce settings record. On init it loads a text
 * dictionary used for the success toast. The parent opens it through OpenDialog or the two-way
 * bound IsVisible. The dropdown sets SelectedCountry, which reveals the add button. AddProRef
 * resolves the country name, saves the new entry through ECommerceService, closes the dialog and
 * hands the saved entry back through both EComSettingsParameter and OnCountryAdded.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.ECommerce;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.Services.POSServices;
using System.Linq;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.DropDowns;
using Blazored.Toast.Configuration;

namespace EldeLin.Blazor.Shared.ECommerce.Component;

public partial class AddNewCountry : ComponentBase
{
    [Inject]
    private LanguageHelper lang { get; set; }
    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    [Inject] public IToastService ToastService { get; set; }
    [Inject] public EComSettingsService ECommerceService { get; set; }
    [Inject] public IDictionaryService DictionaryService { get; set; }
    [Inject] public PosCountryService countryService { get; set; }

    public bool ShowClose { get; set; } = true;
    [Parameter] public byte? CourierId { get; set; }
    [Parameter] public int ECommerceSettingsId { get; set; }
    [Parameter] public List<EComCountriesView> ExsistingEComSettings { get; set; } = new List<EComCountriesView>(); // To be able to disable the selected index in dropdown list
    [Parameter] public EventCallback<IEnumerable<EComCountriesView>> EComSettingsParameter { get; set; }
    [Parameter] public EventCallback<EComCountriesView> OnCountryAdded { get; set; }
    #region "Bindable properties"
    private bool _IsVisible;
    private string _SelectedCountry = string.Empty; // It is the selected data from dropdown

    [Parameter]
    public bool IsVisible
    {
        // The early return keeps repeated binding writes of the same value from resetting
        // NewCountry or raising IsVisibleChanged again. Each real change, whether opening or
        // closing, starts NewCountry empty and replaces a null ExsistingEComSettings with an empty
        // list. It then notifies the parent so @bind-IsVisible stays in sync.
        set
        {

            // Do not render if value is same
            if (_IsVisible == value)
            {
                return;
            }

            _IsVisible = value;
            NewCountry = new EComCountriesView();
            if (ExsistingEComSettings==null)
            {
                ExsistingEComSettings= new List<EComCountriesView>();
            }
            IsVisibleChanged.InvokeAsync(value);
        }
        get => _IsVisible;
    }

    [Parameter]
    public EventCallback<bool> IsVisibleChanged { get; set; }
    #endregion
    public EComCountriesView NewCountry { get; set; } = new EComCountriesView();
    public bool IsCompleted { get; set; }
    private bool ShowAddButtom { get; set; }
    public bool Render { get; set; }
    public bool ShowDiscardDialogBox { get; set; }
    public bool ShowSaveDialogBox { get; set; }

    public List<EComCountriesView> NewCountriesList { get; set; } = new List<EComCountriesView>();
    public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();
    [Parameter]
    public string SelectedCountry
    {
        // Only a non-empty value turns ShowAddButtom on; setting an empty value leaves it
        // unchanged, and Discard is what turns it off.
        set
        {
            // Do not render if value is same
            if (_SelectedCountry == value)
            {
                return;
            }

            _SelectedCountry = value;
            if (!string.IsNullOrEmpty(value))
            {
                ShowAddButtom = true;
            }
        }
        get => _SelectedCountry;
    }

    protected override async Task OnInitializedAsync()
    {
        OPDictionary = await DictionaryService.GetDictionary(1355);
        Render = true;
    }

    /// <summary>
    /// StateHasChanged is called because this method is invoked from outside the component's own
    /// event handling.
    /// </summary>
    public void OpenDialog()
    {
        IsVisible = true;
        StateHasChanged();
    }

    /// <summary>
    /// Function to discard the new added object and clear the NewCountry property
    /// </summary>
    public void Discard()
    {
        // Setting IsVisible first gives NewCountry a fresh empty view, which the last line then
        // overwrites with null. The selection is cleared through the backing field, so the
        // SelectedCountry setter logic is skipped.
        IsVisible = false;
        ShowAddButtom = false;
        _SelectedCountry = string.Empty;
        NewCountry = null;
    }
    public async Task AddProRef()
    {
        // The display name comes from the POS country list by matching the two-letter code held in
        // SelectedCountry, for example "DE".
        var countryselected = countryService.CountriesList.Where(v => v.TwoLetterCode == SelectedCountry).FirstOrDefault();
        NewCountry = new EComCountriesView
        {
            Id = 0,
            IsDisabled = false,
            EComSettingsId = ECommerceSettingsId, // settings Pk
            Code = SelectedCountry,
            Name = countryselected.Name,
            CourierId = CourierId,
            ECommerceLocations = null
        };

        var response = await ECommerceService.AddnewCountry(NewCountry);
        // The saved entry returned by the service is wrapped in a one-item list for
        // EComSettingsParameter and is also passed alone to OnCountryAdded.
        NewCountriesList = new List<EComCountriesView> { response };
        IsVisible = false;
        NewCountry = new EComCountriesView();
        ToastService.ShowSuccess(DictionaryExtension.GetValueOrDefault(OPDictionary, "Country was added successfully."));
        await EComSettingsParameter.InvokeAsync(NewCountriesList);
        OnCountryAdded.InvokeAsync(response);
        // InvokeAsync runs the re-render on the component's dispatcher after the awaited service
        // and callback calls.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Routes the dialog's own visibility change through the IsVisible setter so the reset and
    /// notification steps run.
    /// </summary>
    public void VisibleChanged(bool args) => IsVisible = args;
}
