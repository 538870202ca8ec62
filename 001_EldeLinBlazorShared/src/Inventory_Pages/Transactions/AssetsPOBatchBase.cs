/*
 * Backs a Blazor page that creates, edits, approves, prints and copies asset documents of several
 * document types, with header fields and a Syncfusion batch-edit grid of detail lines.
 * OnInitializedAsync loads names, policies, currencies, locations and translations, then builds a
 * blank header or loads the one given by POId, and sets mode flags from DocumentTypeId and the
 * document status. The flags IsItSQ, IsQoutation, IsDeliveryOrder and IsInternal chosen there
 * steer line pricing, validation and saving later on. UI handlers change POHeader and its
 * DocumentDetails in place, and the Calculate methods keep each line's amount, discount and tax in
 * step. SaveBatchHandler validates and then creates or updates the document through the assets
 * document service, and Approve, UnApprove, retrieval and NewPOFromSQ build on it.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.Design;
using PricingType = EldeLin.Domain.InventoryQuavoto.Product.PricingType;



namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// DetailsGrid, currencies, UserLocations, CurrencyRate, Perms, _ToastService and the other
    /// members used here without a local declaration are inherited from CommonTransactionFunctions,
    /// typed to the asset header and detail views.
    /// </summary>
    public class AssetsPOBatchBase : CommonTransactionFunctions<AssetsDocumentHeaderView, AssetsDocumentDetailView>
    {
        /// <summary>
        /// Set true when the stock check in ValidateInsertedDetails finds a line asking for more
        /// than its PrevStock.
        /// </summary>
        public bool Defecit;
        /// <summary>
        /// True only for a delivery order whose header SourceType is 2; SaveBatchHandler then
        /// treats the source as a location and copies SourceLocationId into SupplierId.
        /// </summary>
        public bool IsInternal;
        public SfComboBox<int?, PriceGroups> PriceGroupCB;

        /// <summary>
        /// Id of the document to open; 0 makes OnInitializedAsync build a new blank header instead
        /// of loading one.
        /// </summary>
        [Parameter]
        public int POId { get; set; }
        /// <summary>
        /// While true the header has no stored record, so SaveBatchHandler creates it; after
        /// creation it is false and saves update. RetreiveData sets it back to true.
        /// </summary>
        [Parameter]
        public bool isNew { get; set; }

        [Inject]
        public IAssetsDocumentsService PurchaseOrderService { get; set; }
        [Inject]
        public ICurrencyService CurrencyService { get; set; }
        [Inject]
        public IAssetsGrnService GrnService { get; set; }
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        public IPriceGroupService PriceGroupService { get; set; }
        [Inject]
        public IUnitsOfMeasureService UnitsOfMeasureService { get; set; }
        [Inject]
        public HttpClientHelper httpClientHelper { get; set; }
        [Inject]
        SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public IPricingService PricingService { get; set; }
        /// <summary>
        /// Filled only for document types 20, 21 and 25 by CheckDocumentType.
        /// </summary>
        public List<PriceGroups> priceGroups { get; set; }
        public AssetsDocumentHeaderView POHeader { get; set; }
        public Currencies UserCurrency { get; set; }
        public IEnumerable<UnitOfMeasureDto> UnitOfMeasures { get; set; }
        /// <summary>
        /// Filled only for document type 20.
        /// </summary>
        public List<PricingType> PricingTypesList { get; set; }

        public bool IsQoutation { get; set; } = false;
        public bool IsDeliveryOrder { get; set; } = false;
        public bool IsEditingDetail { get; set; } = false;
        /// <summary>
        /// True for types 21 and 25; CalculateAmount then prices lines by Price, and
        /// ValidateInsertedDetails adds a stock check.
        /// </summary>
        public bool IsItSQ { get; set; } = false;
        /// <summary>
        /// Turned on by header and line changes, and off again after a successful save or a discard
        /// of a stored document.
        /// </summary>
        public bool ShowSaveButton { get; set; } = false;
        public bool IsApproved { get; set; } = false;
        public bool EnableDetailsEdit { get; set; } = false;
        /// <summary>
        /// Reference number typed into the retrieve box; RetreiveData does nothing while it is
        /// null.
        /// </summary>
        public string RetreiveReference { get; set; }
        public bool IsAllExactQty { get; set; }
        public SearchAssetsComponent SearchModal { get; set; }
        public AddProductReference AddProductReferenceComp { get; set; }

        public SearchSuppliers SearchSupplierCompRef { get; set; }
        public SearchCustomers SearchCustomerCompRef { get; set; }

        public bool IsEditing { get; set; } = true;
        public bool EnableHeaderEdit { get; set; } = true;
        public string DocumentName { get; set; } = "";
        /// <summary>
        /// Translation table filled from GrnService.GetDictionary(4) during initialization; until
        /// then it is empty and every lookup yields null.
        /// </summary>
        public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Looks the text up as a key and returns null, not the input text, when the key is
        /// missing.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PODictionary.GetValueOrDefault(Txt);
        }
        public string TranslateVariableTxt(string Txt)
        {
            return PODictionary.ReplaceAndTranslateTxt2(Txt);
        }

        /// <summary>
        /// Set true only at the end of a successful initialization, so an exception inside the try
        /// leaves it false.
        /// </summary>
        public bool RenderPage { get; set; } = false;
        /// <summary>
        /// Order matters here: the document type name and policies come first, the header must
        /// exist before CheckDocumentType runs, and the mode flags must be set before line values
        /// are recalculated.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await GetDocumentsNames();
            await GetPOPolicies();
            UnitOfMeasures = await UnitsOfMeasureService.GetUnits();
            // Keeps only units whose UnitCategoryId is 1.
            UnitOfMeasures = UnitOfMeasures.Where(x => x.UnitCategoryId == 1);
            try
            {
                // The three calls are started together and awaited one by one later, so their
                // requests can overlap.
                var CurrTask = CurrencyService.GetCurrencies();
                var UserLocationTask = UserLocationAccessService.GetUserLocations(false);
                var translateTask = GrnService.GetDictionary(4);

                currencies = (await CurrTask).ToList();

                // The company's main currency must be in the currency list; First throws otherwise
                // and the catch below shows the message, leaving RenderPage false.
                UserCurrency = currencies.First(x => x.Id == SharedAuthService.ActiveCompany.MainCurrencyId);

                UserLocations = (await UserLocationTask).ToList();

                // A new document starts with today's date, the first listed currency and the
                // user's default location, falling back to the first location when none is marked
                // default.
                if (POId == 0)
                {
                    POHeader = new AssetsDocumentHeaderView()
                    {
                        DocumentDate = DateTime.Now,
                        CurrencyId = currencies.First().Id,
                    };
                    isNew = true;
                    ChoosenCurrency = currencies.First();
                    POHeader.DocumentTypeId = DocumentTypeId;
                    POHeader.TargetLocationId = UserLocations.FirstOrDefault(x => x.IsDefault)?.LocationId ?? UserLocations.First().LocationId;
                    ChoosenLocation = UserLocations.First();
                }
                else
                {
                    // A stored document takes the rate of its own currency and copies it onto
                    // every line before recalculation; it opens with IsEditing off and detail
                    // editing on.
                    POHeader = await PurchaseOrderService.getSinglePOHeader(POId);
                    ChoosenCurrency = currencies.First(x => x.Id == POHeader.CurrencyId);
                    ChoosenLocation = UserLocations.First(x => x.LocationId == POHeader.TargetLocationId);
                    CurrencyRate = ChoosenCurrency.Rate;
                    POHeader.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
                    IsEditing = false;
                    EnableDetailsEdit = true;
                }
                NumberFormatString = GetFormatString(ChoosenCurrency.DecimalPlaces);
                UserCurrencyFormat = GetFormatString(UserCurrency.DecimalPlaces);
                // Runs after POHeader is set because type 4 reads its SourceType, and before
                // CalculateValues because IsItSQ decides whether amounts use Price or UnitCost.
                await CheckDocumentType();

                POHeader.DocumentDetails.ForEach(x => CalculateValues(x));


                PODictionary = await translateTask;
                await GetPermissions();
                // Comes after CheckDocumentType so an approved status turns editing off even when
                // the document type had just turned detail editing on.
                CheckDocumentStatus();
                RenderPage = true;
            }
            catch (Exception ex)
            {
                _ToastService.ShowError(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Loads the screen permissions matching DocumentTypeId into Perms, one screen code per
        /// listed type; any type not listed leaves Perms as it was.
        /// </summary>
        public async Task GetPermissions()
        {
            switch (DocumentTypeId)
            {
                case 1:
                    Perms = await authService.GetUserScreenPerms("PQR");
                    break;
                case 2:
                    Perms = await authService.GetUserScreenPerms("KZODT");
                    break;
                case 4:
                    Perms = await authService.GetUserScreenPerms("IDO");
                    break;
                case 21:
                    Perms = await authService.GetUserScreenPerms("SQOT");
                    break;
                case 25:
                    Perms = await authService.GetUserScreenPerms("LLHXC");
                    break;
                case 28:
                    Perms = await authService.GetUserScreenPerms("PPPO");
                    break;
                case 31:
                    Perms = await authService.GetUserScreenPerms("PRR");
                    break;
            }
        }

        /// <summary>
        /// Statuses 2, 3 and 21 lock the header and lines and mark the document approved; any other
        /// status only clears IsApproved and leaves the edit flags untouched.
        /// </summary>
        public void CheckDocumentStatus() //CheckingApproval
        {
            switch (POHeader.DocumentStatusId)
            {
                case 2:
                case 3:
                case 21:
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsEditing = false;
                    IsApproved = true;
                    break;
                default:
                    IsApproved = false;
                    break;
            }
        }



        /// <summary>
        /// Types 21 and 25 load price groups and use price-based lines with a stock check, type 20
        /// loads price groups and pricing types, types 1 and 31 are quotations with detail editing
        /// on, and type 4 is a delivery order, internal when SourceType is 2. Any other type only
        /// clears IsApproved.
        /// </summary>
        public async Task CheckDocumentType()
        {
            switch (DocumentTypeId)
            {
                case 21:
                case 25:
                    priceGroups = (await PriceGroupService.getPriceGroups()).ToList();
                    IsItSQ = true;
                    break;

                case 20:
                    priceGroups = (await PriceGroupService.getPriceGroups()).ToList();
                    PricingTypesList = (await PricingService.GetPricingTypes()).ToList();
                    break;
                case 1:
                case 31:
                    IsQoutation = true;
                    EnableDetailsEdit = true;
                    break;
                case 4:
                    if (POHeader.SourceType == 2)
                    {
                        IsInternal = true;
                    }
                    IsDeliveryOrder = true;
                    break;
                default:
                    IsApproved = false;
                    break;
            }
        }
        /// <summary>
        /// Only document type 25 shows the retrieve-by-reference box.
        /// </summary>
        public bool ShowRetrieveBox()
        {
            var DocumentTypesHavingRefBox = new List<byte>() { 25 };
            return DocumentTypesHavingRefBox.Contains(DocumentTypeId);
        }

        /// <summary>
        /// Returns false on any validation failure or failed save, leaving the document unsaved.
        /// Approve and UnApprove rely on this to roll back the status they set beforehand.
        /// </summary>
        public async Task<bool> SaveBatchHandler()
        {
            // When policy 14 was on at load, a representative must be chosen before anything else
            // is checked.
            if (RepresentitiveRequired)
            {
                if (POHeader.RepresentiveId == null)
                {
                    _ToastService.ShowWarning(TranslateTxt("Please choose representitive"));
                    return false;
                }
            }
            // A delivery order is always saved as type 4. For an internal one the source location
            // goes into SupplierId, so the check below compares the target location with the
            // source location.
            if (IsDeliveryOrder)
            {
                POHeader.DocumentTypeId = 4;
                if (IsInternal)
                {
                    POHeader.SupplierId = POHeader.SourceLocationId;
                    POHeader.SourceType = 2;
                }
                else
                {
                    POHeader.SourceType = 1;
                }
                if (POHeader.TargetLocationId == POHeader.SupplierId)    //To check that locations are not similar
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot choose same target and source location"));
                    return false;
                }
            }
            // Line validation and the duplicate check each show their own warning before this
            // method returns false.
            if (!await ValidateInsertedDetails())
            {
                return false;
            }
            if (await HasDuplicates())
            {
                return false;
            }
            // Any open cell edit is committed and closed; an exception from the grid here is
            // ignored so the save goes on.
            try
            {
                await DetailsGrid.EndEditAsync();
                await DetailsGrid.CloseEditAsync();
            }
            catch (Exception)
            {
            }
            if (POHeader.SupplierId == null)
            {
                _ToastService.ShowWarning(TranslateTxt("Please choose source first"));
                return false;
            }
            if (POHeader.DocumentDate == null)
            {
                _ToastService.ShowWarning(TranslateTxt("Please choose date first"));
                return false;
            }
            // A line without a product name, or an empty line list, blocks the save.
            if (POHeader.DocumentDetails.Any(x => x.ProductName == null) || POHeader.DocumentDetails.Count == 0)
            {
                _ToastService.ShowWarning(TranslateTxt("Please add products"));
                return false;
            }

            try
            {
                if (POHeader.SupplierId == null)
                {
                    throw new Exception(TranslateTxt("Please choose supplier"));
                }

                // The header returned by the service replaces POHeader so it carries the new Id;
                // clearing isNew sends later saves down the update path, and AfterAddNewEntry
                // receives that Id.
                if (isNew)
                {

                    POHeader = await PurchaseOrderService.CreatePurchaseOrderHeader(POHeader);
                    isNew = false;
                    StateHasChanged();
                    AfterAddNewEntry(POHeader.Id, false);
                }
                else
                {
                    await PurchaseOrderService.UpdatePOHeaderAndDetails(POHeader);
                }

            }
            catch (Exception refe)
            {
                _ToastService.ShowWarning(refe.Message);
                // The error is shown and false returned, so Approve and UnApprove roll back the
                // status they set.
                return false;
            }
            // After a good save the lines are recalculated so the grid shows values consistent
            // with what was stored.
            _ToastService.ShowSuccess(TranslateTxt("Document Saved"));
            ShowSaveButton = false;
            await DetailsGrid.CloseEditAsync();
            POHeader.DocumentDetails.ForEach(x => CalculateValues(x));
            return true;
        }

        /// <summary>
        /// Reads policy 4 to allow unapproving and policy 14 to require a representative. Each flag
        /// is only turned on here, never off.
        /// </summary>
        public async Task GetPOPolicies()
        {
            var unAprrovePolicy = await PolicyService.getSinglePolicy(4);
            var RepresentitivePolicy = await PolicyService.getSinglePolicy(14);

            if (unAprrovePolicy.PolicyValue)
            {
                AllowUnapprove = true;
            }
            if (RepresentitivePolicy.PolicyValue)
            {
                RepresentitiveRequired = true;
            }
        }

        /// <summary>
        /// Takes the name of the document type matching DocumentTypeId, or an empty string when
        /// that name is null; First throws when the type is missing from the list.
        /// </summary>
        public async Task GetDocumentsNames()
        {
            var DocTypes = (await PurchaseOrderService.getDocumentTypes()).ToList();
            DocumentName = DocTypes.First(x => x.Id == DocumentTypeId).DocumentName ?? "";

        }

        /// <summary>
        /// A new document is reset by refreshing the page. A stored one is reloaded from the
        /// service, given the current CurrencyRate on every line and recalculated, and the page
        /// leaves editing with the save button hidden.
        /// </summary>
        public async Task Discard()
        {
            if (isNew)
            {
                RefreshPage();
            }
            else
            {
                POHeader = await PurchaseOrderService.getSinglePOHeader(POHeader.Id);
                POHeader.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
                POHeader.DocumentDetails.ForEach(x => CalculateValues(x));
                ShowSaveButton = false;
                IsEditing = false;

            }
        }

        /// <summary>
        /// Status 1 opens the draft report route; every other status opens the regular report for
        /// the same Id.
        /// </summary>
        public void Print()
        {
            if (POHeader.DocumentStatusId == 1)     //working on the draft report
            {
                NavigationManager.NavigateTo("/PO/" + POHeader.Id + "/Draft", false);
            }
            else
            {
                NavigationManager.NavigateTo("/PO/" + POHeader.Id, false);
            }

        }
        /// <summary>
        /// Status 2 is set before saving so it is stored with the document. If validation or the
        /// save fails it goes back to 1.
        /// </summary>
        public async Task Approve()
        {
            POHeader.DocumentStatusId = 2;
            if (await SaveBatchHandler())
            {
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
                IsApproved = true;
                StateHasChanged();
            }
            else
            {
                POHeader.DocumentStatusId = 1;
            }
        }

        /// <summary>
        /// Mirrors Approve: the status goes to 1 before saving and back to 2 if the save returns
        /// false; on success header and lines become editable again.
        /// </summary>
        public async Task UnApprove()
        {
            POHeader.DocumentStatusId = 1;
            if (await SaveBatchHandler())
            {
                EnableDetailsEdit = true;
                EnableHeaderEdit = true;
                IsApproved = false;
                StateHasChanged();
            }
            else
            {
                POHeader.DocumentStatusId = 2;
            }

        }

        /// <summary>
        /// Row picked for the product search; SaveSearchedProduct fills this same row, so
        /// ShowProductSearchModel must run first.
        /// </summary>
        public AssetsDocumentDetailView PODetailToEdit;

        public void ShowProductSearchModel(AssetsDocumentDetailView PODetail)
        {
            PODetailToEdit = PODetail;
            SearchModal.Open();

        }

        /// <summary>
        /// Copies the chosen asset's code into the remembered row, fills it from the server, then
        /// opens that row's Qty cell for editing so a quantity can be typed next.
        /// </summary>
        public async Task SaveSearchedProduct(AssetMasterListView SelectedProduct)
        {

            PODetailToEdit.ProductCode = SelectedProduct.AssetCode;
            await AutoFill(PODetailToEdit);

            var indexOfrow = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
            await DetailsGrid.EditCellAsync(indexOfrow, "Qty");
        }
        /// <summary>
        /// Returns the row's grid index plus one, so the first row shows 1.
        /// </summary>
        public async Task<double> GetRowCounter(Guid Id)
        {
            return await DetailsGrid.GetRowIndexByPrimaryKeyAsync(Id) + 1;
        }

        /// <summary>
        /// Looks up assets by the row's ProductCode through the helper API. No match clears the
        /// row's quantity, cost, discount, tax, amount and product fields and warns; a match fills
        /// the row from the first result. Either way the row is written back with SetRowDataAsync,
        /// and any exception becomes an error toast instead of being thrown.
        /// </summary>
        public async Task AutoFill(AssetsDocumentDetailView PODetail)
        {
            try
            {
                var Assets = await httpClientHelper.Get<IEnumerable<AssetMasterView>>("api/Helper/SearchAssets?AssetCode=" + PODetail.ProductCode);
                if (Assets.Count() == 0)
                {
                    PODetail.Qty = 0;
                    PODetail.UnitCost = 0;
                    PODetail.TaxAmount = 0;
                    PODetail.DiscountAmount = 0;
                    PODetail.Amount = 0;
                    PODetail.FreeOfCost = 0;
                    PODetail.ProductName = null;
                    PODetail.Products = null;
                    PODetail.ProductCode = null;
                    PODetail.HasProduct = false;
                    _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                    return;

                }
                else
                {
                    AssetMasterView Product = Assets.First();
                    PODetail.UnitCost = 0;
                    // Previous price and stock are read for the header's current target location.
                    PODetail.PrevPrice = await GrnService.GetLatestProductPriceInBase(Product.Id, POHeader.TargetLocationId, 1, decimal.One);
                    PODetail.PrevStock = await GrnService.getOldStock(Product.Id, POHeader.TargetLocationId);
                    PODetail.ProductId = Product.Id;
                    PODetail.ProductName = Product.AssetMasterName;
                    PODetail.Products = new AssetMasterView();
                    PODetail.Products.Id = Product.Id;
                    // UnitOfMeasuresId is set to 0 on every filled line, so HasDuplicates reports
                    // any two lines holding the same product.
                    PODetail.UnitOfMeasuresId = 0;
                    // For types 21 and 25 the cost comes from the latest stock detail at the
                    // target location; with no such record the cost stays 0 and an error is shown,
                    // and that line then fails the UnitCost above zero rule in
                    // ValidateInsertedDetails.
                    if (POHeader.DocumentTypeId == 21 || POHeader.DocumentTypeId == 25)
                    {
                        PODetail.UnitCost = 0;
                        var LatestProduct = await GrnService.GetLatestStockDetail(Product.Id, POHeader.TargetLocationId);
                        if (LatestProduct != null)
                        {
                            PODetail.UnitCost = LatestProduct.LandingCost ?? 0;
                        }
                        else
                        {
                            _ToastService.ShowError(TranslateTxt("Product Have no Cost recorded in this location"));
                        }

                    }
                    // Every product whose PurchaseTaxId is not 35 gets a 10 percent tax rate;
                    // otherwise TaxPercentage keeps the row's existing value.
                    if (Product.PurchaseTaxId != 35)
                    {
                        PODetail.TaxPercentage = 10;
                    }
                    PODetail.CurrencyRate = CurrencyRate;
                    PODetail.HasProduct = true;




                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                }
            }
            catch (Exception e)
            {
                _ToastService.ShowError(e.Message);
            }
        }

        /// <summary>
        /// Type 1 keeps the quantity, type 2 divides by the ratio and type 3 multiplies: 12 base
        /// units with ratio 6 give 2 under type 2 and 72 under type 3. A zero ratio under type 2,
        /// or any other type, gives 0; a null quantity otherwise stays null.
        /// </summary>
        public double? ConvertFromBaseToUnit(double? qty, byte unitTypeId, decimal unitRatio)
        {
            switch (unitTypeId)
            {
                case 1:
                    return qty;
                case 2:
                    return unitRatio == 0 ? 0 : qty / (double?)unitRatio;
                case 3:
                    return qty * (double?)unitRatio;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Works the other way round for prices: type 2 multiplies by the ratio and type 3 divides,
        /// so a price of 5 with ratio 6 becomes 30 under type 2. A zero ratio under type 3, or any
        /// other type, gives 0.
        /// </summary>
        public double? ConvertPrice(double? qty, byte unitTypeId, decimal unitRatio)
        {
            switch (unitTypeId)
            {
                case 1:
                    return qty;
                case 2:
                    return qty * (double?)unitRatio;
                case 3:
                    return unitRatio == 0 ? 0 : qty / (double?)unitRatio;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Runs before the grid adds a batch row and only turns IsEditing off; the add itself goes
        /// ahead.
        /// </summary>
        public void CheckHeaderFields(BeforeBatchAddArgs<AssetsDocumentDetailView> args)
        {
            IsEditing = false;
        }

        /// <summary>
        /// The flag passed in decides whether lines can be edited, and any supplier change shows
        /// the save button.
        /// </summary>
        public void SupplierChanged(bool arg)
        {

            EnableDetailsEdit = arg;
            ShowSaveButton = true;
        }

        /// <summary>
        /// Removes the row from POHeader.DocumentDetails as well, so the next save no longer holds
        /// it, then refreshes the grid.
        /// </summary>
        public async void RowDeleted(BeforeBatchDeleteArgs<AssetsDocumentDetailView> args)
        {

            POHeader.DocumentDetails.Remove(args.RowData);
            ShowSaveButton = true;
            await DetailsGrid.Refresh();
        }

        /// <summary>
        /// Adds a line through the inherited grid helper and shows the save button.
        /// </summary>
        public async Task AddNewDetail()
        {
            await AddNewDetailToGrid();
            ShowSaveButton = true;
        }

        /// <summary>
        /// Only the command column titled Add Detail reacts; it adds a grid record and commits it
        /// at once.
        /// </summary>
        public async Task CommandClicked(CommandClickEventArgs<AssetsDocumentDetailView> args)
        {
            if (args.CommandColumn.Title == "Add Detail")
            {
                await DetailsGrid.AddRecordAsync();
                await DetailsGrid.EndEditAsync();
            }
        }

        public SfNumericTextBox<double> QtyRef { get; set; }

        #region On Change Handlers

        /// <summary>
        /// In a delivery order, picking the current source location, or picking any location while
        /// no source is set (SourceLocationId 0), warns and turns saving and line editing off
        /// again.
        /// </summary>
        public void changesInLocation(Syncfusion.Blazor.DropDowns.SelectEventArgs<UserLocationAccessView> args)
        {
            ChoosenLocation = args.ItemData;

            ShowSaveButton = true;
            EnableDetailsEdit = true;
            if (IsDeliveryOrder)
            {
                if (POHeader.SourceLocationId == args.ItemData.LocationId || POHeader.SourceLocationId == 0)
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot choose same target and source location"));
                    ShowSaveButton = false;
                    EnableDetailsEdit = false;
                }
            }
        }

        /// <summary>
        /// A header discount change shows the save button and commits the grid edit so line values
        /// take it in.
        /// </summary>
        public async Task HeaderDisAmountCHange()
        {
            ShowSaveButton = true;
            await DetailsGrid.EndEditAsync();
            await DetailsGrid.EndEditAsync();
        }

        /// <summary>
        /// True hides the Discount column and clears each line's discount amount; false clears each
        /// line's discount amount and percentage and the header percent; null only clears the
        /// header percent. Each case shows the save button and ends the grid edit.
        /// </summary>
        public void DiscountTypeChanged(ChangeArgs<bool?> args)
        {
            if (args.Value == true)
            {
                DetailsGrid.HideColumnsAsync(new string[] { "Discount" }, "HeaderText");

                POHeader.DocumentDetails.ForEach(x => x.DiscountAmount = 0);
            }
            else if (args.Value == false)
            {
                POHeader.DocumentDetails.ForEach(x => x.DiscountAmount = 0);
                POHeader.DocumentDetails.ForEach(x => x.DiscountPercentage = 0);
                POHeader.DiscountPercent = 0;

            }
            else
            {
                POHeader.DiscountPercent = 0;
            }
            ShowSaveButton = true;
            DetailsGrid.EndEditAsync();
        }


        /// <summary>
        /// Only refreshes the grid and shows the save button; line tax values are not recalculated
        /// here.
        /// </summary>
        public async Task TaxTypeChoose(Syncfusion.Blazor.Buttons.ChangeArgs<byte?> args)
        {
            await DetailsGrid.Refresh();
            ShowSaveButton = true;
        }

        /// <summary>
        /// Changing the source type clears the supplier and the source location, and keeps saving
        /// and line editing off until a new source is picked.
        /// </summary>
        public async Task SourceTypeChoose()
        {
            POHeader.SupplierId = null;
            POHeader.SourceLocationId = 0;
            ShowSaveButton = false;
            EnableDetailsEdit = false;
            await DetailsGrid.EndEditAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Moves the header to the chosen currency, taking its rate and decimal places, and
        /// rebuilds the number format from them.
        /// </summary>
        public void ChangeInCurrency(Currencies args)
        {
            POHeader.CurrencyId = args.Id;
            ChoosenCurrency = args;
            CurrencyRate = ChoosenCurrency.Rate;
            POHeader.DecimalPlaces = args.DecimalPlaces;
            NumberFormatString = GetFormatString(args.DecimalPlaces);
        }
        /// <summary>
        /// Commits the grid edit, then checks POHeader.DocumentDetails and stops at the first bad
        /// line with a warning. Quotations and delivery orders only need no negative quantity;
        /// every other type, types 21 and 25 included after their stock check, needs a product
        /// code, quantity and unit cost above zero, free quantity within the quantity, discount
        /// within the amount and no negative discount percent, free quantity or tax percent.
        /// </summary>
        public async Task<bool> ValidateInsertedDetails()
        {
            var BatchChangesDetail = await DetailsGrid.GetBatchChangesAsync();
            var AddedRecords = BatchChangesDetail.AddedRecords;    //the records that had been added
            var UpdatedRecords = BatchChangesDetail.ChangedRecords;
            if (IsItSQ)
            {
                await DetailsGrid.EndEditAsync();
                foreach (var productdetail in POHeader.DocumentDetails)
                {
                    // Qty 8 against PrevStock 5 fails at that row; a line with no PrevStock value
                    // is not flagged, since a comparison with null is false.
                    if (productdetail.Qty > productdetail.PrevStock)
                    {
                        _ToastService.ShowError(TranslateVariableTxt($"There is no enough stock quantity at row: [{productdetail.LineNumber}]"));
                        Defecit = true;
                        return false;
                    }
                }
            }
            if (IsQoutation || IsDeliveryOrder)
            {
                await DetailsGrid.EndEditAsync();
                foreach (var productdetail in POHeader.DocumentDetails)
                {
                    if (productdetail.Qty < 0)
                    {
                        _ToastService.ShowWarning(TranslateVariableTxt("Please check value of ({" + TranslateTxt("Qty") + "}) at line ({" + productdetail.LineNumber + "})."));
                        return false;
                    }
                }
                return true;
            }
            else
            {
                await DetailsGrid.EndEditAsync();
                foreach (var productdetail in POHeader.DocumentDetails)
                {
                    // A line with Qty 5, UnitCost 20 and FreeOfCost 6 fails, because the free
                    // quantity is above the quantity.
                    if (productdetail.ProductCode != null && productdetail.Qty > 0 && productdetail.UnitCost > 0)
                    {
                        if (!(productdetail.Qty < productdetail.FreeOfCost || productdetail.Amount < productdetail.DiscountAmount || productdetail.DiscountPercentage < 0 || productdetail.FreeOfCost < 0 || productdetail.TaxPercentage < 0))
                        {
                            continue;
                        }

                    }
                    _ToastService.ShowWarning(TranslateTxt("Check inserted values at line:") + $" {productdetail.LineNumber}");
                    return false;
                }

                return true;
            }
        }

        public async Task<bool> HasDuplicates()
        {
            await DetailsGrid.EndEditAsync();
            var duplicateEntries = POHeader.DocumentDetails
                .GroupBy(c => (c.ProductId, c.UnitOfMeasuresId))
                .Where(g => g.Skip(1).Any())
                .SelectMany(c => c).ToList();
            if (duplicateEntries.Count() > 0)
            {
                var LinesNumbers = string.Join(",", duplicateEntries.Select(x => x.LineNumber));
                _ToastService.ShowWarning(TranslateTxt("A product cannot have more than one entry with the same product unit. Please review lines") + " " + LinesNumbers);
                return true;
            }
            return false;

        }
        #region RetreiveFunctions

        /// <summary>
        /// Sets the reference and runs the same retrieval as the retrieve box.
        /// </summary>
        public async Task ReRetrieveData(string refNumber)
        {
            RetreiveReference = refNumber;
            await RetreiveData();
        }

        public async Task RetreiveData()
        {
            if (RetreiveReference == null)
            {
                return;
            }
            try
            {
                var res = await PurchaseOrderService.getDocumentByRefNumber(RetreiveReference, false);
                // A document is refused when none is found, its target location is not among the
                // user's locations, its status is 1 or 21, or its type is 28.
                if (res == null || UserLocations.Any(x => x.LocationId == res.TargetLocationId) == false || res.DocumentStatusId == 1 || res.DocumentTypeId == 28 || res.DocumentStatusId == 21)
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                    return;
                }

                // The source document is turned into a new draft of this page's type. Clearing the
                // header and line Ids and marking the page new makes the next save create new
                // records, and the source's reference is kept as DocumentRefNumber.
                POHeader = res;
                POHeader.Id = 0;
                isNew = true;
                POHeader.ReferenceNumber = null;
                POHeader.DocumentStatusId = 1;
                POHeader.DocumentDate = DateTime.Now;
                POHeader.DocumentDetails.ForEach(x => x.Id = 0);
                POHeader.DocumentTypeId = DocumentTypeId;
                POHeader.DocumentRefNumber = RetreiveReference;
                POHeader.DocumentDetails.ForEach(x => CalculateValues(x));
                _ToastService.ShowSuccess(TranslateTxt("Document retrieved successfully"));
                ShowSaveButton = true;
                // The retrieved lines stay locked for editing while the save button is shown.
                EnableDetailsEdit = false;
                IsEditing = false;
            }
            catch (Exception)
            {

                // Exceptions from the lookup pass on to the caller unchanged, without a toast.
                throw;
            }
        }

        #endregion


        public void ChangeInPOTerms()
        {
            ShowSaveButton = true;
        }
        /// <summary>
        /// Keeps the currently chosen currency on the header and takes its rate; nothing from the
        /// supplier is read.
        /// </summary>
        public void SupplierChosen(SearchSuppliers.SupplierDTO supplierDTO)
        {
            POHeader.CurrencyId = ChoosenCurrency.Id;
            POHeader.CurrencyName = ChoosenCurrency.CurrencyName;
            CurrencyRate = ChoosenCurrency.Rate;
        }

        /// <summary>
        /// Switches to the customer's currency, which must be in the currency list or First throws,
        /// and takes the customer's price list as the header price group only when one is set.
        /// </summary>
        public void CustomerChosen(SearchCustomers.CustomerDTO supplierDTO)
        {
            ChoosenCurrency = currencies.First(x => x.Id == supplierDTO.CurrencyId);
            POHeader.CurrencyId = ChoosenCurrency.Id;
            POHeader.CurrencyName = ChoosenCurrency.CurrencyName;
            CurrencyRate = ChoosenCurrency.Rate;
            if (supplierDTO.PriceListId != null)
            {
                POHeader.PriceGroupId = supplierDTO.PriceListId;
            }
        }

        /// <summary>
        /// Fills NewDetailWithRef from the new reference, so that field must already point at a
        /// grid row, then closes the grid edit.
        /// </summary>
        public async Task NewProRefAdded(string proRef)
        {

            NewDetailWithRef.ProductCode = proRef;
            await AutoFill(NewDetailWithRef);

            await DetailsGrid.CloseEditAsync();
        }

        public AssetsDocumentDetailView NewDetailWithRef;

        /// <summary>
        /// Rounds both inputs to two decimals and returns profit as a percent of cost, again
        /// rounded to two decimals. Profit 25.004 on cost 100 gives 25; a cost that rounds to 0
        /// gives 0.
        /// </summary>
        public double CalculateProfitPercentage(double profit, double cost)
        {
            profit = Math.Round(profit, 2);
            cost = Math.Round(cost, 2);
            if (cost > 0 || cost < 0)
            {
                return Math.Round(cost == 0 ? 0 : (profit / cost) * 100, 2);
            }
            return 0;
        }

        #endregion

        #region Open PO

        /// <summary>
        /// Creates a type 31 document with supplier 1, then copies the lines with each Qty reduced
        /// by its own PrevStock (none counts as 0), so a line can end up with zero or negative
        /// quantity. The copies get the new Id and header; the current document's lines stay as
        /// they are.
        /// </summary>
        public async Task NewPOFromSQ()
        {
            var NewPOHeader = new AssetsDocumentHeaderView();
            NewPOHeader.DocumentTypeId = 31;
            NewPOHeader.TargetLocationId = POHeader.TargetLocationId;
            NewPOHeader.SupplierId = 1;
            NewPOHeader.CurrencyId = POHeader.CurrencyId;
            NewPOHeader.DocumentRefNumber = POHeader.ReferenceNumber;
            NewPOHeader.DocumentDate = DateTime.Now;
            NewPOHeader = await PurchaseOrderService.CreatePurchaseOrderHeader(NewPOHeader);
            foreach (var detail in POHeader.DocumentDetails)
            {
                // Each line is copied through a JSON round trip, so the copies are separate
                // objects that can be changed below.
                NewPOHeader.DocumentDetails.Add(JsonConvert.DeserializeObject<AssetsDocumentDetailView>(JsonConvert.SerializeObject(detail)));
            }
            foreach (var detail in NewPOHeader.DocumentDetails)
            {
                detail.Id = 0;
                detail.DocumentHeaderId = NewPOHeader.Id;
                // Qty 10 with PrevStock 4 gives 6, and Qty 3 with PrevStock 4 gives -1.
                detail.Qty = detail.Qty - (detail.PrevStock ?? 0);
            }
            // This second call stores the copied lines under the new header, then the page moves
            // to that document.
            NewPOHeader = await PurchaseOrderService.UpdatePOHeaderAndDetails(NewPOHeader);
            NavigationManager.NavigateTo("/PurchaseOrders/" + NewPOHeader.Id, false);
        }

        #endregion

        /// <summary>
        /// The discount percent is derived from the discount amount and the amount is then rebuilt
        /// from the percent, so amount 200 with discount 20 gives 10 percent and 20 again; an
        /// amount of 0 gives 0 for both.
        /// </summary>
        public void CalculateValues(AssetsDocumentDetailView detail)
        {
            CalculateAmount(detail);
            detail.DiscountPercentage = detail.Amount is null || detail.Amount == 0 ? 0 : (detail.DiscountAmount / detail.Amount) * 100;
            detail.DiscountAmount = detail.DiscountPercentage is null ? 0 : (detail.Amount * detail.DiscountPercentage) / 100;
            // Tax inclusive: the percent is read back from the tax inside the discounted amount,
            // then the tax is rebuilt from it. Amount 110 with no discount and tax 10 leaves 100,
            // so 10 percent, and 110 - 110/1.1 gives tax 10 again. When TaxPart is 0, as when
            // amount and tax are both 0, the stored percent is kept.
            if (POHeader.TaxType==1)
            {
                var TaxableAmount = detail.Amount - detail.DiscountAmount;
                var TaxPart = TaxableAmount - detail.TaxAmount;
                if (TaxPart != 0)
                {
                    detail.TaxPercentage = ((TaxableAmount / TaxPart) - 1) * 100;
                }
                else
                {
                    detail.TaxPercentage = detail.TaxPercentage;
                }

                var TaxPercent = ((detail.TaxPercentage / 100) + 1);
                if (TaxPercent != 0)
                {
                    detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / (TaxPercent));
                }
                else
                {
                    detail.TaxAmount = 0;
                }
            }
            else if (POHeader.TaxType == 2)
            {
                // Tax exclusive: the percent is the tax amount over the discounted amount, kept as
                // stored when the amount is not positive or the discounted amount is 0; amount 100
                // with no discount and tax 15 gives 15 percent and tax 15.
                detail.TaxPercentage = detail.Amount > 0 && detail.Amount - (detail.DiscountAmount ?? 0) != 0 ? (detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0))) * 100 : detail.TaxPercentage;
                detail.TaxAmount = (detail.TaxPercentage * (detail.Amount - detail.DiscountAmount)) / 100;
            }

        }
        /// <summary>
        /// Keeps TaxPercentage fixed and derives the tax amount from it and the current discount
        /// amount. Inclusive: amount 220 at 10 percent gives 220 - 220/1.1 = 20. Exclusive: 10
        /// percent of 200 gives 20, and a null percent gives 0.
        /// </summary>
        public void CalculateTaxAmount(AssetsDocumentDetailView detail)
        {
            CalculateAmount(detail);
            if (POHeader.TaxType == 1) //  TAX INCLUSIVE
            {
                var TaxPercent = ((detail.TaxPercentage / 100) + 1);
                if (TaxPercent != 0)
                {
                    detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / (TaxPercent));
                }
                else
                {
                    detail.TaxAmount = 0;
                }
                
            }
            else if (POHeader.TaxType == 2) // TAX EXCLUSIVE
            {
                detail.TaxAmount = detail.TaxPercentage is null ? 0 : ((detail.TaxPercentage * (detail.Amount - (detail.DiscountAmount ?? 0))) / 100);
            }
        }
        /// <summary>
        /// Keeps the discount percent fixed and derives the amount from it: 5 percent of an amount
        /// of 300 gives 15, and a null percent gives 0.
        /// </summary>
        public void CalculateDiscountAmount(AssetsDocumentDetailView detail)
        {

            CalculateAmount(detail);
            detail.DiscountAmount = detail.DiscountPercentage is null ? 0 : ((detail.Amount) * (detail.DiscountPercentage) / 100);
        }

        /// <summary>
        /// Types 21 and 25 price lines by Price, all others by UnitCost, so IsItSQ must be set
        /// before any calculation runs.
        /// </summary>
        public void CalculateAmount(AssetsDocumentDetailView detail)
        {
            if (IsItSQ)
            {
                detail.Amount = detail.Price * detail.Qty;
            }
            else
            {
                detail.Amount = detail.UnitCost * detail.Qty;
            }
        }
        /// <summary>
        /// Marks cells of the Price column: a price below the line's unit cost gets the
        /// price-warning class, any other price gets price-ok.
        /// </summary>
        public void CustomizeCell(QueryCellInfoEventArgs<AssetsDocumentDetailView> args)
        {
            if (args.Column.Field == "Price")
            {
                if (args.Data.Price < args.Data.UnitCost)
                {
                    args.Cell.AddClass(new string[] { "price-warning", "price-warning:hover" });
                }
                else
                {
                    args.Cell.AddClass(new string[] { "price-ok", "price-ok:hover" });
                }
            }
        }
    }
}
