/*
 * Code-behind for an e-commerce product list page. On initialization it loads the form's text
 * dictionary, the company currency and the user's accessible locations. It then chooses the
 * locations to offer: e-commerce locations if any exist, otherwise shop locations, in both cases
 * narrowed to those the user can access. Each fallback or empty outcome sets WarningMessage. A
 * double-click on a grid row copies that row into DetailsData and opens the details box.
 */
using Blazored.Toast.Services;

using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Shared;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;

using Syncfusion.Blazor.Grids;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.ECommerce;

public partial class EcomProductsList
{
    [CascadingParameter] public Error Error { get; set; } = new();
    [Inject] public EComSettingsService ECommerceService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public IToastService ToastService { get; set; }
    [Inject] public ILocationService LocationService { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
    [Inject] public EComProductsService eComProductsService { get; set; }
    [Inject] public EComCategoriesService eComCategoriesService { get; set; }

    /// <summary>
    /// Starts at 0 and is not changed in this code.
    /// </summary>
    public int SelectCategoryValue { get; set; } = 0;
    public short TargetLocationId { get; set; }

    public int ProductChoosenOption { get; set; } = 1;

    public string WarningMessage { get; set; } = string.Empty;
    public string BarcodeInput { get; set; } = string.Empty;
    /// <summary>
    /// Fixed prefix that ProductUrl is built from.
    /// </summary>
    public string ProductUrlBase { get => "api/EComProducts/"; }
    /// <summary>
    /// Empty until OnInitializedAsync sets it to the prefix plus "GetAllNewProducts/0".
    /// </summary>
    public string ProductUrl { get; set; } = string.Empty;
    /// <summary>
    /// Turned on only as the last step of OnInitializedAsync, after every awaited load has
    /// finished.
    /// </summary>
    public bool IsRender { get; set; }

    /// <summary>
    /// The modified and created date filters both default to the span from 24 hours ago to the
    /// moment the component is constructed.
    /// </summary>
    public DateTime ModifiedDateFrom { get; set; } = DateTime.Now.AddDays(-1);
    public DateTime ModifiedDateTo { get; set; } = DateTime.Now;
    public DateTime MaxDate { get; set; } = DateTime.Now;
    public DateTime CreatedDateFrom { get; set; } = DateTime.Now.AddDays(-1);
    public DateTime CreatedDateTo { get; set; } = DateTime.Now;

    public bool ShowSaveConfirmation { get; set; } = false;
    public bool ShowWarningDialogBox { get; set; } = false;
    public bool AllOptionSelected { get; set; } = false;
    public bool CategoriesProductOptionSelected { get; set; } = false;
    public bool ModifiedProductOptionSelected { get; set; } = false;
    public bool CreatedProductOptionSelected { get; set; } = false;
    public bool BarcodeProductOptionSelected { get; set; } = false;
    public bool ProductOptionSelected { get; set; } = false;

    public bool ShowDetailsBox { get; set; } = false;
    public bool ShowSpinnerDialogBox { get; set; } = false;
    public bool ShowSuccessMessage { get; set; } = false;
    public bool ShowImportDialog { get; set; } = false;

    /// <summary>
    /// Marked non-null but holds null until OnInitializedAsync assigns it.
    /// </summary>
    public CompanyCurrencyView Currency { get; set; } = null!;
    public List<UserLocationAccessView> UserLocations { get; set; } = new();
    /// <summary>
    /// Has no initializer, so it stays null until OnInitializedAsync fills it.
    /// </summary>
    public List<LocationViewModel> EcomLocations { get; set; }
    public SfGrid<EcomProductDto> EComProductsGrid { get; set; } = new();
    public EcomProductDto DetailsData { get; set; } = new();
    public Dictionary<string, string> langDictionary { get; set; } = new();
    public List<EComCategoriesView> Categories { get; set; } = new();

    protected override async Task OnInitializedAsync()
    {

        langDictionary = await dictionaryService.GetDictionary(1357); //get dictionary for this form

        Currency = await ECommerceService.GetCompanyCurrrency();

        // UserLocations has to be loaded before either location branch, because both filters below
        // match against it.
        UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
        // E-commerce locations are tried first; shop locations are used only when this list is
        // empty.
        EcomLocations = (await LocationService.ReturnECommerceLocations()).ToList();
        if (EcomLocations is null || !EcomLocations.Any())
        {
            // Fallback path: with no e-commerce locations, shop locations are offered instead.
            EcomLocations = (await LocationService.ReturnShopLocations()).ToList();
            if (EcomLocations is null || !EcomLocations.Any())
            {
                // No locations of either kind exist, so EcomLocations stays empty and only this
                // message is set.
                WarningMessage = "There are currently no Shop or ECommerce location types available";
            }
            else
            {
                // Keeps a shop location only if some user access entry has the same LocationId.
                // For example, shop Ids {1, 2, 3} and access to {2} leave {2}.
                EcomLocations = EcomLocations.Where(item => UserLocations.Any(v => v.LocationId == item.Id)).ToList();
                if (EcomLocations is null || !EcomLocations.Any())
                {
                    // Shop locations exist, but the user can reach none of them.
                    WarningMessage = "There are currently no ECommerce location types available. However, Access to Shop locations is restricted. Please contact the administration for assistance";
                }
                else
                {
                    // Some shop locations are accessible, so the page can go on with them and this
                    // message explains the substitution.
                    WarningMessage = "There are currently no ECommerce location types available but you can choose from shop location types";
                }
            }
        }
        else
        {
            // The same access filter, applied to the e-commerce locations.
            EcomLocations = EcomLocations.Where(item => UserLocations.Any(v => v.LocationId == item.Id)).ToList();
            if (EcomLocations is null || !EcomLocations.Any())
            {
                // When accessible e-commerce locations remain, WarningMessage keeps its empty
                // default.
                WarningMessage = "Access to ECommerce locations is restricted. Please contact the administration for assistance";
            }
        }
        ProductUrl = ProductUrlBase + "GetAllNewProducts/0";

        IsRender = true;
    }


    /// <summary>
    /// Row double-click handler for the grid. It stores the clicked row's data and sets the flag
    /// that shows the details box.
    /// </summary>
    public void ViewDetails(RecordDoubleClickEventArgs<EcomProductDto> recordClickEventArgs)
    {
        DetailsData = recordClickEventArgs.RowData;
        ShowDetailsBox = true;
    }

}
