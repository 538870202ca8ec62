/*
 * Shows one fixed asset, found by the route Id, as a page built by hand on a RenderTreeBuilder,
 * with an Asset Information tab and a Purchase Information tab. The translation dictionary is
 * loaded once at initialization. The asset master and its purchase summary are loaded again each
 * time parameters are set. The page switches between a read-only view and an edit mode through
 * EditState. In edit mode, bound inputs and the asset grid change AssetMaster in place, and
 * CopyAssetMaster keeps a snapshot of it: Discard restores from the snapshot and Save takes a new
 * one. All markup is wrapped in a Perm component, and the Edit, Save and Discard buttons appear
 * only when the permissions it supplies include "EDIT".
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using GridItem = EldeLin.Blazor.Shared.Components.Cards.GridItem;

namespace EldeLin.Blazor.Shared.FixedAssets.AssetsInformation;

/// <summary>
/// Every key looked up through Translate in the render methods below comes from this dictionary.
/// </summary>
[Authorize]
[Layout(typeof(FixedAssetsLayout))]
[Route("/Asset/{Id:int}")]
public class AssetDetail: ComponentBase
{

    [Inject]
    public IDictionaryService DictionaryService { get; set; }

    /// <summary>
    /// Starts empty, so Translate returns null for every key until OnInitializedAsync has finished
    /// loading it.
    /// </summary>
    public Dictionary<string, string> Dictionary { get; set; } = new();

    /// <summary>
    /// GetValueOrDefault returns null for a key that is missing, so an untranslated caption renders
    /// as empty text and raises no exception.
    /// </summary>
    public string Translate(string key) => Dictionary.GetValueOrDefault(key);

    /// <summary>
    /// Chooses between the full page and the not-found message in BuildPage. OnParametersSetAsync
    /// sets it again on each load, so it follows the latest Id.
    /// </summary>
    public bool RenderPage { get; set; }


    [Inject]
    public IAssetService AssetService { get; set; }

    [Inject]
    public LanguageHelper _languageHelper { get; set; }

    [Inject]
    public SharedAuthService SharedAuthService { get; set; }


    /// <summary>
    /// Taken from the route template "/Asset/{Id:int}". The int constraint makes a non-numeric
    /// segment fail to match this route.
    /// </summary>
    [Parameter]
    public int Id { get; set; }
    
    /// <summary>
    /// Only compared with 2 when choosing the CallerId passed to ScreenExplantionComp: 2 passes 1,
    /// and any other value, including the default 0, passes 6.
    /// </summary>
    [Parameter]
    public int CallerId { get; set; }

    /// <summary>
    /// The object that the edit inputs, the radio buttons and the grid rows write to directly.
    /// SaveChanges sends it to UpdateAsset.
    /// </summary>
    public AssetMasterView AssetMaster { get; set; } = new();
    
    public EventCallback<AssetMasterView> AssetMasterChanged { get; set; }

    /// <summary>
    /// A deep copy of AssetMaster made through Copy, so edits to AssetMaster never reach it.
    /// CancelEdit restores from it and SaveChanges replaces it.
    /// </summary>
    public AssetMasterView CopyAssetMaster { get; set; } = new();


    /// <summary>
    /// Stays null when the service returns none, and BuildPurchaseSummary then shows the "no Bills"
    /// message.
    /// </summary>
    public AssetPurchaseInformation PurchaseInformation { get; set; }

    /// <summary>
    /// Every Build method that has separate display and edit branches reads this flag, so changing
    /// it and then calling StateHasChanged switches the whole page at once.
    /// </summary>
    public bool EditState { get; set; } = false;


    #region Events


    /// <summary>
    /// Blazor runs this before the first OnParametersSetAsync, so the dictionary is being loaded
    /// before the asset data.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            Dictionary = await DictionaryService.GetDictionary(134); // screen code
            
            // Set here so the page can render while OnParametersSetAsync is still loading. A null
            // master then sets it back to false.
            RenderPage = true;
        }
        catch (Exception e)
        {
            throw;
        }
    }
    
    /// <summary>
    /// Runs on the first render and again whenever the route Id changes. Every run reloads the
    /// master, the snapshot and the purchase information, so moving to another asset throws away
    /// unsaved edits.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        try
        {
            
            var master = await AssetService.GetAssetMaster(Id);

            // A null master ends the method early, so AssetMaster, the snapshot and
            // PurchaseInformation keep their previous values. Only the not-found message is shown
            // while RenderPage is false.
            if (master == null)
            {
                RenderPage = false;
                return;
            }

            RenderPage = true;

            AssetMaster = master;
            // The snapshot has to be a separate copy. If it pointed at the same object, every edit
            // would also change the state that Discard restores.
            CopyAssetMaster = Copy(master);
            PurchaseInformation = await AssetService.GetPurchaseInformation(Id);
            
        }
        catch (Exception e)
        {

            throw;
        }
    }

    /// <summary>
    /// Replaced by the reference capture in BuildAssetInformation when the grid is rendered.
    /// SaveChanges calls EndEditAsync on whichever instance it holds.
    /// </summary>
    public SfGrid<AssetView> AssetsGrid { get; set; } = new();

    #endregion


    /// <summary>
    /// Called from the Edit button and from ActionBeginHandler when a grid row enters edit mode. In
    /// both cases Save and Discard then appear in the header.
    /// </summary>
    public void StartEdit()
    {
        EditState = true;
        StateHasChanged();
    }

    /// <summary>
    /// Leaves edit mode and restores AssetMaster from a new copy of the snapshot, so the snapshot
    /// stays independent for later discards. The snapshot object itself is what AssetMasterChanged
    /// receives.
    /// </summary>
    public async void CancelEdit()
    {
        EditState = false;
        AssetMaster = Copy(CopyAssetMaster);
        await AssetMasterChanged.InvokeAsync(CopyAssetMaster);
        StateHasChanged();
    }

    /// <summary>
    /// The order of steps matters. The grid's open row edit is committed first, so a changed start
    /// depreciation date is in AssetMaster.Assets before the update is sent. If UpdateAsset throws,
    /// the exception is rethrown before EditState is cleared, so the page stays in edit mode with
    /// the user's values.
    /// </summary>
    public async Task SaveChanges()
    {
        try
        {
            await AssetsGrid.EndEditAsync();
            var result = await AssetService.UpdateAsset(AssetMaster);
            await AssetMasterChanged.InvokeAsync(result);
            // The new snapshot is taken from the local AssetMaster, not from the result returned
            // by the service. A later Discard therefore goes back to what the user saved.
            CopyAssetMaster = Copy(AssetMaster);
            
            EditState = false;
            StateHasChanged();
        }
        catch (Exception e)
        {
            
            throw;
        }
    }

    /// <summary>
    /// Deep copy by JSON round trip. Only properties that serialize are carried over, and nested
    /// lists such as Assets become new objects.
    /// </summary>
    private static AssetMasterView Copy(AssetMasterView master) => JsonSerializer.Deserialize<AssetMasterView>(JsonSerializer.Serialize(master));

    /// <summary>
    /// Only the Barcode from the service result is copied onto the row object the grid is showing.
    /// On re-render, that row's Barcode cell shows text instead of the Generate button.
    /// </summary>
    public async Task GenerateAssetBarcode(AssetView asset)
    {
        var generatedAsset = await AssetService.GenerateAssetBarcode(asset);
        asset.Barcode = generatedAsset.Barcode;
        StateHasChanged();
    }

    #region Grid Actions

    

    /// <summary>
    /// When the grid starts a row edit, the whole page switches to edit mode, so that Save, which
    /// calls EndEditAsync, can commit the row.
    /// </summary>
    public void ActionBeginHandler(ActionEventArgs<AssetView> args)
    {
        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.BeginEdit))
        {
            StartEdit();
        }
    }

    /// <summary>
    /// Cancels tab changes started by a swipe, so the tab changes only when a header is selected.
    /// </summary>
    public void Select(SelectingEventArgs args)  
    {  
        if (args.IsSwiped)  
        {  
            args.Cancel = true;
        }  
    } 

    #endregion


    #region Rendering

    /// <summary>
    /// Raw CSS added once per render after the Perm block. It styles the classes used below, such
    /// as info-grid, fieldset-title, Info-Card and the tab and grid header overrides.
    /// </summary>
    private const string PageStyle = @"<style>
    .text-info {
        color: #2699FB;
        font-weight: bold;
    }

    .e-toolbar.e-control, .e-toolbar-items {
        background-color: inherit !important;
    }

    .e-tab .e-tab-header .e-toolbar-item.e-active {
        border: solid 2px #2699FB;
    }

    .Info-Card {
        border-radius: 1rem;
    }

    .asset-tabs{
        padding:1rem;
    }

    .fieldset-title {
        border-radius: 4px;
        overflow-wrap: break-word;
        padding: 1rem;
        background-color: #F3F6FC;
        box-shadow: 0px 3px 6px #00000029;
        margin-top: 1rem;
        font-weight:bold;
    }

    .info-grid{
        display: grid;
        grid-template-columns: repeat(auto-fill, 250px);
    }

    .fieldset-title-container legend{
        width: 100%;
    }

    fieldset{
        border: solid 0.1rem #BCE0FD !important
    }

    .AssetsList {
        margin-top: 1rem;
    }

    .pagecontent{
        padding:1rem;
        max-width: 1500px;
    }

    .e-grid .e-headercell, .e-grid .e-detailheadercell {
        padding: 0px 8px 0px;
    }
</style>";

    /// <summary>
    /// Perm receives the screen code and a templated child. The dictionary Perm invokes that child
    /// with is passed to BuildPage as perms, which BuildActions then checks.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", "ETFSD");
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => page => BuildPage(page, perms)));
        builder.CloseComponent();
        builder.AddMarkupContent(3, PageStyle);
    }

    /// <summary>
    /// Sequence numbers differ between the two branches and between the two screen explanation
    /// calls: 6 to 9 in edit mode and 10 to 13 in view mode. Toggling EditState therefore renders a
    /// different frame instead of updating the existing one.
    /// </summary>
    private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        if (!RenderPage)
        {
            builder.AddMarkupContent(0, "<h3>No Asset with that Id is found</h3>");
            return;
        }

        builder.OpenComponent<PageTemplate>(1);
        builder.AddAttribute(2, "TopLeft", (RenderFragment)BuildBreadcrumb);
        // An empty fragment, so nothing appears in the centre slot of the header.
        builder.AddAttribute(3, "TopCenter", (RenderFragment)(center => { }));
        builder.AddAttribute(4, "TopRight", (RenderFragment)(actions => BuildActions(actions, perms)));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildTabs);
        builder.CloseComponent();

        if (EditState)
        {
            AddScreenExplanation(builder, 6, 193);
        }
        else
        {
            AddScreenExplanation(builder, 10, 62);
        }
    }

    /// <summary>
    /// Uses four consecutive sequence numbers starting at sequence, so callers must leave a gap of
    /// at least four between calls.
    /// </summary>
    private void AddScreenExplanation(RenderTreeBuilder builder, int sequence, int customId)
    {
        builder.OpenComponent<ScreenExplantionComp>(sequence);
        builder.AddAttribute(sequence + 1, "Screenid", 134);
        builder.AddAttribute(sequence + 2, "Customid", (int?)customId);
        builder.AddAttribute(sequence + 3, "CallerId", CallerId == 2 ? 1 : 6);
        builder.CloseComponent();
    }

    /// <summary>
    /// Three items in a fixed order: a home icon, the translated assets list link, and the current
    /// asset name, which has no Url.
    /// </summary>
    private void BuildBreadcrumb(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfBreadcrumb>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(breadcrumb =>
        {
            breadcrumb.OpenComponent<BreadcrumbItems>(0);
            breadcrumb.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<BreadcrumbItem>(0);
                items.AddAttribute(1, "IconCss", "e-icons e-home");
                items.AddAttribute(2, "Url", "/ACC");
                items.CloseComponent();
                items.OpenComponent<BreadcrumbItem>(3);
                items.AddAttribute(4, "Text", Translate("Assets"));
                items.AddAttribute(5, "Url", "/Assets");
                items.CloseComponent();
                items.OpenComponent<BreadcrumbItem>(6);
                items.AddAttribute(7, "Text", AssetMaster.AssetMasterName);
                items.CloseComponent();
            }));
            breadcrumb.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Without an "EDIT" key in perms, no buttons are rendered at all. EditState can then still
    /// become true through a grid row edit, but no Save or Discard button is shown.
    /// </summary>
    private void BuildActions(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        if (!perms.ContainsKey("EDIT"))
        {
            return;
        }

        if (EditState)
        {
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "IconClass", "fa-solid fa-times");
            builder.AddAttribute(2, "Color", MdButton.Colors.White);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create(this, CancelEdit));
            builder.AddAttribute(4, "ChildContent", Caption("Discard"));
            builder.CloseComponent();
            builder.OpenComponent<MdButton>(5);
            builder.AddAttribute(6, "IconClass", "fa-solid fa-save");
            builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create(this, SaveChanges));
            builder.AddAttribute(8, "ChildContent", Caption("Save"));
            builder.CloseComponent();
            return;
        }

        // View mode shows a single Edit button. Its sequence numbers (9 to 12) do not overlap the
        // edit-mode buttons (0 to 8).
        builder.OpenComponent<MdButton>(9);
        builder.AddAttribute(10, "IconClass", "fa-solid fa-pencil");
        builder.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, StartEdit));
        builder.AddAttribute(12, "ChildContent", Caption("Edit"));
        builder.CloseComponent();
    }

    /// <summary>
    /// The tab strip follows the language direction from LanguageHelper, and both tab transition
    /// animations are set to None.
    /// </summary>
    private void BuildTabs(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pagecontent");
        builder.OpenComponent<SfTab>(2);
        builder.AddAttribute(3, "CssClass", "asset-tabs");
        builder.AddAttribute(4, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(tab =>
        {
            tab.OpenComponent<TabItems>(0);
            tab.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
            {
                // AddTabItem uses three sequence numbers per call, so the second item starts at 3.
                AddTabItem(items, 0, "Asset Information", BuildAssetInformation);
                AddTabItem(items, 3, "Purchase Information", BuildPurchaseInformation);
            }));
            tab.CloseComponent();

            // Connects Select to tab selection so swipe navigation is blocked.
            tab.OpenComponent<TabEvents>(2);
            tab.AddAttribute(3, "Selecting", EventCallback.Factory.Create<SelectingEventArgs>(this, Select));
            tab.CloseComponent();

            tab.OpenComponent<TabAnimationSettings>(4);
            tab.AddAttribute(5, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<TabAnimationNext>(0);
                animation.AddAttribute(1, "Effect", AnimationEffect.None);
                animation.CloseComponent();
                animation.OpenComponent<TabAnimationPrevious>(2);
                animation.AddAttribute(3, "Effect", AnimationEffect.None);
                animation.CloseComponent();
            }));
            tab.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The header shows the translated headerKey in bold. The content fragment is wrapped in an
    /// SfCard by AddInfoCard.
    /// </summary>
    private void AddTabItem(RenderTreeBuilder builder, int sequence, string headerKey, RenderFragment content)
    {
        builder.OpenComponent<TabItem>(sequence);
        builder.AddAttribute(sequence + 1, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenElement(0, "b");
            header.AddContent(1, Translate(headerKey));
            header.CloseElement();
        }));
        builder.AddAttribute(sequence + 2, "ContentTemplate", (RenderFragment)(card => AddInfoCard(card, content)));
        builder.CloseComponent();
    }

    private static void AddInfoCard(RenderTreeBuilder builder, RenderFragment content)
    {
        builder.OpenComponent<SfCard>(0);
        builder.AddAttribute(1, "CssClass", "Info-Card");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardContent>(0);
            card.AddAttribute(1, "ChildContent", content);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds three blocks in order: the general information fieldset (its title is a text box in
    /// edit mode), the depreciation fieldset, and the list of assets.
    /// </summary>
    private void BuildAssetInformation(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The container class is set only in edit mode, where the page CSS makes the fieldset
        // legend full width so the title text box can stretch.
        builder.AddAttribute(1, "class", EditState ? "fieldset-title-container" : "");
        builder.OpenComponent<MdFieldSet>(2);
        builder.AddAttribute(3, "TitleTemplate", (RenderFragment)BuildAssetTitle);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildGeneralInformation);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MdFieldSet>(5);
        builder.AddAttribute(6, "TitleTemplate", (RenderFragment)(title =>
        {
            title.OpenElement(0, "div");
            title.AddAttribute(1, "class", "fieldset-title");
            title.AddContent(2, Translate("Depreciation Information"));
            title.CloseElement();
        }));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildDepreciationInformation);
        builder.CloseComponent();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "AssetsList");
        // Only a null Assets list shows the message. An empty, non-null list still renders an
        // empty grid.
        if (AssetMaster.Assets == null)
        {
            builder.AddMarkupContent(10, "<span>You have not Purchased any</span>");
        }
        else
        {
            builder.OpenElement(11, "div");
            builder.OpenComponent<SfGrid<AssetView>>(12);
            builder.AddAttribute(13, "DataSource", AssetMaster.Assets);
            builder.AddAttribute(14, "AllowPaging", true);
            builder.AddAttribute(15, "AllowTextWrap", true);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)BuildAssetsGrid);
            // Stores the grid instance so SaveChanges can end its row edit. Without this capture,
            // AssetsGrid keeps the instance created at construction.
            builder.AddComponentReferenceCapture(17, grid => AssetsGrid = (SfGrid<AssetView>)grid);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// In view mode, a plain title with the asset name. In edit mode, a full-width text box bound
    /// two ways to AssetMasterName.
    /// </summary>
    private void BuildAssetTitle(RenderTreeBuilder builder)
    {
        if (!EditState)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fieldset-title");
            builder.AddContent(2, AssetMaster.AssetMasterName);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "style", "width:100%;");
        builder.OpenComponent<SfTextBox>(5);
        builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
        builder.AddAttribute(7, "Placeholder", Translate("Asset Title"));
        builder.AddAttribute(8, "Value", AssetMaster.AssetMasterName);
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AssetMaster.AssetMasterName = value));
        builder.AddAttribute(10, "ValueExpression", (Expression<Func<string>>)(() => AssetMaster.AssetMasterName));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// AddProperty uses three sequence numbers per call, so the five rows start 3 apart (2, 5, 8,
    /// 11, 14). Net value is shown with the currency suffix.
    /// </summary>
    private void BuildGeneralInformation(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "info-grid");
        AddProperty(builder, 2, Caption("Asset Code"), info => AddInfoText(info, AssetMaster.AssetCode));
        AddProperty(builder, 5, Caption("Category"), BuildCategory);
        AddProperty(builder, 8, Caption("Salvage Value"), BuildSalvageValue);
        AddProperty(builder, 11, Caption("Net Value"), info => AddInfoText(info, AssetMaster.NetValue, true));
        AddProperty(builder, 14, Caption("Available Quantity"), info => AddInfoText(info, AssetMaster.AvailableQty));
        builder.CloseElement();
    }

    /// <summary>
    /// In edit mode the category picker writes the chosen id to AssetCategoryId. The shown
    /// AssetCategoryName is not updated until the data is reloaded.
    /// </summary>
    private void BuildCategory(RenderTreeBuilder builder)
    {
        if (!EditState)
        {
            AddInfoText(builder, AssetMaster.AssetCategoryName);
            return;
        }

        // Starts at 10 so it cannot clash with the 0 to 5 range used by AddInfoText in the view
        // branch.
        builder.OpenComponent<SearchAssetCategoreis>(10);
        builder.AddAttribute(11, "SelectedCategoryId", AssetMaster.AssetCategoryId);
        builder.AddAttribute(12, "SelectedCategoryIdChanged", EventCallback.Factory.Create<int>(this, value => AssetMaster.AssetCategoryId = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// The numeric box sets Min to zero, which stops the salvage value from going below zero
    /// through this input.
    /// </summary>
    private void BuildSalvageValue(RenderTreeBuilder builder)
    {
        if (!EditState)
        {
            AddInfoText(builder, AssetMaster.SalvageValue, true);
            return;
        }

        builder.OpenComponent<SfNumericTextBox<decimal>>(10);
        builder.AddAttribute(11, "Min", decimal.Zero);
        builder.AddAttribute(12, "Value", AssetMaster.SalvageValue);
        builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => AssetMaster.SalvageValue = value));
        builder.AddAttribute(14, "ValueExpression", (Expression<Func<decimal>>)(() => AssetMaster.SalvageValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// With no DepreciationTypeId, the whole section, including the type dropdown used in edit
    /// mode, is replaced by a fixed message.
    /// </summary>
    private void BuildDepreciationInformation(RenderTreeBuilder builder)
    {
        if (!AssetMaster.DepreciationTypeId.HasValue)
        {
            builder.AddMarkupContent(0, "<div class=\"d-flex justify-content-start align-items-center flex-wrap\"><b>Asset is Not Depreciable</b></div>");
            return;
        }

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "info-grid");
        AddProperty(builder, 3, Caption("Depreciation Amount"), info => AddInfoText(info, AssetMaster.DepreciationAmount, true));
        AddProperty(builder, 6, Caption("Depreciation Type"), BuildDepreciationType);
        AddProperty(builder, 9, Caption("Depreciation Approach"), BuildDepreciationApproach);
        AddProperty(builder, 12, BuildUsefulLifeLabel, BuildUsefulLife);
        // Depreciation method is always read-only: a true IsLinearDepreciation shows "Linear" and
        // a false one shows "Degressive".
        AddProperty(builder, 15, Caption("Depreciation Method"), info => AddInfoText(info, AssetMaster.IsLinearDepreciation ? Translate("Linear") : Translate("Degressive")));
        builder.CloseElement();
    }

    /// <summary>
    /// In view mode the Arabic or the default type name is chosen by language direction. In edit
    /// mode a dropdown of nullable byte ids is bound to DepreciationTypeId.
    /// </summary>
    private void BuildDepreciationType(RenderTreeBuilder builder)
    {
        if (!EditState)
        {
            AddInfoText(builder, _languageHelper.IsRTL ? AssetMaster.ArabicDepreciationTypeName : AssetMaster.DepreciationTypeName);
            return;
        }

        builder.OpenComponent<SfDropDownList<byte?, DepreciationTypeView>>(10);
        builder.AddAttribute(11, "Placeholder", Translate("Select Depreciation Type"));
        builder.AddAttribute(12, "Value", AssetMaster.DepreciationTypeId);
        builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => AssetMaster.DepreciationTypeId = value));
        builder.AddAttribute(14, "ValueExpression", (Expression<Func<byte?>>)(() => AssetMaster.DepreciationTypeId));
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(list =>
        {
            // The options are fetched from the relative "api/FixedAssets/GetDepreciationTypes"
            // endpoint through the Web API adaptor, not from data held by this page.
            list.OpenComponent<SfDataManager>(0);
            list.AddAttribute(1, "Url", "api/FixedAssets/GetDepreciationTypes");
            list.AddAttribute(2, "Adaptor", Adaptors.WebApiAdaptor);
            list.CloseComponent();
            // Right-to-left layouts use ArabicTypeName as the display text. Both branches use Id
            // as the value, and the early return keeps only one field-settings component in the
            // tree.
            if (_languageHelper.IsRTL)
            {
                list.OpenComponent<DropDownListFieldSettings>(3);
                list.AddAttribute(4, "Text", "ArabicTypeName");
                list.AddAttribute(5, "Value", "Id");
                list.CloseComponent();
                return;
            }
            list.OpenComponent<DropDownListFieldSettings>(6);
            list.AddAttribute(7, "Text", "TypeName");
            list.AddAttribute(8, "Value", "Id");
            list.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// In view mode, a true IsGroupWiseDepreciation shows "Category Wise" and a false one shows
    /// "Item Wise". In edit mode two radio options are offered instead.
    /// </summary>
    private void BuildDepreciationApproach(RenderTreeBuilder builder)
    {
        if (!EditState)
        {
            AddInfoText(builder, AssetMaster.IsGroupWiseDepreciation ? Translate("Category Wise") : Translate("Item Wise"));
            return;
        }

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex justify-content-around flex-wrap gap-2");
        // Each option uses seven sequence numbers (its base plus 0 to 6), so bases 12 and 20 do
        // not overlap.
        AddDepreciationLevelOption(builder, 12, "Category Wise", "true");
        AddDepreciationLevelOption(builder, 20, "Item Wise", "false");
        builder.CloseElement();
    }

    /// <summary>
    /// Both options share the group name "DepreciationLevel" and both bind Checked to the same
    /// IsGroupWiseDepreciation flag. The string values "true" and "false" tell them apart.
    /// </summary>
    private void AddDepreciationLevelOption(RenderTreeBuilder builder, int sequence, string labelKey, string value)
    {
        builder.OpenComponent<SfRadioButton<bool>>(sequence);
        builder.AddAttribute(sequence + 1, "Label", Translate(labelKey));
        builder.AddAttribute(sequence + 2, "Value", value);
        builder.AddAttribute(sequence + 3, "Name", "DepreciationLevel");
        builder.AddAttribute(sequence + 4, "Checked", AssetMaster.IsGroupWiseDepreciation);
        builder.AddAttribute(sequence + 5, "CheckedChanged", EventCallback.Factory.Create<bool>(this, isChecked => AssetMaster.IsGroupWiseDepreciation = isChecked));
        builder.AddAttribute(sequence + 6, "CheckedExpression", (Expression<Func<bool>>)(() => AssetMaster.IsGroupWiseDepreciation));
        builder.CloseComponent();
    }

    /// <summary>
    /// The "(Number of Years)" hint is added only when the years box is editable, that is in edit
    /// mode with item-wise depreciation. The two non-breaking spaces separate it from the label.
    /// </summary>
    private void BuildUsefulLifeLabel(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Translate("Useful Life"));
        if (EditState && !AssetMaster.IsGroupWiseDepreciation)
        {
            builder.OpenElement(1, "b");
            builder.AddContent(2, "\u00A0\u00A0(");
            builder.AddContent(3, Translate("Number of Years"));
            builder.AddContent(4, ")");
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Item-wise assets show their own DepreciationYears. Group-wise assets show the category's
    /// useful life, even in edit mode. For example, a group-wise asset whose category life is 5
    /// shows "5 Years" and offers no input.
    /// </summary>
    private void BuildUsefulLife(RenderTreeBuilder builder)
    {
        if (!EditState || AssetMaster.IsGroupWiseDepreciation)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "text-info");
            builder.AddContent(2, !AssetMaster.IsGroupWiseDepreciation ? AssetMaster.DepreciationYears : AssetMaster.CategoryUsefulLife);
            builder.AddContent(3, " Years");
            builder.CloseElement();
            return;
        }

        // Reached only in edit mode with item-wise depreciation. The numeric box is bound two ways
        // to DepreciationYears as a nullable byte.
        builder.OpenComponent<SfNumericTextBox<byte?>>(4);
        builder.AddAttribute(5, "Enabled", !AssetMaster.IsGroupWiseDepreciation);
        builder.AddAttribute(6, "Value", AssetMaster.DepreciationYears);
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => AssetMaster.DepreciationYears = value));
        builder.AddAttribute(8, "ValueExpression", (Expression<Func<byte?>>)(() => AssetMaster.DepreciationYears));
        builder.CloseComponent();
    }

    /// <summary>
    /// Row editing is turned on and OnActionBegin is connected, so starting a row edit also puts
    /// the page into edit mode.
    /// </summary>
    private void BuildAssetsGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridEditSettings>(0);
        builder.AddAttribute(1, "AllowEditing", true);
        builder.CloseComponent();

        builder.OpenComponent<GridEvents<AssetView>>(2);
        builder.AddAttribute(3, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<AssetView>>(this, ActionBeginHandler));
        builder.CloseComponent();

        builder.OpenComponent<GridColumns>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildAssetColumns);
        builder.CloseComponent();
    }

    private void BuildAssetColumns(RenderTreeBuilder builder)
    {
        // A hidden Id column marked as the primary key, which the grid uses to identify rows when
        // editing.
        builder.OpenComponent<GridColumn>(0);
        builder.AddAttribute(1, "Field", "Id");
        builder.AddAttribute(2, "IsPrimaryKey", true);
        builder.AddAttribute(3, "Visible", false);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(4);
        builder.AddAttribute(5, "Field", "AssetName");
        builder.AddAttribute(6, "HeaderText", Translate("Assets"));
        builder.AddAttribute(7, "Template", (RenderFragment<object>)(context => cell =>
        {
            // A context that is not an AssetView becomes an empty AssetView, so the template
            // renders blank instead of throwing.
            var asset = context as AssetView ?? new AssetView();
            AddInfoText(cell, asset.AssetName);
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(8);
        builder.AddAttribute(9, "Field", "Barcode");
        builder.AddAttribute(10, "HeaderText", Translate("Barcode"));
        builder.AddAttribute(11, "AllowEditing", false);
        builder.AddAttribute(12, "Template", (RenderFragment<object>)(context => cell =>
        {
            var asset = context as AssetView ?? new AssetView();
            // Only a null Barcode shows the Generate button. An empty string is shown as empty
            // text.
            if (asset.Barcode != null)
            {
                AddInfoText(cell, asset.Barcode);
                return;
            }
            cell.OpenComponent<MdButton>(10);
            // The lambda keeps this row's AssetView, so GenerateAssetBarcode updates exactly the
            // row that was clicked.
            cell.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, () => GenerateAssetBarcode(asset)));
            cell.AddAttribute(12, "ChildContent", Caption("Generate Barcode"));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        // AddReadOnlyColumn uses four sequence numbers per call, hence 13, then 17, then 21 for
        // the next column.
        AddReadOnlyColumn(builder, 13, "AssetValue", "Asset Value");
        AddReadOnlyColumn(builder, 17, "Qty", "Quantity");

        builder.OpenComponent<GridColumn>(21);
        builder.AddAttribute(22, "Field", "StartDepreciationDate");
        builder.AddAttribute(23, "HeaderText", Translate("Start Dep. Date"));
        builder.AddAttribute(24, "Format", "d");
        builder.AddAttribute(25, "Type", ColumnType.DateOnly);
        builder.AddAttribute(26, "Template", (RenderFragment<object>)(context => cell =>
        {
            var asset = context as AssetView ?? new AssetView();
            AddInfoText(cell, ShortDate(asset.StartDepreciationDate));
        }));
        builder.AddAttribute(27, "EditTemplate", (RenderFragment<object>)(context => cell =>
        {
            var asset = context as AssetView ?? new AssetView();
            // The start date can be edited only while LastDepreciationDate is null. Once
            // depreciation has been recorded, the edit template shows the date as text.
            if (!asset.LastDepreciationDate.HasValue)
            {
                cell.OpenComponent<SfDatePicker<DateTime?>>(10);
                cell.AddAttribute(11, "Format", "dd-MM-yyyy");
                cell.AddAttribute(12, "Value", asset.StartDepreciationDate);
                // The picker writes straight to the row object, which is also an item in
                // AssetMaster.Assets, so the change is part of what SaveChanges sends.
                cell.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => asset.StartDepreciationDate = value));
                cell.AddAttribute(14, "ValueExpression", (Expression<Func<DateTime?>>)(() => asset.StartDepreciationDate));
                cell.CloseComponent();
                return;
            }
            AddInfoText(cell, ShortDate(asset.StartDepreciationDate));
        }));
        builder.CloseComponent();

        // The last depreciation date is shown with the grid's short date format and cannot be
        // edited.
        builder.OpenComponent<GridColumn>(28);
        builder.AddAttribute(29, "Field", "LastDepreciationDate");
        builder.AddAttribute(30, "HeaderText", Translate("Last Dep. Date"));
        builder.AddAttribute(31, "Format", "d");
        builder.AddAttribute(32, "Type", ColumnType.DateOnly);
        builder.AddAttribute(33, "AllowEditing", false);
        builder.CloseComponent();

        AddReadOnlyColumn(builder, 34, "DepreciationAmount", "Depreciation Amount");
    }

    /// <summary>
    /// A plain bound column with a translated header and editing turned off.
    /// </summary>
    private void AddReadOnlyColumn(RenderTreeBuilder builder, int sequence, string field, string headerKey)
    {
        builder.OpenComponent<GridColumn>(sequence);
        builder.AddAttribute(sequence + 1, "Field", field);
        builder.AddAttribute(sequence + 2, "HeaderText", Translate(headerKey));
        builder.AddAttribute(sequence + 3, "AllowEditing", false);
        builder.CloseComponent();
    }

    private void BuildPurchaseInformation(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MdFieldSet>(0);
        builder.AddAttribute(1, "TitleTemplate", (RenderFragment)(title =>
        {
            title.OpenElement(0, "b");
            title.AddContent(1, Translate("Purchase Summary"));
            title.CloseElement();
        }));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildPurchaseSummary);
        builder.CloseComponent();
    }

    /// <summary>
    /// A null PurchaseInformation shows a fixed "no Bills" message. Otherwise three rows follow:
    /// first purchase, latest purchase, and total quantity.
    /// </summary>
    private void BuildPurchaseSummary(RenderTreeBuilder builder)
    {
        if (PurchaseInformation == null)
        {
            builder.AddMarkupContent(0, "<span>The Asset has no Bills</span>");
            return;
        }

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "d-flex justify-content-start gap-5 flex-wrap");
        AddGridItem(builder, 3, "First Purchase Cost", item => AddInfoText(item, PurchaseInformation.FirstPurchaseCost, true));
        // GetDateTimeFormats('d')[0] takes the first short-date pattern of the current culture,
        // the same format ShortDate uses.
        AddGridItem(builder, 6, "First Purchase Date", item => AddInfoText(item, PurchaseInformation.FirstPurchaseDate.GetDateTimeFormats('d')[0]));
        builder.CloseElement();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "d-flex justify-content-start gap-5 flex-wrap");
        AddGridItem(builder, 11, "Latest Bill Number", item => AddInfoText(item, PurchaseInformation.LatestBillNumber));
        AddGridItem(builder, 14, "Latest Purchase Date", item => AddInfoText(item, PurchaseInformation.LatestPurchaseDate.GetDateTimeFormats('d')[0]));
        AddGridItem(builder, 17, "Latest Supplier", item => AddInfoText(item, PurchaseInformation.LatestSupplier));
        AddGridItem(builder, 20, "Latest Purchase Cost", item => AddInfoText(item, PurchaseInformation.LatestPurchaseCost, true));
        builder.CloseElement();

        builder.OpenElement(23, "div");
        AddGridItem(builder, 24, "Total Purchased Quantity", item => AddInfoText(item, PurchaseInformation.PurchasedQuantity));
        builder.CloseElement();
    }

    /// <summary>
    /// Returns a fragment that looks up the key when it renders, not when it is created, so
    /// captions follow the dictionary once it has loaded.
    /// </summary>
    private RenderFragment Caption(string key) => builder => builder.AddContent(0, Translate(key));

    /// <summary>
    /// Null passes through as null and renders nothing. Any other date is formatted with the
    /// culture's first short-date pattern.
    /// </summary>
    private static string ShortDate(DateTime? date) => date.HasValue ? date.Value.GetDateTimeFormats('d')[0] : null;

    /// <summary>
    /// Writes the value as a span styled as info text. With withCurrency, the active company's
    /// currency name is appended in brackets, so a value of 1500 with currency name USD renders
    /// "1500 (USD)".
    /// </summary>
    private void AddInfoText(RenderTreeBuilder builder, object value, bool withCurrency = false)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "text-info");
        builder.AddContent(2, value);
        if (withCurrency)
        {
            builder.AddContent(3, " (");
            builder.AddContent(4, SharedAuthService.ActiveCompany.CurrencyName);
            builder.AddContent(5, ")");
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence, sequence+1 and sequence+2, so consecutive calls must be at least three apart.
    /// </summary>
    private static void AddProperty(RenderTreeBuilder builder, int sequence, RenderFragment label, RenderFragment content)
    {
        builder.OpenComponent<PropertyValueComp>(sequence);
        builder.AddAttribute(sequence + 1, "PropertyLabel", label);
        builder.AddAttribute(sequence + 2, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// The translated caption for nameKey becomes the item's name template and content its body.
    /// Like AddProperty, it uses three sequence numbers.
    /// </summary>
    private void AddGridItem(RenderTreeBuilder builder, int sequence, string nameKey, RenderFragment content)
    {
        builder.OpenComponent<GridItem>(sequence);
        builder.AddAttribute(sequence + 1, "NameTemplate", Caption(nameKey));
        builder.AddAttribute(sequence + 2, "ChildContent", content);
        builder.CloseComponent();
    }

    #endregion


}
