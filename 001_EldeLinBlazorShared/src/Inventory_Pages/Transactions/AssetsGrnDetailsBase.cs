/*
 * Drives a Blazor page that edits an asset goods-received style document: a header plus detail
 * rows held in GrnHeader.StockDetails and shown in the batch-edit DetailsGrid. On init the page
 * loads lookups, policies and permissions, then either starts a blank header (POId 0) or loads an
 * existing one, and sets its edit and approval flags from the caller, the status and the user's
 * permissions. Every save goes through SaveBatchHandler, which validates, flushes grid edits,
 * creates or updates through GrnService and reloads the header; Post and UnPost change the status
 * around that save. A header can also be filled from another document by reference number, and the
 * Check* methods decide which actions appear from the status, the flags and Perms.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Grid, currency, location, permission, policy and toast members used here but not declared
    /// here, such as DetailsGrid, Perms, CurrencyRate, ChoosenCurrency, UserLocations and
    /// DocumentTypeId, come from CommonTransactionFunctions.
    /// </summary>
    public class AssetsGrnDetailsBase : CommonTransactionFunctions<AssetsGrnHeader, AssetsGrnDetail>
    {
        /// <summary>
        /// When this is 2, OnInitializedAsync turns off header and detail editing whatever the
        /// status; the default is 1.
        /// </summary>
        [Parameter] public int CallerId { get; set; } = 1;
        /// <summary>
        /// 0 starts a new blank document. Any other value is the header id loaded on init and
        /// loaded again after DeleteHeader.
        /// </summary>
        [Parameter] public int POId { get; set; }
        /// <summary>
        /// Set to true on init when POId is 0 and cleared after the first successful create. It
        /// chooses create over update in SaveBatchHandler and hides the post, unpost and delete
        /// actions while true.
        /// </summary>
        [Parameter] public bool isNew { get; set; }
        [Parameter] public bool IsReturn { get; set; }
        [Inject] public IAssetsDocumentsService PurchaseOrderService { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public IAssetsGrnService GrnService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public IPriceGroupService PriceGroupService { get; set; }
        [Inject] public IUnitsOfMeasureService UnitsOfMeasureService { get; set; }
        /// <summary>
        /// Text lookup loaded on init from GrnService.GetDictionary(4). TranslateTxt reads it for
        /// user messages.
        /// </summary>
        public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();

        public string TranslateTxt(string Txt)
        {

            return DictionaryExtension.GetValueOrDefault(PODictionary, Txt);
        }
        /// <summary>
        /// ShouldRender returns this value. UnPost sets it to false while its save runs and
        /// restores it in a finally block.
        /// </summary>
        public bool ShouldRenderPage { get; set; } = true;
        public double? DiscountPercentageFromAmount { get; set; }
        public AssetsGrnHeader GrnHeader { get; set; } = new AssetsGrnHeader();
        public List<PriceGroups> priceGroups { get; set; } = new List<PriceGroups>();
        public Currencies UserCurrency { get; set; } = new Currencies();
        /// <summary>
        /// Dirty flag. Most edit handlers set it and a successful save or Discard clears it. While
        /// it is true, Post, UnPost, Delete and Sales Return stay hidden, so the user has to save
        /// first.
        /// </summary>
        public bool IsChangesHappend { get; set; }
        /// <summary>
        /// True once the document is locked: status 8 or 21, after a successful Post, or when the
        /// user lacks EDIT permission.
        /// </summary>
        public bool IsApproved { get; set; }
        public bool IsEditing { get; set; } = true;
        public bool EnableHeaderEdit { get; set; } = true;
        public bool EnableDetailsEdit { get; set; }
        public bool IsRetrieved { get; set; }
        public bool RenderAll { get; set; }
        public bool ReturnRetrieved { get; set; }
        public bool AllowDeleting { get; set; }
        /// <summary>
        /// Input for RetrieveData and ReteriveGrn. When it is null, both methods return at once
        /// without a message.
        /// </summary>
        public string? RetrieveReferenceNumber { get; set; }

        public IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM.UnitOfMeasureDto> UnitOfMeasures { get; set; }

        /// <summary>
        /// The row that a search modal was opened for. SaveSearchedProduct and
        /// SaveSearchedAssetChild write into this row, so it has to be set before the modal is
        /// shown.
        /// </summary>
        public AssetsGrnDetail PODetailToEdit = new AssetsGrnDetail();
        public AssetsProductHistoryComponent<ProductForSearch> ProductHistoryModal { get; set; }
        public AdditionalCostsComponent AdditionalCostsComponent { get; set; }
        public SearchAssetsComponent SearchModal { get; set; }
        //Assets Child 
        public SearchAssetChildsComponent AssetChildSearchModal { get; set; }

        protected override bool ShouldRender()
        {
            return ShouldRenderPage;
        }

        /// <summary>
        /// The order matters. Currencies and user locations have to be loaded before the
        /// new-or-existing branch, because both branches read them. Permissions have to be loaded
        /// before CheckDocumentStatus, which reads Perms. Any exception becomes a warning toast and
        /// leaves RenderAll false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {

                PODictionary = await GrnService.GetDictionary(4);
                UnitOfMeasures = await UnitsOfMeasureService.GetUnits();
                UnitOfMeasures = UnitOfMeasures.Where((x) => x.UnitCategoryId == 1);

                await GetPolicies();

                ObservableCollection<Currencies> f = await CurrencyService.GetCurrencies();
                currencies = f.ToList();
                // Uses the active company's main currency, or the first currency when that one is
                // not in the list. On an empty list First throws, and the catch below shows the
                // error.
                UserCurrency = currencies.FirstOrDefault((x) => x.Id == SharedAuthService.ActiveCompany.MainCurrencyId) ?? currencies.First();
                if (DocumentTypeId == 27 || DocumentTypeId == 30)
                {
                    priceGroups = (await PriceGroupService.getPriceGroups()).ToList();
                }
                UserLocations = (await UserLocationAccessService.GetUserLocations()).ToList();
                // New document: today's date, the user currency and rate, the page's document
                // type, and the location marked IsDefault or else the first one. With no user
                // locations, reading LocationId throws and the catch turns this into a toast.
                if (POId == 0)
                {
                    isNew = true;
                    GrnHeader = new AssetsGrnHeader();
                    GrnHeader.DocumentDate = DateTime.Now;
                    GrnHeader.CurrencyId = UserCurrency.Id;
                    ChoosenCurrency = UserCurrency;
                    GrnHeader.DocumentTypeId = DocumentTypeId;
                    ChoosenLocation = UserLocations.FirstOrDefault();
                    GrnHeader.TargetLocationId = (UserLocations.FirstOrDefault((x) => x.IsDefault) ?? UserLocations.FirstOrDefault()).LocationId;
                }
                else
                {
                    // Existing document: the currency comes from the header's CurrencyId.
                    // CurrencyRate is taken from that currency's Rate and copied onto every row
                    // before the values are recomputed below.
                    GrnHeader = await GrnService.getSingleGrnHeader(POId);
                    ChoosenCurrency = currencies.FirstOrDefault((x) => x.Id == GrnHeader.CurrencyId);
                    CurrencyRate = ChoosenCurrency.Rate;
                    ChoosenLocation = UserLocations.FirstOrDefault((x) => x.LocationId == GrnHeader.TargetLocationId);
                    GrnHeader.StockDetails.ForEach((x) => { x.CurrencyRate = CurrencyRate; });
                    IsEditing = false;
                    EnableDetailsEdit = true;
                }
                // A header with a DocumentRefNumber was built from another document, so header and
                // detail editing are locked and it is marked as retrieved.
                if (GrnHeader.DocumentRefNumber != null)
                {
                    IsEditing = false;
                    EnableDetailsEdit = false;
                    IsRetrieved = true;
                }
                // Display formats follow the decimal places of the chosen currency and of the user
                // currency. They are set before rows are recalculated so the grid formats the new
                // values.
                NumberFormatString = GetFormatString(ChoosenCurrency.DecimalPlaces);
                UserCurrencyFormat = GetFormatString(UserCurrency.DecimalPlaces);
                // Recomputes Amount, discount and tax for each row so that derived fields agree
                // with the header's TaxType and DocumentTypeId.
                GrnHeader.StockDetails.ForEach((x) => { CalculateValues(x); });
                if (CallerId == 2)
                {
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                }
                // CheckDocumentType runs before CheckDocumentStatus, so any IsApproved value it
                // sets is overridden by the status check.
                await GetPermissions();
                await CheckDocumentType();
                CheckDocumentStatus();
                RenderAll = true;
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(ex.Message ?? "");
            }
        }

        /// <summary>
        /// For types 27 and 30 the price groups are fetched again. Any other type resets IsApproved
        /// to false.
        /// </summary>
        public async Task CheckDocumentType()
        {
            switch (DocumentTypeId)
            {
                case 27:
                    priceGroups = (await PriceGroupService.getPriceGroups()).ToList();
                    break;
                case 30:
                    priceGroups = (await PriceGroupService.getPriceGroups()).ToList();
                    break;
                default:
                    IsApproved = false;
                    break;
            }
        }

        /// <summary>
        /// Statuses 8 and 21 lock the page. Any other status locks it only when Perms has no EDIT
        /// key and warns the user about it. For example, status 1 with EDIT gives IsApproved false
        /// and leaves the edit flags as init set them.
        /// </summary>
        public void CheckDocumentStatus()
        {
            switch (GrnHeader.DocumentStatusId)
            {
                case 8:
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsApproved = true;
                    IsEditing = false;
                    break;
                case 21:
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsApproved = true;
                    IsEditing = false;
                    break;

                default:
                    if (!Perms.ContainsKey("EDIT"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        IsEditing = false;

                        IsApproved = true;
                        _ToastService.ShowWarning("note: you dont have edit privilege");
                    }
                    else
                    {
                        IsApproved = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Each DocumentTypeId maps to a screen code whose permissions fill Perms. A type with no
        /// case leaves Perms as it was, so the EDIT, POST and DELETE checks then see that earlier
        /// value.
        /// </summary>
        public async Task GetPermissions()
        {
            switch (DocumentTypeId)
            {
                case 3:
                    Perms = await authService.GetUserScreenPerms("TFRHO");
                    break;
                case 11:
                    Perms = await authService.GetUserScreenPerms("GOGBY");
                    break;
                case 12:
                    Perms = await authService.GetUserScreenPerms("GOGBY");
                    break;
                case 13:
                    Perms = await authService.GetUserScreenPerms("UQKRZ");
                    break;
                case 14:
                    Perms = await authService.GetUserScreenPerms("YRIWG");
                    break;
                case 15:
                    Perms = await authService.GetUserScreenPerms("GOGBY");
                    break;
                case 16:
                    Perms = await authService.GetUserScreenPerms("GOGBY");
                    break;
                case 19:
                    Perms = await authService.GetUserScreenPerms("PPR");
                    break;
                case 27:
                    Perms = await authService.GetUserScreenPerms("VUAFV");
                    break;
                case 30:
                    Perms = await authService.GetUserScreenPerms("SRTN");
                    break;
                case 38:
                    Perms = await authService.GetUserScreenPerms("YVFPL");
                    break;
                case 40:

                    Perms = await authService.GetUserScreenPerms("YVFPL");
                    break;
                case 44:
                    Perms = await authService.GetUserScreenPerms("SPOS");
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Reads policies 14 and 15. Each flag is only ever set to true here, so when a policy is
        /// off its flag keeps its prior value.
        /// </summary>
        public async Task GetPolicies()
        {
            Policy RepresentitiveRequiredPolicy = await PolicyService.getSinglePolicy(14);
            Policy AllowInventoryPostingPolicy = await PolicyService.getSinglePolicy(15);
            if (RepresentitiveRequiredPolicy.PolicyValue)
            {
                RepresentitiveRequired = true;
            }
            if (AllowInventoryPostingPolicy.PolicyValue)
            {
                AllowInventoryPosting = true;
            }
        }
        /// <summary>
        /// Returns true only after a create or update succeeds. Each failed check shows a toast and
        /// returns false before anything is sent. The checks run in this order: representative,
        /// duplicate rows, row values, grid flush, date, additional costs, non-empty rows. Post and
        /// UnPost rely on the false result to roll back their status changes.
        /// </summary>
        public async Task<bool> SaveBatchHandler()
        {
            if (RepresentitiveRequired)
            {
                if (!GrnHeader.RepresentiveId.HasValue)
                {
                    _ToastService.ShowWarning("Cannot save, Please choose representitive");
                    return false;
                }
            }
            if (await HasDuplicates())
            {
                return false;
            }
            if (!await ValidateInsertedDetails())
            {
                return false;
            }
            // Commits any cell still being edited so that StockDetails holds what the user typed.
            // Grid exceptions are passed on to the caller.
            try
            {
                await DetailsGrid.EndEditAsync();
                await DetailsGrid.CloseEditAsync();
            }
            catch (Exception)
            {
                throw;
            }
            if (GrnHeader.DocumentDate == null)
            {
                _ToastService.ShowWarning("Please choose date first");
                return false;
            }
            // The additional-costs grid is saved first. If that fails, the document is not saved.
            if (AdditionalCostsComponent != null)
            {
                if (!await AdditionalCostsComponent.SaveAdditionalCostGrid())
                {
                    return false;
                }
            }
            // Rejects an empty list or any row with no ProductName. AutoFill clears ProductName
            // when a code is not found.
            if (GrnHeader.StockDetails.Any((x) => x.ProductName == null) || GrnHeader.StockDetails.Count == 0)
            {
                _ToastService.ShowWarning(TranslateTxt("Please add products"));
                return false;
            }
            else
            {
                // For a document retrieved from another one and now being saved with status 8, the
                // source is moved to status 3. This happens unless the type is 19 or 30 or the
                // source was planned.
                if (GrnHeader.DocumentRefNumber != null)
                {
                    if (DocumentTypeId == 19 || DocumentTypeId == 30)
                    {
                    }
                    else
                    {
                        if (GrnHeader.DocumentStatusId == 8)
                        {
                            if (!IsPlanned)
                                await PurchaseOrderService.UpdateDocumentStatus(3, GrnHeader.DocumentRefNumber);
                        }
                    }
                }
                // Stamps the planned source document's retrieve date with the current time.
                // RetrieveData measures the Frequency waiting period from that date.
                if (IsPlanned)
                {
                    await PurchaseOrderService.UpdatePORetriveDate(OldPO, DateTime.Now);
                }
                try
                {
                    // Creates the header, then loads it again by the returned id so the page holds
                    // the stored version. Clearing isNew makes later saves update it, and
                    // AfterAddNewEntry receives the new id.
                    if (isNew)
                    {
                        AssetsGrnHeader vm = await GrnService.CreateGrnHeader(GrnHeader);
                        AssetsGrnHeader nh = await GrnService.getSingleGrnHeader(vm.Id);
                        GrnHeader = nh;
                        isNew = false;
                        AfterAddNewEntry(GrnHeader.Id);
                        StateHasChanged();
                    }
                    else
                    {
                        await GrnService.UpdateGrnHeaderAndDetails(GrnHeader);
                        AssetsGrnHeader nh = await GrnService.getSingleGrnHeader(GrnHeader.Id);
                        GrnHeader = nh;
                    }
                }
                catch (Exception ex)
                {
                    _ToastService.ShowWarning(ex.Message ?? "");
                    return false;
                }
            }
            // After a successful save the header is the reloaded one. Its rows get the page's
            // CurrencyRate and recomputed values, as on init.
            _ToastService.ShowSuccess("Document Saved Successfully");
            IsChangesHappend = false;
            await DetailsGrid.CloseEditAsync();
            GrnHeader.StockDetails.ForEach((x) => { x.CurrencyRate = CurrencyRate; });
            GrnHeader.StockDetails.ForEach((x) => { CalculateValues(x); });
            return true;
        }

        /// <summary>
        /// Fills a grid row from its ProductCode through the SearchAssets helper endpoint, using
        /// the first match. If nothing matches, the row is reset to empty with unit ratio and type
        /// 1 and HasProduct false. Either way the row is written back into the grid by TempKey so
        /// the grid shows the change.
        /// </summary>
        public async Task AutoFill(AssetsGrnDetail PODetail)
        {
            IEnumerable<EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterView> result = await httpClientHelper.Get<IEnumerable<EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterView>>("api/Helper/SearchAssets?AssetCode=" + PODetail.ProductCode, needAuth: true);
            if (result.Count() == 0)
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
                PODetail.PackageUnitRatio = 1;
                PODetail.PackageUnitTypeId = 1;
                PODetail.HasProduct = false;
                _ToastService.ShowWarning("Cannot find Product");
                await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                return;
            }
            EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterView product = result.First();
            PODetail.ProductId = product.Id;
            PODetail.ProductName = product.AssetMasterName;
            PODetail.Products = new EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterView();
            PODetail.Products.Id = product.Id;
            // For types 27 and 30 the sale price comes from the retail entry of the header's price
            // group. When that entry exists but has no Retail value, Price is left unchanged.
            if (GrnHeader.DocumentTypeId == 27 || GrnHeader.DocumentTypeId == 30)
            {
                IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.RetailDto> productRetail = await PurchaseOrderService.getProductRetailInfo(product.Id);
                if (productRetail != null)
                {
                    EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.RetailDto generalRetailPriceGroup = productRetail.FirstOrDefault((RetailDto b) => b.PriceGroupId == GrnHeader.PriceGroupId);
                    if (generalRetailPriceGroup != null)
                    {
                        if (generalRetailPriceGroup.Retail.HasValue)
                        {
                            PODetail.Price = (double?)generalRetailPriceGroup.Retail.Value;
                        }
                    }
                    else
                    {
                        // Fallback to price group 1's retail, reduced by the header price group's
                        // Discount percent. For example, retail 50 with a discount of 10 gives 50
                        // × 90 / 100 = 45. The discount is 0 when the header group is not in
                        // priceGroups.
                        RetailDto retailPriceGroup = productRetail.FirstOrDefault((RetailDto b) => b.PriceGroupId == 1);
                        if (retailPriceGroup != null && retailPriceGroup.Retail.HasValue)
                        {
                            decimal? RetailPrice = retailPriceGroup.Retail;
                            double p1 = (double)RetailPrice.Value;
                            int CustomersDiscount = priceGroups.FirstOrDefault((PriceGroups B) => B.Id == GrnHeader.PriceGroupId)?.Discount ?? 0;
                            double p2 = p1 * (100 - CustomersDiscount);
                            double Price = p2 / 100.0;
                            PODetail.Price = Price;
                        }
                    }
                }
                else
                {
                    _ToastService.ShowWarning("Product Have No Retail Price");
                }
                // Unit cost is the LandingCost of the latest stock detail for this asset at the
                // target location, or 0 when LandingCost is null.
                AssetsGrnDetail response = await GrnService.GetLatestStockDetail(product.Id, GrnHeader.TargetLocationId);
                if (response != null)
                {
                    PODetail.UnitCost = response.LandingCost ?? 0;
                }
                else
                {
                    _ToastService.ShowWarning("Product Have no Cost recorded in this location");
                }
            }

            PODetail.UnitOfMeasuresId = 1;
            PODetail.PackageUnitRatio = 1;
            PODetail.PackageUnitTypeId = 1;


            // GetProductTax returns a tax only for types 3 and 27. For other types it returns
            // null, so TaxPercentage and TaxId become null.
            TaxesView tax = await GetProductTax(PODetail.ProductId);
            PODetail.TaxPercentage = (double?)tax?.TaxPercentage;
            PODetail.TaxId = tax?.Id;
            PODetail.CurrencyRate = CurrencyRate;
            PODetail.HasProduct = true;

            // For types 27 and 30 a specific asset child must be picked. This row becomes
            // PODetailToEdit so that the child chosen in the modal lands in it.
            if (GrnHeader.DocumentTypeId == 27 || GrnHeader.DocumentTypeId == 30)
            {
                PODetailToEdit = PODetail;
                await AssetChildSearchModal.SearchByAssetMasterId(product.Id);

            }

            await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
        }

        /// <summary>
        /// For a new document the page is simply refreshed. Otherwise the stored header is loaded
        /// again and recomputed, which drops unsaved edits. The header and detail enable flags are
        /// left as they are.
        /// </summary>
        public async Task Discard()
        {
            if (isNew)
            {
                this.RefreshPage();
                return;
            }
            GrnHeader = await GrnService.getSingleGrnHeader(GrnHeader.Id);

            GrnHeader.StockDetails.ForEach((x) => { x.CurrencyRate = CurrencyRate; });
            GrnHeader.StockDetails.ForEach((x) => { CalculateValues(x); });
            IsChangesHappend = false;
            IsEditing = false;
        }

        /// <summary>
        /// Status 8 and the posting date are set before saving so that the save stores them. If the
        /// save fails, the status goes back to 1.
        /// </summary>
        public async void Post()
        {

            GrnHeader.DocumentStatusId = 8;
            GrnHeader.PostingDate = DateTime.Now;
            if (await SaveBatchHandler())
            {
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
                IsApproved = true;
                StateHasChanged();
            }
            else
            {
                GrnHeader.DocumentStatusId = 1;
            }
        }

        public void ShowProductSearchModel(AssetsGrnDetail PODetail)
        {
            PODetailToEdit = PODetail;
            SearchModal.Open();
        }

        /// <summary>
        /// Remembers the row and opens the child search filtered by that row's asset master id.
        /// </summary>
        public async Task ShowAssetChildSearchModel(AssetsGrnDetail PODetail)
        {
            PODetailToEdit = PODetail;
            await AssetChildSearchModal.SearchByAssetMasterId(PODetail.ProductId);
        }

        /// <summary>
        /// Puts the chosen code into the remembered row and fills it through AutoFill. It then
        /// finds the row index by TempKey and starts editing its Qty cell.
        /// </summary>
        public async Task SaveSearchedProduct(EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterListView SelectedProduct)
        {
            PODetailToEdit.ProductCode = SelectedProduct.AssetCode;
            await AutoFill(PODetailToEdit);

            int x = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
                await DetailsGrid.EditCellAsync(x,"Qty");
        }
        /// <summary>
        /// Writes the chosen child id into the remembered row's AssetChildId cell.
        /// ValidateInsertedDetails requires that cell for type 27.
        /// </summary>
        public async Task SaveSearchedAssetChild(EldeLin.Blazor.Shared.ViewModels.Accounting.AssetView selectedProduct)
        {
            int x = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
            await DetailsGrid.UpdateCellAsync(x, "AssetChildId", selectedProduct.Id);
            IsChangesHappend = true;
        }

        public void CheckHeaderFields(BeforeBatchAddArgs<AssetsGrnDetail> args)
        {
            IsEditing = false;
        }

        public void SupplierChanged(bool arg)
        {
            EnableDetailsEdit = arg;
            IsChangesHappend = true;
        }

        /// <summary>
        /// Copies the customer's price list into the header's PriceGroupId. AutoFill uses it to
        /// price rows added after this.
        /// </summary>
        public void CustomerChosen(SearchCustomers.CustomerDTO supplierDTO)
        {
            try
            {
                GrnHeader.PriceGroupId = supplierDTO.PriceListId.HasValue ? supplierDTO.PriceListId : null;
            }
            catch (Exception)
            {
                _ToastService.ShowWarning("error choosing customer");
            }
        }

        /// <summary>
        /// Removes the row from StockDetails as well, so that validation and save see the same rows
        /// as the grid.
        /// </summary>
        public void RowDeleted(BeforeBatchDeleteArgs<AssetsGrnDetail> args)
        {
            GrnHeader.StockDetails.Remove(args.RowData);
            IsChangesHappend = true;
        }

        public void changesInLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView> args)
        {
            ChoosenLocation = args.ItemData;
            IsChangesHappend = true;
        }

        /// <summary>
        /// A true value hides the Discount column and zeroes each row's discount amount. False or
        /// null zeroes the amount and percentage of every row and the header DiscountPercent, and
        /// shows the column again.
        /// </summary>
        public void DiscountTypeChanged(ChangeArgs<bool?> args)
        {
            bool? Value = args.Value;
            if (Value.HasValue && Value.GetValueOrDefault())
            {
                _ = DetailsGrid.HideColumnsAsync(new string[1] { "Discount" }, "HeaderText");
                GrnHeader.StockDetails.ForEach((x) => { x.DiscountAmount = 0.0; });
            }
            else
            {
                GrnHeader.StockDetails.ForEach((x) => { x.DiscountAmount = 0.0; x.DiscountPercentage = 0.0; });
                _ = DetailsGrid.ShowColumnsAsync(new string[1] { "Discount" }, "HeaderText");
                GrnHeader.DiscountPercent = 0.0;
            }
            IsChangesHappend = true;
        }

        public async Task TaxTypeChoose(ChangeArgs<byte?> args)
        {
            await TaxChanged(args.Value);
        }

        /// <summary>
        /// Tax type 3 zeroes every row's TaxAmount. Any other type fetches the tax for each row
        /// again, stopping at the first row with ProductId 0, and rows whose lookup returns null
        /// keep their old tax. All rows then get HeaderTaxType and the grid is refreshed.
        /// </summary>
        public async Task TaxChanged(byte? taxtype)
        {
            if (taxtype == 3)
            {
                GrnHeader.StockDetails.ForEach((x) => { x.TaxAmount = 0; });
            }
            else
            {
                foreach (AssetsGrnDetail stockDetail in GrnHeader.StockDetails)
                {
                    if (stockDetail.ProductId == 0)
                    {
                        break;
                    }
                    TaxesView tax = await GetProductTax(stockDetail.ProductId);
                    if (tax != null)
                    {
                        stockDetail.TaxPercentage = (double?)tax?.TaxPercentage;
                        stockDetail.TaxId = tax?.Id;
                    }
                }
            }
            GrnHeader.StockDetails.ForEach((x) => { x.HeaderTaxType = taxtype; });
            await DetailsGrid.Refresh();
            IsChangesHappend = true;
        }

        /// <summary>
        /// Applies the chosen currency's rate to the header and to every row, and switches the
        /// number format to its decimal places. Row values are not recalculated here.
        /// </summary>
        public void ChangeInCurrency(Currencies args)
        {

            GrnHeader.CurrencyId = args.Id;
            ChoosenCurrency = args;
            CurrencyRate = ChoosenCurrency.Rate;
            GrnHeader.CurrencyRate = CurrencyRate;
            GrnHeader.DecimalPlaces = args.DecimalPlaces;
            GrnHeader.StockDetails.ForEach((x) => { x.CurrencyRate = ChoosenCurrency.Rate; });
            NumberFormatString = GetFormatString(args.DecimalPlaces);
        }

        /// <summary>
        /// Every row needs a ProductCode and a UnitCost above 0. Qty must be at least FreeOfCost,
        /// Amount at least DiscountAmount, and tax, discount and free quantity must not be
        /// negative. An ExactQty row with an OrderedQty must match it exactly. Type 19 also accepts
        /// Qty 0, while other types need Qty above 0. Type 27 also needs an AssetChildId. The first
        /// failing row is named by LineNumber. Comparisons with a null value are false, so a null
        /// TaxPercentage passes but a null UnitCost fails.
        /// </summary>
        public async Task<bool> ValidateInsertedDetails()
        {
            BatchChanges<AssetsGrnDetail> Det = await DetailsGrid.GetBatchChangesAsync();
            _ = Det.AddedRecords;
            _ = Det.ChangedRecords;
            await DetailsGrid.EndEditAsync();
            if (GrnHeader.DocumentTypeId == 19)
            {
                foreach (AssetsGrnDetail item in GrnHeader.StockDetails)
                {
                    if (item.ProductCode == null || item.Qty < 0.0 || !(item.UnitCost > 0.0) || item.Qty < item.FreeOfCost || item.Amount < item.DiscountAmount || item.TaxPercentage < 0.0 || item.DiscountPercentage < 0.0 || item.FreeOfCost < 0.0 || (item.ExactQty == true && !(item.Qty == item.OrderedQty) && item.OrderedQty.HasValue))
                    {
                        _ToastService.ShowWarning("Check inserted values at line: " + item.LineNumber);
                        return false;
                    }
                }
            }
            else if (GrnHeader.DocumentTypeId == 27)
            {
                foreach (AssetsGrnDetail item2 in GrnHeader.StockDetails)
                {
                    if (item2.ProductCode == null || item2.Qty <= 0.0 || !(item2.UnitCost > 0.0) || item2.Qty < item2.FreeOfCost || item2.Amount < item2.DiscountAmount || item2.TaxPercentage < 0.0 || item2.DiscountPercentage < 0.0 || item2.FreeOfCost < 0.0 || (item2.ExactQty == true && !(item2.Qty == item2.OrderedQty) && item2.OrderedQty.HasValue))
                    {
                        _ToastService.ShowWarning("Check inserted values at line: " + item2.LineNumber);
                        return false;
                    }
                    else if (!item2.AssetChildId.HasValue)
                    {
                        _ToastService.ShowWarning("Please choose child at line: " + item2.LineNumber);
                        return false;
                    }
                }
            }
            else
            {
                foreach (AssetsGrnDetail item3 in GrnHeader.StockDetails)
                {
                    if (item3.ProductCode == null || item3.Qty <= 0.0 || !(item3.UnitCost > 0.0) || item3.Qty < item3.FreeOfCost || item3.Amount < item3.DiscountAmount || item3.TaxPercentage < 0.0 || item3.DiscountPercentage < 0.0 || item3.FreeOfCost < 0.0 || (item3.ExactQty == true && !(item3.Qty == item3.OrderedQty) && item3.OrderedQty.HasValue))
                    {
                        _ToastService.ShowWarning("Check inserted values at line: " + item3.LineNumber);
                        return false;
                    }
                }
            }
            return true;
        }
        public async Task<bool> HasDuplicates()
        {
            await DetailsGrid.EndEditAsync();
            List<AssetsGrnDetail> p1 = (from c in GrnHeader.StockDetails
                                         group c by new { c.ProductId, c.UnitOfMeasuresId } into g
                                         where g.Skip(1).Any()
                                         select g).SelectMany((c) => c).ToList();
            if (p1.Count() > 0)
            {
                string numbers = string.Join(",", p1.Select((AssetsGrnDetail x) => x.LineNumber));
                _ToastService.ShowWarning("Two or more product with same packing at line " + numbers);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The planned source document found by RetrieveData. Its retrieve date is stamped when the
        /// document is saved.
        /// </summary>
        public AssetsDocumentHeaderView OldPO { get; set; }
        public bool IsPlanned { get; set; } = false;

        public async Task ReRetrieveData(string refNumber)
        {
            RetrieveReferenceNumber = refNumber;
            await RetrieveData();
        }
        /// <summary>
        /// Accepts only a source with status 2 whose target location is one of the user's
        /// locations. A type 28 source is limited by RetrieveDate and Frequency. The source is
        /// copied into the current header, which then gets a new status of 1 and today's date, is
        /// recomputed and locked for editing.
        /// </summary>
        public async Task RetrieveData()
        {
            if (RetrieveReferenceNumber == null)
            {
                return;
            }
            try
            {
                AssetsDocumentHeaderView res = await PurchaseOrderService.getDocumentByRefNumber(RetrieveReferenceNumber,false);
                if (res == null || !UserLocations.Any((x) => x.LocationId == res.TargetLocationId) || res.DocumentStatusId != 2)
                {
                    _ToastService.ShowWarning("Cannot find document");
                    return;
                }
                if (res.DocumentTypeId == 28)
                {
                    // The first retrieval of a type 28 source, which has no RetrieveDate yet,
                    // marks the page as planned. SaveBatchHandler then stamps that date.
                    if (!res.RetrieveDate.HasValue)
                    {
                        OldPO = res;
                        IsPlanned = true;
                    }
                    else
                    {
                        // Days since the stored RetrieveDate must reach Frequency. For example,
                        // with Frequency 30 and 10 days, retrieval is refused and the message says
                        // 20 days remain.
                        int days = ((DateTime.Now - res.RetrieveDate)?.Days)??0;
                        if (days < res.Frequency)
                        {
                            _ToastService.ShowWarning($"Cannot retrive Planned in {days} days you can after {res.Frequency - days} days");
                            return;
                        }
                    }
                }
                // CopyPOToGrn adds rows to whatever StockDetails already holds. Clearing Id and
                // ReferenceNumber afterwards keeps the source's identity off this document.
                CopyPOToGrn(res, GrnHeader);
                GrnHeader.Id = 0;
                GrnHeader.ReferenceNumber = string.Empty;
                GrnHeader.DocumentStatusId = 1;
                GrnHeader.DocumentDate = DateTime.Now;
                _ToastService.ShowSuccess("Document reterived successfully");
                IsChangesHappend = true;
                GrnHeader.StockDetails.ForEach((x) => CalculateValues(x));
                IsEditing = false;
                EnableDetailsEdit = false;
                IsRetrieved = true;
                await DetailsGrid.Refresh();
            }
            catch (HttpRequestException)
            {

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies header pricing and terms, and creates one row for each source detail. OrderedQty
        /// and Qty both start at the source Qty, which is what the ExactQty check compares. Each
        /// row takes the header's TargetLocationId and unit ratio and type 1.
        /// </summary>
        public void CopyPOToGrn(AssetsDocumentHeaderView PO, AssetsGrnHeader grnHeader)
        {

            grnHeader.SupplierId = PO.SupplierId;
            grnHeader.CurrencyId = PO.CurrencyId;
            grnHeader.IsDiscountByInvoice = PO.IsDiscountByInvoice;
            grnHeader.TaxType = PO.TaxType;
            grnHeader.DocumentRefNumber = PO.ReferenceNumber;
            grnHeader.DocumentTerms = PO.DocumentTerms;

            grnHeader.PriceGroupId = PO.PriceGroupId;

            grnHeader.DiscountPercent = PO.DiscountPercent;
            grnHeader.DiscountAmount = PO.DiscountAmount;
            grnHeader.TaxAmount = PO.TaxAmount;
            grnHeader.TotalAmount = PO.TotalAmount;


            foreach (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsDocumentDetailView POdetail in PO.DocumentDetails)
            {

                EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsGrnDetail grndetail = new AssetsGrnDetail();

                grndetail.ProductId = POdetail.ProductId;
                grndetail.UnitOfMeasuresId = POdetail.UnitOfMeasuresId;

                grndetail.OrderedQty = POdetail.Qty;
                grndetail.Qty = POdetail.Qty;
                grndetail.UnitCost = POdetail.UnitCost;
                grndetail.FreeOfCost = POdetail.FreeOfCost;

                grndetail.ProductCode = POdetail.ProductCode;
                grndetail.Price = POdetail.Price;
                grndetail.ProductName = POdetail.ProductName;

                grndetail.TaxAmount = POdetail.TaxAmount;
                grndetail.TaxPercentage = POdetail.TaxPercentage;


                grndetail.DiscountAmount = POdetail.DiscountAmount;

                grndetail.DiscountPercentage = POdetail.DiscountPercentage;

                grndetail.Amount = POdetail.Amount;
                grndetail.FxNet = POdetail.FxNet;

                grndetail.Net = POdetail.Net;
                grndetail.CurrencyRate = POdetail.CurrencyRate;
                grndetail.ExactQty = POdetail.ExactQty;
                grndetail.LocationId = grnHeader.TargetLocationId;
                grndetail.Products = POdetail.Products;
                grndetail.UnitOfMeasuresId = POdetail.UnitOfMeasuresId;
                grndetail.PackageUnitRatio = 1;
                grndetail.PackageUnitTypeId = 1;
                grnHeader.StockDetails.Add(grndetail);

            }


        }

        public bool ReturnReterived { get; set; }
        /// <summary>
        /// Accepts only a status 8 document in one of the user's locations. For type 30 the
        /// quantities and tax percentages are made non-negative. The clone gets zeroed row ids,
        /// OrderedQty equal to Qty, no additional costs, a new status of 1 and today's date, and
        /// points back to the source through DocumentRefNumber. ReturnReterived is set only when
        /// the copy completes.
        /// </summary>
        public async Task ReteriveGrn()
        {
            if (RetrieveReferenceNumber == null)
            {
                return;
            }
            try
            {
                AssetsGrnHeader res = await GrnService.getGrnByRefNumber(RetrieveReferenceNumber);
                if (res == null || !UserLocations.Any((x) => x.LocationId == res.TargetLocationId) || res.DocumentStatusId != 8)
                {
                    _ToastService.ShowWarning("Cannot find document");
                    return;
                }
                if (GrnHeader.DocumentTypeId == 30)
                {
                    res.StockDetails.ForEach((x) => { x.Qty = Math.Abs(x.Qty); });
                    res.StockDetails.ForEach((x) => { x.TaxPercentage = x.TaxPercentage.HasValue ? (double?)Math.Abs((decimal)x.TaxPercentage) : null; });

                }

                GrnHeader = res.GetClone();

                GrnHeader.StockDetails.ForEach((x) => { x.Id = 0; });
                GrnHeader.DocumentTypeId = DocumentTypeId;
                GrnHeader.StockDetails.ForEach((x) => { x.OrderedQty = x.Qty; });
                GrnHeader.AdditionalCosts = null;
                GrnHeader.Id = 0;
                GrnHeader.ReferenceNumber = string.Empty;
                GrnHeader.DocumentStatusId = 1;
                GrnHeader.DocumentDate = DateTime.Now;
                GrnHeader.DocumentRefNumber = res.ReferenceNumber;
                _ToastService.ShowSuccess("Document reterived successfully");
                IsChangesHappend = true;
                IsEditing = false;
                EnableDetailsEdit = false;
                IsRetrieved = true;

                GrnHeader.StockDetails.ForEach((x) => CalculateValues(x));
            }
            catch (Exception)
            {
                throw;
            }
            ReturnReterived = true;
        }

        public void ChangeInPOTerms()
        {
            IsChangesHappend = true;
        }

        public async Task ShowProductHistory(int? productId)
        {
            if (!productId.HasValue)
            {
                return;
            }
            await ProductHistoryModal.Open(productId);
        }
        /// <summary>
        /// Sets the dirty flag to the given value, so a false argument clears it.
        /// </summary>
        public void ChangesInAdditionalCost(bool args)
        {
            IsChangesHappend = args;
        }

        /// <summary>
        /// Commits grid edits and saves the additional costs before the tab changes. The save
        /// result is not checked.
        /// </summary>
        public async Task TabSwitchEvent()
        {
            await DetailsGrid.EndEditAsync();
            if (AdditionalCostsComponent != null)
            {
                await AdditionalCostsComponent.SaveAdditionalCostGrid();

            }
        }

        /// <summary>
        /// Recomputes Amount, then the discount percent from the amount, then the discount amount
        /// from that percent, which keeps the two consistent. For example, Amount 200 with
        /// DiscountAmount 20 gives 10% and then 20 again, and Amount 0 gives 0% and 0. With TaxType
        /// 1 the tax is inside the amount. For example, Amount 115 with tax 15 leaves a net of 100,
        /// so the rate is 15% and the tax is 115 − 115 / 1.15 = 15.
        /// </summary>
        public void CalculateValues(AssetsGrnDetail detail)
        {
            CalculateAmount(detail);

            detail.DiscountPercentage = ((detail.Amount.HasValue && !detail.Amount.GetValueOrDefault().Equals(0.0)) ? ((detail.DiscountAmount / detail.Amount) * 100.0) : 0.0);
            detail.DiscountAmount = (detail.DiscountPercentage.HasValue ? ((detail.Amount * detail.DiscountPercentage) / 100.0) : 0.0);
            if (GrnHeader.TaxType == 1)
            {
                double? netBeforeTax = (detail.Amount - detail.DiscountAmount) - detail.TaxAmount;
                if (netBeforeTax != 0.0 && netBeforeTax.HasValue)
                {
                    detail.TaxPercentage = (((detail.Amount - detail.DiscountAmount) / netBeforeTax) - 1.0) * 100.0;
                }
                // A null TaxPercentage gives a null factor. The comparison with 0 is then true and
                // TaxAmount becomes null.
                double? taxFactor = detail.TaxPercentage / 100.0 + 1.0;
                if (taxFactor != 0.0)
                {
                    detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / taxFactor);
                }
                else
                {
                    detail.TaxAmount = 0.0;
                }
            }
            else if (GrnHeader.TaxType == 2)
            {
                // TaxType 2 adds tax on top of the discounted amount. The percentage is re-derived
                // from TaxAmount only when Amount is positive and the net not zero. Example: tax
                // 20 on 200 gives 10%.
                detail.TaxPercentage = ((detail.Amount > 0.0 && detail.Amount - (detail.DiscountAmount ?? 0.0) != 0.0) ? ((detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0.0))) * 100.0) : detail.TaxPercentage);
                detail.TaxAmount = (detail.TaxPercentage * (detail.Amount - detail.DiscountAmount)) / 100.0;
            }
        }

        /// <summary>
        /// Like CalculateValues, but the given TaxPercentage and DiscountAmount are kept and only
        /// TaxAmount is derived. For example, with type 2, 10% of (200 − 20) = 18.
        /// </summary>
        public void CalculateTaxAmount(AssetsGrnDetail detail)
        {
            CalculateAmount(detail);

            if (GrnHeader.TaxType == 1)
            {
                double? taxFactor = detail.TaxPercentage / 100.0 + 1.0;
                if (taxFactor != 0.0)
                {
                    detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / taxFactor);
                    return;
                }
                detail.TaxAmount = 0.0;
            }
            else if (GrnHeader.TaxType == 2)
            {
                detail.TaxAmount = ((detail.TaxPercentage != null) ? ((detail.TaxPercentage * (detail.Amount - (detail.DiscountAmount ?? 0.0))) / 100.0) : 0.0);
            }
        }

        /// <summary>
        /// Derives the discount from the percentage. For example, 5% of 200 is 10; a null
        /// percentage gives 0.
        /// </summary>
        public void CalculateDiscountAmount(AssetsGrnDetail detail)
        {
            CalculateAmount(detail);
            detail.DiscountAmount = (detail.DiscountPercentage.HasValue ? ((detail.Amount * detail.DiscountPercentage) / 100.0) : 0.0);
        }

        /// <summary>
        /// Type 27 prices rows by sale Price, all other types by UnitCost. Either way, a null
        /// factor gives a null Amount.
        /// </summary>
        public void CalculateAmount(AssetsGrnDetail detail)
        {
            if (GrnHeader.DocumentTypeId == 27)
            {
                detail.Amount = detail.Price * detail.Qty;
            }
            else
            {
                detail.Amount = detail.UnitCost * detail.Qty;
            }
        }

        /// <summary>
        /// Sets the representative, which SaveBatchHandler requires when RepresentitiveRequired is
        /// set.
        /// </summary>
        public void EmployeeChosen(EmployeeViewModel args)
        {
            GrnHeader.RepresentiveId = args.Id;
            IsChangesHappend = true;
        }

        /// <summary>
        /// Types 3 and 19 get a voucher from CreateGrnVoucher, and types 27 and 30 get one from
        /// CreateDeliveryNoteVoucher. The header is then loaded again for every type and
        /// recomputed. Errors become a toast.
        /// </summary>
        public async Task CreateBill()
        {
            try
            {
                if (DocumentTypeId == 3 || DocumentTypeId == 19)//create voucher
                {
                    int x = await GrnService.CreateGrnVoucher(GrnHeader);
                    GrnHeader.VoucherRefId = x;
                }
                if (DocumentTypeId == 27 || DocumentTypeId == 30)//create voucher
                {
                    int x = await GrnService.CreateDeliveryNoteVoucher(GrnHeader);
                    GrnHeader.VoucherRefId = x;
                }
                GrnHeader = await GrnService.getSingleGrnHeader(GrnHeader.Id);
                GrnHeader.StockDetails.ForEach((x) => { x.CurrencyRate = CurrencyRate; });
                GrnHeader.StockDetails.ForEach((x) => { CalculateValues(x); });
                StateHasChanged();
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Type 3 asks for the purchase tax and type 27 for the sale tax. Other types, and any
        /// failure after its toast, give null.
        /// </summary>
        public async Task<TaxesView> GetProductTax(int productId)
        {
            try
            {
                TaxesView tax = null;
                if (DocumentTypeId == 3)
                {
                    tax = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId, isForPurchase: true);

                }
                else if (DocumentTypeId == 27)
                {
                    tax = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId, isForPurchase: false);
                }
                return tax;
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(ex.Message ?? "");
                return null;
            }
        }

        /// <summary>
        /// Unpost is offered only for a clean, saved, approved document with status 8 when the user
        /// has POST permission.
        /// </summary>
        public bool CheckShowUnPost()
        {
            if (GrnHeader.DocumentStatusId == 8 && IsApproved && !isNew && !IsChangesHappend && Perms.ContainsKey("POST"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets status 1 and clears the posting date, then saves. On success the page is unlocked
        /// again. On failure status 8 and the old posting date are restored. Rendering is suspended
        /// until the method finishes.
        /// </summary>
        public async Task UnPost()
        {
            ShouldRenderPage = false;
            try
            {
                GrnHeader.DocumentStatusId = 1;
                DateTime? oldPostingDate = GrnHeader.PostingDate;
                GrnHeader.PostingDate = null;
                if (await SaveBatchHandler())
                {
                    EnableDetailsEdit = true;
                    EnableHeaderEdit = true;
                    IsApproved = false;
                    StateHasChanged();
                }
                else
                {
                    GrnHeader.DocumentStatusId = 8;
                    GrnHeader.PostingDate = oldPostingDate;
                    StateHasChanged();
                }
            }
            finally
            {
                ShouldRenderPage = true;
            }
        }
        public bool CheckShowPost()
        {
            if (!IsApproved && !isNew && !IsChangesHappend)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Shown for a status 8 document with no voucher. When voucher deletion is not allowed, it
        /// is also shown for an existing voucher with status 1.
        /// </summary>
        public bool CheckShowCreateVoucher()
        {
            if (GrnHeader.DocumentStatusId == 8)
            {
                if (GrnHeader.VoucherRefId == null)
                {
                    return true;
                }
                if (!AllowVoucherDeletion)
                {
                    if (GrnHeader.VoucherStatusId == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// A VoucherRefId of 0 counts as no voucher. Delete needs DELETE permission, status 1, a
        /// saved and clean document, and either no voucher or AllowVoucherDeletion. For example,
        /// with VoucherRefId 5 and deletion not allowed, the action is hidden.
        /// </summary>
        public bool CheckShowDelete()
        {
            bool flag1 = GrnHeader.VoucherRefId != null && GrnHeader.VoucherRefId != 0;

            bool canDeleteGiven;

            canDeleteGiven = (AllowVoucherDeletion == true) || !flag1;

            if (Perms.ContainsKey("DELETE") && !IsChangesHappend && GrnHeader.DocumentStatusId == 1 && !isNew && canDeleteGiven)
            {
                return true;
            }
            return false;
        }
        public bool CheckShowSalesReturn()
        {
            if (GrnHeader.DocumentStatusId == 8 && IsApproved && !isNew && !IsChangesHappend && GrnHeader.DocumentTypeId == 27)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After deletion the page loads the header by POId, the id the page was opened with, then
        /// recomputes rows and flags. Exceptions are caught here and end the method without a
        /// message.
        /// </summary>
        public async Task DeleteHeader()
        {
            try
            {
                await GrnService.DeleteGrnHeader(GrnHeader.Id);
                GrnHeader = await GrnService.getSingleGrnHeader(POId);
                GrnHeader.StockDetails.ForEach((x) => { x.CurrencyRate = CurrencyRate; });
                GrnHeader.StockDetails.ForEach((x) => { CalculateValues(x); });
                CheckDocumentStatus();
            }
            catch
            {

            }
        }

        public bool CheckEnableHeaderEdit()
        {
            if (!GrnHeader.DocumentRefNumber.IsNullOrEmpty())
            {
                return false;
            }
            return true;
        }
        public async Task HeaderDisAmountChange()
        {
            IsChangesHappend = true;
            await DetailsGrid.EndEditAsync();
            await DetailsGrid.EndEditAsync();
        }

        /// <summary>
        /// Handles the toolbar's add button with AddNewDetail and cancels the grid's own add, so
        /// the checks run before a row appears.
        /// </summary>
        public async Task ToolbarClickHandler(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (args.Item.PrefixIcon == "e-add")
            {
                await AddNewDetail();
                args.Cancel = true;
            }
        }

        public bool ShowPriceColumn()
        {
            return GrnHeader.DocumentTypeId == 27 || DocumentTypeId == 30;
        }

        /// <summary>
        /// Derives the unit figure back from a typed Amount: Price for types 27 and 30, UnitCost
        /// otherwise. For example, Amount 90 with Qty 3 gives 30, and Qty 0 gives 0.
        /// </summary>
        public void AmountChanged(AssetsGrnDetail detail)
        {
            if (GrnHeader.DocumentTypeId == 27 || GrnHeader.DocumentTypeId == 30)
            {
                detail.Price = ((detail.Qty != 0.0) ? (detail.Amount / detail.Qty) : 0);
                return;
            }
            detail.UnitCost = ((detail.Qty != 0.0) ? (detail.Amount.GetValueOrDefault() / detail.Qty) : 0);
        }
        /// <summary>
        /// Header items discount as a percent of the subtotal, divided through DevideByZeroCheck.
        /// For example, 25 out of 500 gives 5.
        /// </summary>
        public void SetDiscountPercentageFromAmount()
        {
            DiscountPercentageFromAmount = (DevideByZeroCheck(GrnHeader.ItemsDiscount, GrnHeader.SubTotal) * 100);
        }

        /// <summary>
        /// A new row is added only when the existing rows pass the duplicate and value checks.
        /// BeforeAddNewDetail runs first.
        /// </summary>
        public async Task AddNewDetail()
        {
            BeforeAddNewDetail();
            if (await HasDuplicates())
            {
                return;
            }
            if (!await ValidateInsertedDetails())
            {
                return;
            }
            await AddNewDetailToGrid();
            IsChangesHappend = true;
        }

    }
}
