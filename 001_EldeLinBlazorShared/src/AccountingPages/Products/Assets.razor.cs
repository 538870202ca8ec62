/*
 * Shows a list of assets in a Syncfusion grid and routes the user from it to related pages. On
 * initialization it loads a translation dictionary that Translate reads from, and it reports any
 * failure to the cascading Error component. CallerId selects between two sets of routes for the
 * categories toolbar item and for opening a double-clicked row. The grid's Add action is cancelled
 * and handled by a separate creation component instead. A search replaces GridQuery, and a created
 * asset triggers a grid refresh.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.FixedAssets;
using Syncfusion.Blazor.Grids;
using RecordDoubleClickEventArgs = Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterListView>;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Products;

[Authorize]
[Layout(typeof(EldeLin.Blazor.Shared.FixedAssets.FixedAssetsLayout))]
[Route("/Assets")]
public partial class Assets : ComponentBase
{
    /// <summary>
    /// A value of 1 selects the plain routes, and any other value selects the "Acc" routes.
    /// </summary>
    [Parameter] public int CallerId { get; set; } = 1;
    [Parameter] public EventCallback<AssetMasterListView> OnRecordDoubleClick { get; set; }
    [CascadingParameter] public Shared.Error Error { get; set; } = new();
    [Parameter] public bool ShowHeader { get; set; } = true;
    [Inject] public NavigationManager NavigationManager { get; set; }
    public string Translate(string key) => helper.DictionaryExtension.GetValueOrDefault(ADictionary, key);
    public Dictionary<string, string> ADictionary { get; set; } = new();
    [Inject] public IDictionaryService _DictionaryService { get; set; }
    [Inject] public helper.LanguageHelper _languageHelper { get; set; }
    protected override async Task OnInitializedAsync()
    {

        try
        {
            // Until this call completes, ADictionary stays the empty instance it was constructed
            // with.
            ADictionary = await _DictionaryService.GetDictionary(134);
        }
        catch (Exception exp)
        {
            // If loading fails, the dictionary stays empty and the exception goes to the shared
            // error handler along with the current text direction.
            await Error.ProcessError(exp, _languageHelper.IsRTL);
        }


    }
    //function and variables
    public SfGrid<AssetMasterListView> assetsGrid { get; set; } = new();

    public void ToolbarClickHandler(ClickEventArgs args)
    {

        if (args.Item.Id == "Categories")
        {
            if (CallerId == 1)
                NavigationManager.NavigateTo("AssetsCategories", false, false);
            else
                NavigationManager.NavigateTo("AssetsCategoriesAcc", false, false);
        }
    }

    public SfDialog DialogDelete { get; set; } = new();

    public CreateAssetMasterComponent createAssetMasterComponent { get; set; } = new();
    public async void ActionBeginHandler(ActionEventArgs<AssetMasterListView> args)
    {
        try
        {
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Add) //check if the Grid Action is "Add"
            {
                // Cancelling stops the grid's own inline add, so only the dialog opened on the
                // next line creates assets.
                args.Cancel = true;
                createAssetMasterComponent.OpenDialog();
            }
        }
        catch (Exception exp)
        {
            await Error.ProcessError(exp, _languageHelper.IsRTL);
        }
    }


    public void OnRecordDubleClick(RecordDoubleClickEventArgs args)
    {
        // When a parent supplies a callback, it receives the row and no navigation happens.
        if (OnRecordDoubleClick.HasDelegate)
            OnRecordDoubleClick.InvokeAsync(args.RowData);
        else if (CallerId == 1)
            NavigationManager.NavigateTo($"Asset/{args.RowData.Id}", false, false);
        else
            NavigationManager.NavigateTo($"AssetAcc/{args.RowData.Id}", false, false);
    }


    public async void AssetCreated(AssetMasterView newAsset)
    {
        // Reloads the grid data so the newly created asset appears in the list.
        await assetsGrid.Refresh();
    }

    public Query GridQuery { get; set; } = new();
    public void OnSearch(string args)
    {
        // Each search builds a new query, so only the latest text is sent as the searchString
        // parameter.
        GridQuery = new Query().AddParams("searchString", args);
    }



}
