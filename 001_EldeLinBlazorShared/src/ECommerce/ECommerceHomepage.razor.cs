/*
 * Admin page that lists homepage headers page by page and lets the user reorder, add, edit and
 * delete them. Initialization loads the homepage sections, the first page of headers, the header
 * count, a language dictionary and the company currency in sequence. Header fetches fill
 * EComHomepageHeaders from the current Params and metaData. Search restarts at page one and
 * advances fetchVersion so that replies from older fetches are dropped. Reordering and deleting
 * call the service, reload the list, and pass any exception to the cascaded Error component.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Text.Json;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ECommerce;
using Microsoft.AspNetCore.Components.Forms;
using Newtonsoft.Json.Serialization;
using PSC.Blazor.Components.BrowserDetect;
using Syncfusion.Blazor.Spinner;
using Microsoft.JSInterop;







namespace EldeLin.Blazor.Shared.ECommerce;
[Authorize]
[Layout(typeof(ECommerceLayout))]
[Route("/ECom/Homepage")]

public partial class ECommerceHomepage : ComponentBase
{

    [Inject]
    public EComSettingsService ECommerceService { get; set; }
    [Inject]
    public IDictionaryService dictionaryService { get; set; }
    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    [Inject]
    public IToastService ToastService { get; set; }
    [Inject]
    public EComHomePageService eComHomePageService { get; set; }
    [CascadingParameter]
    public Error Error { get; set; } = new Error();




    public bool IsRender { get; set; }
    public bool ShowAddNew { get; set; }
    public bool ShowDeleteConfirmation { get; set; }
    public int AddNewHeaderType { get; set; } = 1;
    public EComHomepageHeadersView SelectedHeader { get; set; }
    public AddNewHeader AddHeader { get; set; }
    public EComHomepageHeadersView DataToDelete { get; set; }
    public List<EComHomepageHeadersView> EComHomepageHeaders { get; set; } = new();
    public List<EComHomepageSectionsView> EComHomepageSections { get; set; } = new();
    public CompanyCurrencyView Currency { get; set; }
    public int FieldsCount { get; set; }
    public Dictionary<string, string> langDictionary { get; set; } = new();
    public MetaData metaData { get; set; } = new MetaData();
    public PaginationParams Params { get; set; } = new PaginationParams() { PageNumber = 1 };
    public SfGrid<EComHomepageHeadersView> HeadersGrid { get; set; } = new SfGrid<EComHomepageHeadersView>();
    /// <summary>
    /// The loads run one after another, and IsRender is set only after all of them finish; if any
    /// await throws, nothing here catches it and IsRender stays false.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        EComHomepageSections = (await eComHomePageService.GetEComHomepageSections()).ToList();
        await GetHeadersRecord();
        FieldsCount = await eComHomePageService.GetHeadersCount();
        langDictionary = await dictionaryService.GetDictionary(1361);
        Currency = await ECommerceService.GetCompanyCurrrency();
        IsRender = true;
    }

    /// <summary>
    /// Type is kept in AddNewHeaderType for the dialog; an existing header goes through Clone()
    /// rather than being referenced directly, and null gives an empty view, which adds a new
    /// header.
    /// </summary>
    public void ShowAdd(int Type, EComHomepageHeadersView Header = null)
    {
        AddNewHeaderType = Type;
        if (Header != null)
        {
            SelectedHeader = Header.Clone();
        }
        else
        {
            SelectedHeader = new EComHomepageHeadersView();
        }

        ShowAddNew = true;
    }

    /// <summary>
    /// Clears the list and bumps fetchVersion before fetching, so any GetHeadersRecord call still
    /// awaiting an older reply will discard it.
    /// </summary>
    public async Task Search()
    {
        Params.PageNumber = 1;
        EComHomepageHeaders = new List<EComHomepageHeadersView>();
        fetchVersion++;
        await GetHeadersRecord();
    }

    /// <summary>
    /// Paging stops once the last metaData reports no next page; otherwise the next page is
    /// appended by GetHeadersRecord.
    /// </summary>
    public async Task GetNextSet()
    {
        if (!metaData.HasNext)
        {
            return;
        }
        Params.PageNumber++;
        await GetHeadersRecord();
    }

    /// <summary>
    /// Only Search increments this; each fetch compares its captured value when the reply arrives.
    /// </summary>
    private int fetchVersion;

    public async Task GetHeadersRecord()
    {
        var version = fetchVersion;
        var pagedList = await eComHomePageService.GetEComHomepageHeaders(Params);
        // Example: a fetch starts at version 0, Search runs and makes it 1, then the old reply
        // returns; 0 != 1, so it is ignored.
        if (version != fetchVersion)
            return;
        EComHomepageHeaders ??= new List<EComHomepageHeadersView>();
        // Page 1 replaces the list, while later pages append, e.g. page 2's rows follow page 1's.
        if (Params.PageNumber > 1)
            EComHomepageHeaders.AddRange(pagedList.List);
        else
            EComHomepageHeaders = pagedList.List;
        metaData = pagedList.MetaData;
        // Any exception from the grid refresh is ignored, so the list and metaData stay updated
        // even when the refresh fails.
        try
        {
            await HeadersGrid.Refresh();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Incoming items are appended first, but the list is then replaced by a fresh fetch for the
    /// current Params, so the final contents are whatever that page returns.
    /// </summary>
    public async Task ReloadList(IEnumerable<EComHomepageHeadersView> EComHomepageHeadersViewModels)
    {
        EComHomepageHeaders ??= new List<EComHomepageHeadersView>();
        if (EComHomepageHeadersViewModels is not null && EComHomepageHeadersViewModels.Any())
            EComHomepageHeaders.AddRange(EComHomepageHeadersViewModels);
        var pagedList = await eComHomePageService.GetEComHomepageHeaders(Params);
        EComHomepageHeaders = pagedList.List;
        await HeadersGrid.Refresh();
        await HeadersGrid.Refresh();
        StateHasChanged();
        await InvokeAsync(StateHasChanged);

    }

    /// <summary>
    /// The two ordinals, the header id and the switch type form the swap request; on success Search
    /// reloads from page one, so the new order is shown from the top.
    /// </summary>
    public async Task HandleArrowClick(short field1, short field2, int HeaderId, int SwicthType)
    {
        try
        {
            HeadersOrderSwitchView headersOrderSwitchView = new HeadersOrderSwitchView
            {
                Field1Ordinal = field1,
                Field2Ordinal = field2,
                HeadersId = HeaderId,
                SwitchType = SwicthType
            };

            await eComHomePageService.SwitchFieldsOrder(headersOrderSwitchView);
            await Search();
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }


    /// <summary>
    /// Only stages the record and opens the confirmation; nothing is removed until Confirmdelete
    /// runs.
    /// </summary>
    public void DeleteRecord(EComHomepageHeadersView headerRecord)
    {
        DataToDelete = headerRecord;
        ShowDeleteConfirmation = true;
    }

    /// <summary>
    /// Deletes the staged DataToDelete through DeleteLocation, then refetches the current page and
    /// refreshes the grid.
    /// </summary>
    public async Task Confirmdelete()
    {
        try
        {

            await eComHomePageService.DeleteLocation(DataToDelete);

            var pagedList = await eComHomePageService.GetEComHomepageHeaders(Params);
            EComHomepageHeaders = pagedList.List;
            await HeadersGrid.Refresh();
            await HeadersGrid.Refresh();
            StateHasChanged();
            await InvokeAsync(StateHasChanged);

            // The toast text is looked up by this English key, so a missing entry yields null.
            ToastService.ShowSuccess(langDictionary.GetValueOrDefault("The Header has been successfully deleted"));

            // DataToDelete is cleared only on success; if any step above throws, the record stays
            // staged.
            DataToDelete = null;
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }



}
