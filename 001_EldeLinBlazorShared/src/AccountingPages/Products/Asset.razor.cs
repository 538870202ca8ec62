/*
 * Displays one asset master record, chosen by the route Id, and lets a user with edit rights
 * change it and hand its units to holders. OnInitializedAsync loads the translation dictionary,
 * stock totals, currency, the master with its child assets, purchase details and per-location
 * stock into fields. BuildRenderTree then builds the page by hand from those fields inside the
 * Perm component, and every label is looked up in ADictionary. The fields bind straight into
 * `asset`; Save sends it to the asset service and Discard reloads it. Two modal dialogs share the
 * AssetPossisions list: the allocate dialog adds Mode 1 "take" rows and the return dialog adds
 * Mode 2 "return" rows. Each change reloads that list and refreshes the grid captured inside the
 * allocate dialog.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    /// <summary>
    /// The route only matches a numeric segment, which becomes Id. The page is wrapped in
    /// FixedAssetsLayout.
    /// </summary>
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetV1/{Id:int}")]


    [Authorize]

    public class Asset : ComponentBase
    {
        /// <summary>
        /// An inline style that RenderValueSpan puts on every value span, so all displayed values
        /// share it.
        /// </summary>
        private const string ValueColor = "color:#2699FB";

        /// <summary>
        /// Supplies the stock quantity summed over all locations and the latest stock detail per
        /// location. OnInitializedAsync reads both.
        /// </summary>
        [Inject] public IAssetsGrnService _AssetsGrnService { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IAssetService _assetService { get; set; }
        [Inject] public JournalVoucherService _journalVoucherService { get; set; }
        [Inject] public BillService _billService { get; set; }
        [Inject] public IToastService _ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        /// <summary>
        /// The child asset that the allocate dialog's input row works on. Allocate sets it.
        /// AllocateAll leaves it unchanged, but it also hides the input row that reads it.
        /// </summary>
        public AssetView ChoosenAsset;
        [Inject] public IAssetPossisionService _assetPossisionService { get; set; }
        [Inject] public SharedAuthService _SharedAuthService { get; set; }

        [Inject] public ICurrencyService _currencyService { get; set; }
        [Inject] public ILocationService _LocationService { get; set; }

        [Inject] public IDictionaryService _DictionaryService { get; set; }


        /// <summary>
        /// A cascaded value replaces this default instance; with no ancestor cascading one, the
        /// initializer's instance stays.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        /// <summary>
        /// The asset master id. It is used for every load, the Discard reload, AllocateAll and the
        /// report links.
        /// </summary>
        [Parameter]
        public int Id { get; set; }

        /// <summary>
        /// A value of 2 selects the alternative movement report route in GoToReport and makes
        /// RenderTitleBar pass 1 rather than 6 as CallerId to ScreenExplantionComp.
        /// </summary>
        [Parameter]
        public int CallerId { get; set; }
        public VoucherDetail? voucherDetail { get; set; }
        public VoucherDetail? voucherDetailLast { get; set; }
        public BillHeader VoucherHeader { get; set; }
        public BillHeader VoucherHeaderLast { get; set; }
        public List<VoucherItem> VouchersItem { get; set; }
        public List<DepreciationTypeView> depreciationTypes { get; set; }

        /// <summary>
        /// Starts as an empty instance so member access on asset has an object until GetAssetMaster
        /// replaces it during initialization.
        /// </summary>
        public AssetMasterView? asset { get; set; } = new AssetMasterView();
        public List<DepreciationLevel> DepreciationLevel = new List<DepreciationLevel>()
        {
            new DepreciationLevel(){Id=0, name="Item Wise"}
            , new DepreciationLevel(){Id=1, name="Category Wise"}
        };
        /// <summary>
        /// The source for the depreciation method dropdown. `value` true means linear and maps onto
        /// asset.IsLinearDepreciation. Each `name` is also a key that DepreciationMethodTemplate
        /// looks up in ADictionary.
        /// </summary>
        public List<DepreciationMethod> DepreciationMethod = new List<DepreciationMethod>()
        {
            new DepreciationMethod(){ name="Degressive",value=false}
            , new DepreciationMethod(){ name="Linear",value=true}
        };

        /// <summary>
        /// Filled once from getAllLocationsStockQty and shown in General Information followed by
        /// "Pieces".
        /// </summary>
        public double AssetAllLocationsQty { get; set; } = 0;

        /// <summary>
        /// Disables every location History button. It becomes false only after GetAssetMaster and
        /// GetPurchaseInformation have both returned without throwing.
        /// </summary>
        private bool IsDisable { get; set; } = true;
        /// <summary>
        /// Computed once in OnInitializedAsync. Save and Discard do not recompute it.
        /// </summary>
        public double netValue { get; set; } = 0d;
        private bool isEdit = false;
        /// <summary>
        /// Shown as the first purchase unit cost, and it is the amount that the depreciation is
        /// subtracted from to get netValue.
        /// </summary>
        public double value { get; set; } = 0d;
        /// <summary>
        /// Bound two-way to the allocate SfDialog's Visible. Allocate and AllocateAll set it to
        /// true, and the dialog's VisibleChanged callback resets it when the dialog is closed.
        /// </summary>
        public bool allocateDialog { get; set; } = false;
        /// <summary>
        /// Bound two-way to the return dialog. OpenRetunDialog sets it, and both CloseRetunDialog
        /// and the dialog's close icon clear it.
        /// </summary>
        public bool OpenReturnDialog { get; set; } = false;
        /// <summary>
        /// Rows shared by both dialogs. The grid template labels Mode 1 as Take and any other mode
        /// as Return. Allocate fills it with one child's rows and AllocateAll with the rows of the
        /// whole master.
        /// </summary>
        public List<AssetPositionView> AssetPossisions { get; set; }

        /// <summary>
        /// Captured from the grid inside the allocate dialog on each render. AddPossision and
        /// AddPossisionReturn call Refresh on it, so that grid must have rendered first.
        /// </summary>
        public SfGrid<AssetPositionView> AssetPossisionGrid { get; set; }
        public CompaniesView? userCompany { get; set; }
        public Currencies? currency { get; set; }
        /// <summary>
        /// The draft bound to the allocate dialog's holder and quantity inputs. AddPossision stamps
        /// it and then replaces it with a new instance. The return dialog's open and close methods
        /// also overwrite it.
        /// </summary>
        public AssetPositionView assetPossision { get; set; } = new AssetPositionView();
        /// <summary>
        /// The draft behind the return dialog. OpenRetunDialog fills it from the clicked take row,
        /// and its PartnerId decides which rows make up the maximum quantity.
        /// </summary>
        public AssetPositionView assetPossisionReturn { get; set; } = new AssetPositionView();

        public decimal Rate { get; set; } = 1;
        public Dictionary<string, string> ADictionary { get; set; }
        /// <summary>
        /// Allocate sets it to true and AllocateAll to false. When false, the allocate dialog shows
        /// only the grid and the return dialog shows only its header.
        /// </summary>
        public bool AllowAddPossession { get; set; } = true;
        /// <summary>
        /// Passed to ScreenExplantionComp as Screenid. It matches the literal passed to
        /// GetDictionary in OnInitializedAsync, so both must change together.
        /// </summary>
        public int screenid { get; set; } = 134;
        

        /// <summary>
        /// May stay null if loading fails earlier. RenderPurchaseInformation then renders the empty
        /// fieldset without items.
        /// </summary>
        public AssetPurchaseInformation? Info { get; set; }

        /// <summary>
        /// Opens the allocate dialog for one child asset with the input row shown. The
        /// EventCallback that invokes it re-renders the page once the task completes, so it does
        /// not call StateHasChanged.
        /// </summary>
        public async Task Allocate(AssetView assetChild)
        {
            ChoosenAsset = assetChild;
            AssetPossisions = await _assetPossisionService.GetAssetPossisions(assetChild.Id);
            AllowAddPossession = true;
            allocateDialog = true;
        }
        /// <summary>
        /// Opens the allocate dialog for every child of the master: it loads their rows by master
        /// Id and hides the input row, so ChoosenAsset is not read.
        /// </summary>
        public async Task AllocateAll()
        {
            AssetPossisions = await _assetPossisionService.PossisionByAssetMaster(Id);
            AllowAddPossession = false;
            allocateDialog = true;
        }
        /// <summary>
        /// ADictionary loads first because RenderPage renders nothing until it exists. Any
        /// exception stops the remaining steps and shows its message as a toast; fields already
        /// loaded keep their values.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ADictionary = await _DictionaryService.GetDictionary(134);
                AssetAllLocationsQty = 0;
                AssetAllLocationsQty = await _AssetsGrnService.getAllLocationsStockQty(Id);


                userCompany = await _SharedAuthService.GetActiveUserCompany();

                // The company's main currency is used, falling back to currency id 1 when the
                // company has none.
                currency = await _currencyService.GetCurrency(userCompany.MainCurrencyId ?? 1);
                var data = await _assetService.GetTypes();
                // Materialized into a list once; depreciationTypes is not touched after this.
                depreciationTypes = data.ToList();


                asset = await _assetService.GetAssetMaster(Id);
                Info = await _assetService.GetPurchaseInformation(Id);
                // Enables the History buttons now that the master and purchase information are
                // loaded.
                IsDisable = false;
                // Turns a null DepreciationYears into 0. The Discard handler repeats this, so both
                // paths must stay in step.
                asset.DepreciationYears = (asset.DepreciationYears == null) ? 0 : asset.DepreciationYears;


                // The depreciation amount is cast to double so the subtraction happens in double.
                // For example, value 1000 and DepreciationAmount 250 give a netValue of 750.
                netValue = value - (double)(double)asset.DepreciationAmount;
                List<LocationViewModel> allLocations = await _LocationService.GetCompanyLocations();
                var allLocationsLatestStockDetails = await _AssetsGrnService.GetAllLocationsLastStockDetails(Id);
                // Builds one card entry per company location, even where the asset has no stock
                // there. Stock rows for locations outside the company list are dropped.
                foreach (var loc in allLocations)
                {
                    // The first stock detail with a matching LocationId wins. A location without
                    // one gets an empty AssetsGrnDetail, so its card shows default quantities and
                    // costs.
                    var stock = allLocationsLatestStockDetails.FirstOrDefault(x => x.LocationId == loc.Id)
                        ?? new AssetsGrnDetail();
                    LocationsLatestStockDetail item = new LocationsLatestStockDetail()
                    {
                        Location = loc,
                        Detail = stock
                    };
                    // Appends to the list created with the field; nothing clears it, so the list
                    // holds exactly what one run of this loop adds.
                    locationsDetail.Add(item);
                }

            }
            catch (Exception e)
            {
                // The error is also written to the console, so the toast is not the only trace.
                _ToastService.ShowError(e.Message);

                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Replaces asset with the object UpdateAsset returns and leaves edit mode. If the call
        /// throws, isEdit stays true and the edits remain. netValue and the other loaded figures
        /// are not recalculated here.
        /// </summary>
        public async Task Save()
        {
            asset = await _assetService.UpdateAsset(asset);
            isEdit = false;
        }
        /// <summary>
        /// One entry per company location, filled by OnInitializedAsync and rendered as cards by
        /// RenderLocationsDetails.
        /// </summary>
        public List<LocationsLatestStockDetail> locationsDetail { get; set; } = new List<LocationsLatestStockDetail>();
        /// <summary>
        /// Navigates to a bill entry page using the Id of the double-clicked row; the relative path
        /// resolves against the app's base URI.
        /// </summary>
        public void OnRecordDubleClick(RecordDoubleClickEventArgs<BillHeader> args)
        {
            NavigationManager.NavigateTo($"BillEntries/{args.RowData.Id}");
        }


        /// <summary>
        /// Records a take for the chosen child asset. The `asset` parameter here hides the page's
        /// `asset` field.
        /// </summary>
        public async Task AddPossision(AssetView asset)
        {
            // Available units are the child's Qty minus all takes plus all returns in the loaded
            // rows. For example, Qty 10 with takes of 4 and 3 and one return of 2 gives 10 − 7 + 2
            // = 5.
            double available = (double)asset.Qty - AssetPossisions.Where(x => x.Mode == 1).Sum(x => x.Qty) + AssetPossisions.Where(x => x.Mode == 2).Sum(x => x.Qty);
            // With 5 available, a draft quantity of 6 returns here with no message, while 5
            // passes. A quantity below 1 or a missing holder is also refused silently.
            if (asset == null || available < assetPossision.Qty || assetPossision.Qty < 1 || assetPossision.PartnerId == null)
                return;
            // Id 0 together with Mode 1 and the current time makes the service create a new take
            // row for this child.
            assetPossision.AssetId = asset.Id;
            assetPossision.Date = DateTime.Now;
            assetPossision.Mode = 1;
            assetPossision.Id = 0;
            await _assetPossisionService.CreateAssetPossision(assetPossision);
            // The draft is replaced before reloading so the dialog inputs come back empty on the
            // next render.
            assetPossision = new AssetPositionView();

            // Reloads only this child's rows, then refreshes the captured grid so it shows them.
            AssetPossisions = await _assetPossisionService.GetAssetPossisions(asset.Id);
            await AssetPossisionGrid.Refresh();
        }
        /// <summary>
        /// Puts GetClone results into both drafts, so the return form binds to assetPossisionReturn
        /// rather than to the grid row object.
        /// </summary>
        public void OpenRetunDialog(AssetPositionView assetPositionView)
        {
            OpenReturnDialog = true;
            assetPossisionReturn = assetPositionView.GetClone();
            assetPossision = assetPositionView.GetClone();

        }
        /// <summary>
        /// Hides the return dialog and resets both drafts. Any take draft half-entered in the
        /// allocate dialog is lost too.
        /// </summary>
        public void CloseRetunDialog()
        {
            OpenReturnDialog = false;
            assetPossisionReturn = new AssetPositionView();
            assetPossision = new AssetPositionView();
        }
        /// <summary>
        /// Records a return for the holder in assetPossisionReturn. maximumQty is the figure the
        /// return dialog computed when it last rendered.
        /// </summary>
        public async Task AddPossisionReturn(double maximumQty)
        {
            try
            {

                // For example, a holder with takes of 5 and 2 and an earlier return of 3 has a
                // maximum of 4: a quantity of 5 warns here and 4 goes through. A maximum of 0
                // always warns. The warning text comes from ADictionary, so that key must exist.
                if (assetPossisionReturn == null || assetPossisionReturn.PartnerId == null || maximumQty < assetPossisionReturn.Qty || maximumQty == 0)
                {
                    _ToastService.ShowWarning(ADictionary["please check inserted values"]);

                    return;
                }
                // A new Mode 2 row built from the draft's holder, asset and quantity, with Id 0
                // and the current time.
                AssetPositionView newPossReturn = new AssetPositionView()
                {
                    Id = 0,
                    PartnerId = assetPossisionReturn.PartnerId,
                    AssetId = assetPossisionReturn.AssetId,
                    Qty = assetPossisionReturn.Qty,
                    Date = DateTime.Now,
                    Mode = 2
                };
                // The dialog is closed before saving; the values needed are already copied into
                // newPossReturn, so resetting the drafts does not affect them.
                CloseRetunDialog();
                await _assetPossisionService.CreateAssetPossision(newPossReturn);

                // Reloads the rows of the returned row's child asset, then refreshes the grid.
                AssetPossisions = await _assetPossisionService.GetAssetPossisions(newPossReturn.AssetId);
                await AssetPossisionGrid.Refresh();

            }
            catch (Exception)
            {

            }



        }


        /// <summary>
        /// Writes the barcode returned by the service onto the child AssetView inside asset.Assets.
        /// On the next render that card shows the barcode instead of the Generate Barcode button.
        /// </summary>
        public async Task GenerateAssetBarcode(AssetView asset)
        {
            var result = await _assetService.GenerateAssetBarcode(asset);

            asset.Barcode = result.Barcode;
            Console.WriteLine(asset.Barcode);
            // Called explicitly so the change on the child record is rendered.
            StateHasChanged();
        }

        /// <summary>
        /// Opens the movement report for this asset at one location. The DateTo value is
        /// DateTime.Now turned into text in the current culture's default format.
        /// </summary>
        public void GoToReport(short locationId)
        {
            if (CallerId == 2)
            {
                NavigationManager.NavigateTo($"AssetProductMovementReportAcc?AssetId={Id}&LocationId={locationId}&DateTo={DateTime.Now}");
                return;
            }
            NavigationManager.NavigateTo($"AssetProductMovementReport?AssetId={Id}&LocationId={locationId}&DateTo={DateTime.Now}");

        }

        /// <summary>
        /// Builds the render tree by hand with sequence numbers 0–5. The page body sits inside
        /// Perm, while the two dialogs and the style block are siblings after it, so they render
        /// outside Perm.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "ETFSD");
            // RenderFragment<T> is a function from T to a RenderFragment, so this curried lambda
            // receives the dictionary Perm supplies and renders the page body with it.
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => RenderPage(content, perms)));
            builder.CloseComponent();
            RenderAllocateDialog(builder, 3);
            RenderReturnDialog(builder, 4);
            builder.AddMarkupContent(5, "<style>\n    .row {\n        margin-right: 10px;\n    }\n</style>");
        }

        /// <summary>
        /// Returning early while ADictionary is null also guards every dictionary lookup below.
        /// Edit rights depend only on whether the key "EDIT" is present.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            if (ADictionary == null)
                return;

            bool canEdit = perms.ContainsKey("EDIT");
            RenderBreadcrumb(builder, 0);
            RenderTitleBar(builder, 1, canEdit);

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "asset-card");
            // The Allocate-all button appears only for users with edit rights.
            if (canEdit)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "style", "display: flex; justify-content: flex-end;");
                builder.OpenElement(6, "button");
                builder.AddAttribute(7, "class", "blue-button");
                builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AllocateAll));
                builder.AddContent(9, ADictionary["Allocate"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            RenderGeneralInformation(builder, 10);
            RenderPurchaseInformation(builder, 11);
            // Each of these sections is omitted when its data is missing: depreciation needs a
            // type id, and the asset list needs a non-null Assets collection.
            if (asset.DepreciationTypeId.HasValue)
                RenderDepreciationInformation(builder, 12);
            if (locationsDetail != null)
                RenderLocationsDetails(builder, 13);
            if (asset.Assets != null)
                RenderAssets(builder, 14, canEdit);
            builder.CloseElement();
        }

        /// <summary>
        /// OpenRegion gives this helper its own sequence-number space, so its literals 0–7 cannot
        /// clash with the caller's. The last breadcrumb item has no Url and shows the master's
        /// name.
        /// </summary>
        private void RenderBreadcrumb(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfBreadcrumb>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<BreadcrumbItems>(0);
                items.AddAttribute(1, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<BreadcrumbItem>(0);
                    item.AddAttribute(1, "IconCss", "e-icons e-home");
                    item.AddAttribute(2, "Url", "/ACC");
                    item.CloseComponent();
                    item.OpenComponent<BreadcrumbItem>(3);
                    item.AddAttribute(4, "Text", ADictionary["Assets"]);
                    item.AddAttribute(5, "Url", "/Assets");
                    item.CloseComponent();
                    item.OpenComponent<BreadcrumbItem>(6);
                    item.AddAttribute(7, "Text", asset.AssetMasterName);
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// In edit mode the heading becomes a textbox bound to AssetMasterName, and Discard and
        /// Save replace the Edit button. Edit is offered only when canEdit is true, so edit mode
        /// can only be entered with that right.
        /// </summary>
        private void RenderTitleBar(RenderTreeBuilder builder, int sequence, bool canEdit)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "buttons");
            if (isEdit)
            {
                builder.OpenElement(2, "div");
                builder.OpenComponent<SfTextBox>(3);
                builder.AddAttribute(4, "Value", asset.AssetMasterName);
                // ValueChanged plus ValueExpression is the pair that two-way binding generates:
                // typed text goes straight into asset.AssetMasterName.
                builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, name => asset.AssetMasterName = name));
                builder.AddAttribute(6, "ValueExpression", (Expression<Func<string>>)(() => asset.AssetMasterName));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(7, "h1");
                builder.AddContent(8, asset.AssetMasterName);
                builder.CloseElement();
            }
            builder.OpenComponent<ScreenExplantionComp>(9);
            builder.AddAttribute(10, "Screenid", screenid);
            // Customid depends on whether the page is in edit mode; CallerId 2 is passed on as 1,
            // and any other value as 6.
            builder.AddAttribute(11, "Customid", (int?)(isEdit ? 193 : 62));
            builder.AddAttribute(12, "CallerId", CallerId == 2 ? 1 : 6);
            builder.CloseComponent();

            builder.OpenElement(13, "div");
            if (isEdit)
            {
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "class", "white-button");
                // Discard reloads the asset from the service and leaves edit mode, so edits bound
                // into `asset` are dropped.
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    asset = await _assetService.GetAssetMaster(Id);
                    // Applies the same null-to-0 normalization as OnInitializedAsync to the
                    // reloaded master.
                    asset.DepreciationYears = (asset.DepreciationYears == null) ? 0 : asset.DepreciationYears;
                    isEdit = false;
                }));
                builder.AddContent(17, ADictionary["Discard"]);
                builder.CloseElement();
                builder.AddMarkupContent(18, " ");
                builder.OpenElement(19, "button");
                builder.AddAttribute(20, "class", "blue-button");
                builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                builder.AddContent(22, ADictionary["Save"]);
                builder.CloseElement();
            }
            else if (canEdit)
            {
                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "class", "blue-button");
                // Only flips the flag; the re-render after the EventCallback swaps in the editable
                // controls.
                builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isEdit = true));
                builder.AddContent(26, ADictionary["Edit"]);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// currencyName may be null when the currency failed to load; the spans then show the
        /// amounts with nothing after them.
        /// </summary>
        private void RenderGeneralInformation(RenderTreeBuilder builder, int sequence)
        {
            string currencyName = currency?.CurrencyName;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "fieldset");
            builder.AddAttribute(1, "class", "mt-0");
            RenderLegend(builder, 2, ADictionary["General Informations"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row d-flex justify-content-start");

            RenderValueItem(builder, 5, "col-md-auto item", ADictionary["Asset Code"], " ", "ms-2", asset.AssetCode);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-md-auto item");
            builder.OpenElement(8, "h4");
            builder.AddContent(9, ADictionary["Category"]);
            // In edit mode the category text is replaced by SearchAssetCategoreis, whose change
            // callback writes the new id into asset.AssetCategoryId.
            if (isEdit)
            {
                builder.OpenComponent<SearchAssetCategoreis>(10);
                builder.AddAttribute(11, "SelectedCategoryId", asset.AssetCategoryId);
                builder.AddAttribute(12, "SelectedCategoryIdChanged", EventCallback.Factory.Create<int>(this, categoryId => asset.AssetCategoryId = categoryId));
                builder.CloseComponent();
            }
            else
            {
                RenderValueSpan(builder, 13, "ms-2", asset.AssetCategoryName);
            }
            builder.CloseElement();
            builder.CloseElement();

            RenderValueItem(builder, 14, "col-md-auto item", ADictionary["First Purchase Unit Cost"], " ", "ms-2", value, " ", currencyName);

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "col-md-auto item");
            builder.OpenElement(17, "h4");
            builder.AddContent(18, ADictionary["Salvage Value"]);
            // In edit mode the salvage value becomes a decimal numeric box bound two-way to
            // asset.SalvageValue.
            if (isEdit)
            {
                builder.OpenComponent<SfNumericTextBox<decimal>>(19);
                builder.AddAttribute(20, "Width", "60%");
                builder.AddAttribute(21, "Value", asset.SalvageValue);
                builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<decimal>(this, amount => asset.SalvageValue = amount));
                builder.AddAttribute(23, "ValueExpression", (Expression<Func<decimal>>)(() => asset.SalvageValue));
                builder.CloseComponent();
            }
            else
            {
                RenderValueSpan(builder, 24, "ms-2", asset.SalvageValue, " ", currencyName);
            }
            builder.CloseElement();
            builder.CloseElement();

            RenderValueItem(builder, 25, "col-md-auto item", ADictionary["Net Value"], " ", "ms-2", netValue, " ", currencyName);
            RenderValueItem(builder, 26, "col-md-auto item", ADictionary["All Locations Qty"], "  ", "ms-2", AssetAllLocationsQty, "  Pieces");

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The fieldset always renders; its four items appear only when Info is present.
        /// </summary>
        private void RenderPurchaseInformation(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "fieldset");
            RenderLegend(builder, 1, ADictionary["Purchase Information"]);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row row-cols-sm-1 row-cols-lg-12 d-flex justify-content-between");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col col-md-auto");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row row-cols-1 row-cols-sm-2 row-cols-lg-10");
            if (Info != null)
            {
                // GetDateTimeFormats('d')[0] is the first short-date pattern of the current
                // culture; under en-US a purchase on 3 Feb 2024 shows as 2/3/2024.
                RenderValueItem(builder, 8, "col-md-auto item me-1", ADictionary["Purchase Date"], " ", null, Info.FirstPurchaseDate.GetDateTimeFormats('d')[0]);
                RenderValueItem(builder, 9, "col-md-auto item me-1", ADictionary["Latest Bill Number"], " ", null, Info.LatestBillNumber);
                RenderValueItem(builder, 10, "col-md-auto item", ADictionary["Latest Supplier"], " ", null, Info.LatestSupplier);
                RenderValueItem(builder, 11, "col-md-auto item", ADictionary["Bill Date"], " ", null, Info.LatestPurchaseDate.GetDateTimeFormats('d')[0]);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the depreciation amount and method. The method is a dropdown in edit mode and a
        /// translated label otherwise.
        /// </summary>
        private void RenderDepreciationInformation(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "fieldset");
            RenderLegend(builder, 1, ADictionary["Depreciation Information"]);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-md-auto");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            RenderValueItem(builder, 8, "col-12 item", ADictionary["Depreciation Amount"], " ", null, asset.DepreciationAmount, " ", currency?.CurrencyName);
            builder.CloseElement();
            builder.CloseElement();

            // Static markup that keeps an empty column between the amount and the method.
            builder.AddMarkupContent(9, "<div class=\"col-md-auto\"><div class=\"row\"></div></div>");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-md-auto");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-12 item");
            if (isEdit)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "row");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-6");
                builder.OpenElement(20, "h4");
                builder.AddContent(21, ADictionary["Depreciation Method"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "col-6");
                RenderDepreciationMethodList(builder, 24);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(25, "h4");
                builder.AddContent(26, ADictionary["Depreciation Method"]);
                builder.AddContent(27, " ");
                // The boolean picks the dictionary key: true shows the "Linear" entry and false
                // the "Degressive" entry.
                RenderValueSpan(builder, 28, null, ADictionary[asset.IsLinearDepreciation ? "Linear" : "Degressive"]);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The dropdown's value type is bool. The field settings map Text and Value to the `name`
        /// and `value` properties by their string names, so renaming those properties breaks the
        /// mapping silently.
        /// </summary>
        private void RenderDepreciationMethodList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<bool, DepreciationMethod>>(0);
            builder.AddAttribute(1, "DataSource", DepreciationMethod);
            builder.AddAttribute(2, "Placeholder", "Select Method");
            builder.AddAttribute(3, "Value", asset.IsLinearDepreciation);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, isLinear => asset.IsLinearDepreciation = isLinear));
            builder.AddAttribute(5, "ValueExpression", (Expression<Func<bool>>)(() => asset.IsLinearDepreciation));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<DropDownListFieldSettings>(0);
                settings.AddAttribute(1, "Text", "name");
                settings.AddAttribute(2, "Value", "value");
                settings.CloseComponent();
                settings.OpenComponent<DropDownListTemplates<DepreciationMethod>>(3);
                settings.AddAttribute(4, "ItemTemplate", (RenderFragment<DepreciationMethod>)DepreciationMethodTemplate);
                settings.AddAttribute(5, "ValueTemplate", (RenderFragment<DepreciationMethod>)DepreciationMethodTemplate);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Used for both list items and the selected value. ADictionary is a Dictionary, so a
        /// method name with no entry throws KeyNotFoundException during render.
        /// </summary>
        private RenderFragment DepreciationMethodTemplate(DepreciationMethod method) => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddContent(1, ADictionary[method.name]);
            builder.CloseElement();
        };

        private void RenderLocationsDetails(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "fieldset");
            RenderLegend(builder, 1, ADictionary["Locations Details"]);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row row-cols-1 row-cols-sm-2 row-cols-lg-3");
            builder.AddAttribute(4, "style", "margin-right = 10px");
            // Every iteration reuses the same sequence numbers, which the diffing allows inside a
            // loop. Cards are matched by position, with no @key.
            foreach (LocationsLatestStockDetail detail in locationsDetail)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "col");
                builder.OpenElement(7, "fieldset");
                RenderLegend(builder, 8, detail.Location.LocationName);
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "col");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "row row-cols-1 row-cols-sm-2 row-cols-lg-10 d-flex justify-content-between");
                RenderValueItem(builder, 15, "col-md-auto item", ADictionary["Qty"], " ", null, detail.Detail.StockQuantity);
                // The format keeps two decimals: 7 shows as "7.00" and 3.14159 as "3.14".
                RenderValueItem(builder, 16, "col-md-auto item", ADictionary["Avg Cost"], " ", null, string.Format("{0:0.00}", detail.Detail.AvgCost));
                RenderValueItem(builder, 17, "col-md-auto item", ADictionary["Latest Cost"], " ", null, string.Format("{0:0.00}", detail.Detail.LandingCost));
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-md-auto me-2 m-1 mt-0 pt-0 d-flex justify-content-end");
                builder.OpenComponent<SfButton>(20);
                builder.AddAttribute(21, "CssClass", "blue-button");
                builder.AddAttribute(22, "Disabled", IsDisable);
                // C# gives each foreach iteration its own `detail`, so every button keeps its own
                // location id.
                builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToReport(detail.Location.Id)));
                builder.AddAttribute(24, "IsPrimary", true);
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(label => label.AddContent(0, ADictionary["History"])));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// One fieldset per child asset. The Barcode and Allocate buttons appear only with edit
        /// rights, and a child that already has a barcode shows it instead of the button.
        /// </summary>
        private void RenderAssets(RenderTreeBuilder builder, int sequence, bool canEdit)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "fieldset");
            builder.AddMarkupContent(1, "<legend><h2>Assets</h2></legend>");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            foreach (AssetView assetItem in asset.Assets)
            {
                builder.OpenElement(4, "fieldset");
                RenderLegend(builder, 5, assetItem.AssetName);
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row");

                RenderValueItem(builder, 8, "col-4 item", ADictionary["Asset Value"], " ", null, assetItem.AssetValue);
                RenderValueItem(builder, 9, "col-4 item", ADictionary["Depreciation Amount"], " ", null, assetItem.DepreciationAmount);

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "col-4 item");
                if (assetItem.Barcode != null)
                {
                    builder.OpenElement(12, "h4");
                    builder.AddContent(13, ADictionary["Barcode"]);
                    builder.AddContent(14, " ");
                    RenderValueSpan(builder, 15, null, assetItem.Barcode);
                    builder.CloseElement();
                }
                else if (canEdit)
                {
                    builder.OpenElement(16, "button");
                    builder.AddAttribute(17, "class", "blue-button");
                    builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GenerateAssetBarcode(assetItem)));
                    builder.AddContent(19, ADictionary["Generate Barcode"]);
                    builder.CloseElement();
                }
                if (canEdit)
                {
                    builder.OpenElement(20, "button");
                    builder.AddAttribute(21, "class", "blue-button");
                    builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Allocate(assetItem)));
                    builder.AddContent(23, ADictionary["Allocate"]);
                    builder.CloseElement();
                }
                builder.CloseElement();

                // With a null date the `?.` chain yields null, so the span renders empty instead
                // of throwing.
                RenderValueItem(builder, 24, "col-4 item", ADictionary["Start Dep. Date"], " ", null, assetItem.StartDepreciationDate?.GetDateTimeFormats('d')[0]);
                RenderValueItem(builder, 25, "col-4 item", ADictionary["Last Dep. Date"], " ", null, assetItem.LastDepreciationDate?.GetDateTimeFormats('d')[0]);

                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "col-4 item");
                builder.OpenElement(28, "h4");
                builder.AddContent(29, ADictionary["Qty"]);
                builder.AddContent(30, " ");
                RenderValueSpan(builder, 31, null, assetItem.Qty);
                builder.CloseElement();
                builder.OpenElement(32, "h4");
                builder.AddContent(33, ADictionary["Available Qty"]);
                builder.AddContent(34, " ");
                // This figure comes from the child record loaded with the master. AddPossision
                // only reloads AssetPossisions, so it stays the same until the master is loaded
                // again.
                builder.AddContent(35, assetItem.Qty - assetItem.PossesionQty);
                builder.AddMarkupContent(36, " <span style=\"color:#2699FB\"></span>");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A modal, draggable dialog attached to the element with id "target", with visibility
        /// bound two-way to allocateDialog. The input row renders only when AllowAddPossession is
        /// true; the possession grid always renders.
        /// </summary>
        private void RenderAllocateDialog(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "Target", "#target");
            builder.AddAttribute(2, "Width", "40%");
            builder.AddAttribute(3, "AllowDragging", true);
            builder.AddAttribute(4, "IsModal", true);
            builder.AddAttribute(5, "ShowCloseIcon", true);
            builder.AddAttribute(6, "Visible", allocateDialog);
            builder.AddAttribute(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => allocateDialog = visible));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                RenderDialogHeader(content, 0);
                if (AllowAddPossession)
                {
                    content.OpenElement(1, "div");
                    content.AddAttribute(2, "class", "row");

                    content.OpenElement(3, "div");
                    content.AddAttribute(4, "class", "col-6");
                    content.OpenComponent<SearchEmployee>(5);
                    content.AddAttribute(6, "EmployeeIdValue", assetPossision.PartnerId);
                    // The employee picker writes the chosen holder into the take draft, and
                    // AddPossision requires it to be set.
                    content.AddAttribute(7, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, partnerId => assetPossision.PartnerId = partnerId));
                    content.CloseComponent();
                    content.CloseElement();

                    content.OpenElement(8, "div");
                    content.AddAttribute(9, "class", "col-4");
                    content.OpenComponent<SfNumericTextBox<double>>(10);
                    content.AddAttribute(11, "Min", 0d);
                    content.AddAttribute(12, "Value", assetPossision.Qty);
                    content.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<double>(this, qty => assetPossision.Qty = qty));
                    content.AddAttribute(14, "ValueExpression", (Expression<Func<double>>)(() => assetPossision.Qty));
                    content.CloseComponent();
                    content.CloseElement();

                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "class", "col-1");
                    content.OpenElement(17, "span");
                    content.AddContent(18, "Qty :");
                    content.AddContent(19, ChoosenAsset?.Qty);
                    content.CloseElement();
                    content.CloseElement();

                    content.OpenElement(20, "div");
                    content.AddAttribute(21, "class", "col-1");
                    content.OpenElement(22, "span");
                    content.AddContent(23, "Available Qty :");
                    // The same formula AddPossision checks. ChoosenAsset?.Qty makes the whole sum
                    // nullable, so it shows nothing when no child is chosen.
                    content.AddContent(24, ChoosenAsset?.Qty
                        - AssetPossisions.Where(x => x.Mode == 1).Sum(x => x.Qty)
                        + AssetPossisions.Where(x => x.Mode == 2).Sum(x => x.Qty));
                    content.CloseElement();
                    content.CloseElement();

                    content.OpenElement(25, "div");
                    content.AddAttribute(26, "class", "col-1");
                    content.OpenComponent<SfButton>(27);
                    content.AddAttribute(28, "IsPrimary", true);
                    // Passes ChoosenAsset at click time, so the row is recorded for whichever
                    // child Allocate last opened.
                    content.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddPossision(ChoosenAsset)));
                    content.AddAttribute(30, "ChildContent", (RenderFragment)(label => label.AddContent(0, "+")));
                    content.CloseComponent();
                    content.CloseElement();

                    content.CloseElement();
                }
                content.OpenElement(31, "div");
                content.AddAttribute(32, "style", "padding-top: 1.5em;");
                content.OpenComponent<SfGrid<AssetPositionView>>(33);
                content.AddAttribute(34, "DataSource", AssetPossisions);
                content.AddAttribute(35, "EnableRtl", _languageHelper.IsRTL);
                content.AddAttribute(36, "ChildContent", (RenderFragment)RenderPossessionColumns);
                // The capture delivers an object, so it is cast; it runs on each render and keeps
                // AssetPossisionGrid pointing at the live grid.
                content.AddComponentReferenceCapture(37, grid => AssetPossisionGrid = (SfGrid<AssetPositionView>)grid);
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Holder, Qty and Date bind by field name to AssetPositionView properties; Mode and the
        /// button column use templates that cast each row to AssetPositionView.
        /// </summary>
        private void RenderPossessionColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumns>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(0);
                columns.AddAttribute(1, "HeaderText", ADictionary["Holder"]);
                columns.AddAttribute(2, "Field", "EmployeeName");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(3);
                columns.AddAttribute(4, "HeaderText", ADictionary["Qty"]);
                columns.AddAttribute(5, "Field", "Qty");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(6);
                columns.AddAttribute(7, "HeaderText", ADictionary["Date"]);
                columns.AddAttribute(8, "Field", "Date");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(9);
                columns.AddAttribute(10, "HeaderText", ADictionary["Mode"]);
                columns.AddAttribute(11, "Field", "Mode");
                columns.AddAttribute(12, "Template", (RenderFragment<object>)(context => cell =>
                {
                    cell.OpenElement(0, "span");
                    // Any mode other than 1 is labelled Return.
                    cell.AddContent(1, (context as AssetPositionView).Mode == 1 ? ADictionary["Take"] : ADictionary["Return"]);
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(13);
                columns.AddAttribute(14, "Template", (RenderFragment<object>)(context => cell =>
                {
                    AssetPositionView possision = context as AssetPositionView;
                    // Only take rows get the "-" button, which opens the return dialog with that
                    // row.
                    if (possision.Mode == 1)
                    {
                        cell.OpenComponent<SfButton>(0);
                        cell.AddAttribute(1, "IsPrimary", true);
                        cell.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenRetunDialog(possision)));
                        cell.AddAttribute(3, "ChildContent", (RenderFragment)(label => label.AddContent(0, "-")));
                        cell.CloseComponent();
                    }
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The return form has the same modal setup as the allocate dialog and is gated by
        /// AllowAddPossession, so after AllocateAll only its header shows.
        /// </summary>
        private void RenderReturnDialog(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "Target", "#target");
            builder.AddAttribute(2, "Width", "40%");
            builder.AddAttribute(3, "AllowDragging", true);
            builder.AddAttribute(4, "IsModal", true);
            builder.AddAttribute(5, "ShowCloseIcon", true);
            builder.AddAttribute(6, "Visible", OpenReturnDialog);
            builder.AddAttribute(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => OpenReturnDialog = visible));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                RenderDialogHeader(content, 0);
                if (AllowAddPossession)
                {
                    // Recomputed on every render from the loaded rows for the draft's holder:
                    // takes minus returns. Takes of 5 and 2 with a return of 3 give 4.
                    double maximumQty = AssetPossisions.Where(x => x.PartnerId == assetPossisionReturn.PartnerId && x.Mode == 1).Sum(x => x.Qty)
                        - AssetPossisions.Where(x => x.PartnerId == assetPossisionReturn.PartnerId && x.Mode == 2).Sum(x => x.Qty);

                    content.OpenElement(1, "div");
                    content.AddAttribute(2, "class", "row");

                    content.OpenElement(3, "div");
                    content.AddAttribute(4, "class", "col-6");
                    content.OpenComponent<SearchEmployee>(5);
                    // IsEditing false is passed so the picker is not offered for editing in this
                    // form, keeping the holder from the clicked row.
                    content.AddAttribute(6, "IsEditing", false);
                    content.AddAttribute(7, "EmployeeIdValue", assetPossisionReturn.PartnerId);
                    content.AddAttribute(8, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, partnerId => assetPossisionReturn.PartnerId = partnerId));
                    content.CloseComponent();
                    content.CloseElement();

                    content.OpenElement(9, "div");
                    content.AddAttribute(10, "class", "col-2");
                    content.OpenComponent<SfNumericTextBox<double>>(11);
                    content.AddAttribute(12, "Min", 0d);
                    content.AddAttribute(13, "Value", assetPossisionReturn.Qty);
                    content.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<double>(this, qty => assetPossisionReturn.Qty = qty));
                    content.AddAttribute(15, "ValueExpression", (Expression<Func<double>>)(() => assetPossisionReturn.Qty));
                    content.CloseComponent();
                    content.CloseElement();

                    content.OpenElement(16, "div");
                    content.AddAttribute(17, "class", "col-4");
                    content.OpenElement(18, "span");
                    content.AddContent(19, ADictionary["Qty User Have :"]);
                    content.AddContent(20, " ");
                    content.AddContent(21, maximumQty);
                    content.CloseElement();
                    content.CloseElement();

                    content.OpenElement(22, "div");
                    content.AddAttribute(23, "class", "col-1");
                    content.OpenComponent<SfButton>(24);
                    content.AddAttribute(25, "IsPrimary", true);
                    // The click passes this render's maximumQty, which AddPossisionReturn checks
                    // the quantity against.
                    content.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddPossisionReturn(maximumQty)));
                    content.AddAttribute(27, "ChildContent", (RenderFragment)(label => label.AddContent(0, ADictionary["Return"])));
                    content.CloseComponent();
                    content.CloseElement();

                    content.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared by both dialogs, so they carry the same translated "Possessions" title.
        /// </summary>
        private void RenderDialogHeader(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DialogTemplates>(0);
            builder.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, ADictionary["Possessions"])));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static and wrapped in a region, so callers can use it at any sequence number, including
        /// inside loops.
        /// </summary>
        private static void RenderLegend(RenderTreeBuilder builder, int sequence, string title)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "legend");
            builder.OpenElement(1, "h2");
            builder.AddContent(2, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a labelled value as an h4 holding the label, the separator and a value span.
        /// Passing the object[] straight on to RenderValueSpan's params hands over each value
        /// rather than the array as one item.
        /// </summary>
        private static void RenderValueItem(RenderTreeBuilder builder, int sequence, string itemClass, string label, string separator, string spanClass, params object[] values)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.OpenElement(2, "h4");
            builder.AddContent(3, label);
            builder.AddContent(4, separator);
            RenderValueSpan(builder, 5, spanClass, values);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The class attribute is added only when spanClass is not null; the colour style is always
        /// added. Values take sequences 3 + i, so three values use 3, 4 and 5, the same slots on
        /// every render.
        /// </summary>
        private static void RenderValueSpan(RenderTreeBuilder builder, int sequence, string spanClass, params object[] values)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            if (spanClass != null)
                builder.AddAttribute(1, "class", spanClass);
            builder.AddAttribute(2, "style", ValueColor);
            for (int i = 0; i < values.Length; i++)
                builder.AddContent(3 + i, values[i]);
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
