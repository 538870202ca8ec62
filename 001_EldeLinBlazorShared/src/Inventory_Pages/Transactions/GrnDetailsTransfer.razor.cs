/*
 * Backs a Blazor page that edits one internal stock transfer document (a send, receive, return or
 * return-receive, chosen by DocumentTypeId) held in Header. Initialization loads translations,
 * policies, currencies and locations, then either starts a blank header, seeds it from a
 * referenced transfer, or loads an existing one by POId, and finally sets the edit flags from the
 * document status and the user's permissions. Detail lines are resolved through AutoFill, which
 * looks products up over HTTP and pulls stock quantities and reference quantities. Save, Send,
 * Recieve and UnPost validate the lines and pass Header to TransferService, replacing or patching
 * it with the result. DetailToEdit carries the row being edited between the grid and the search,
 * barcode and product dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Blazored.Toast.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.InventoryServices.Transaction;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Page logic for transfer documents, built on the shared transaction base that supplies the
    /// grid, permissions, toasts and document type.
    /// </summary>
    public class GrnDetailsTransferBase : CommonTransactionFunctions<TransferHeader, TransferDetail>
    {
        /// <summary>
        /// The document being edited; service calls return a new object that replaces it, so code
        /// reads Header again after each await.
        /// </summary>
        public TransferHeader Header { get; set; } = new TransferHeader();

        /// <summary>
        /// Zero starts a new document; any other value is the id of the transfer that
        /// initialization loads.
        /// </summary>
        [Parameter]
        public int POId { get; set; }
        /// <summary>
        /// When set on a new document, initialization calls RetrieveTransfer to copy that transfer
        /// into Header.
        /// </summary>
        [Parameter]
        public string RetrieveReferenceNumber { get; set; }
        /// <summary>
        /// Chooses ADD or EDIT permission at startup and create or update in Save; Save sets it to
        /// false after the first create.
        /// </summary>
        [Parameter]
        public bool isNew { get; set; }
        [Inject]
        public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject]
        public ICurrencyService CurrencyService { get; set; }
        [Inject]
        public IGrnService GrnService { get; set; }
        [Inject]
        public TransferService TransferService { get; set; }
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        public ILocationsService LocationsService { get; set; }
        [Inject]
        public HttpClientHelper httpClientHelper { get; set; }
        [Inject]
        private SharedAuthService SharedAuthService { get; set; }
        
        public IEnumerable<LocationsView> AllLocations { get; set; } = new List<LocationsView>();
        /// <summary>
        /// Transfer named by Header.DocumentRefNumber; DocumentDateChange uses its date as a lower
        /// bound and CheckDetailInReference reads its line quantities.
        /// </summary>
        public TransferHeader ReferencedGrnHeader { get; set; }
        /// <summary>
        /// Set only when TryRetrieveDataFromDLO accepts a purchase-order document.
        /// </summary>
        public PurchaseOrderHeader ReferencedPOHeader { get; set; }
        public Currencies UserCurrency { get; set; } = new Currencies();
        /// <summary>
        /// Dirty flag raised by edits and retrievals; a successful Save or a Discard of a saved
        /// document clears it.
        /// </summary>
        public bool IsChangesHappend { get; set; }
        /// <summary>
        /// True when the document is locked because of its status or missing permission; UnPost
        /// clears it.
        /// </summary>
        public bool IsApproved { get; set; }
        /// <summary>
        /// Row targeted by the search, barcode and product-reference dialogs; AutoFill also points
        /// it at the row it is filling.
        /// </summary>
        public TransferDetail DetailToEdit = new TransferDetail();
        public bool IsEditing { get; set; } = true;
        public bool EnableHeaderEdit { get; set; } = true;
        public bool EnableDetailsEdit { get; set; } = false;
        public bool AllowDeleting { get; set; } = false;
        public bool IsRetrieved { get; set; } = false;
        public bool RenderPage { get; set; } = false;
        [Parameter]
        public int CallerId { get; set; } = 1;

        


        public ExpiryProductBarcodeSelect ExpiryProductBarcodeSelect { get; set; }
        public SearchProductComponent SearchModal { get; set; }
        public CreateProductDialog CreateProductDialogRef { get; set; }
        /// <summary>
        /// Translation map filled at startup; TranslateTxt returns null for any key it lacks.
        /// </summary>
        public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();

        public ProductExcel productExcelParameters { get; set; } = new ProductExcel();
        public SfTooltip ActionTooltip { get; set; } = new SfTooltip();

        public string TranslateTxt(string text)
        {
            return PODictionary.GetValueOrDefault(text);
        }

        #region Page Initialization

        /// <summary>
        /// Order matters: policies and UserLocations must be loaded before a retrieval or a load,
        /// because retrieval filters by the user's locations and validation reads the policies. Any
        /// exception is shown as a toast, and then RenderPage stays false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                await base.OnInitializedAsync();


                PODictionary = await GrnService.GetDictionary(4);

                ComanySettings companySettings = await SharedAuthService.GetActiveCompanySettings();

                await GetPolicies();
                var CurrTemp = await CurrencyService.GetCurrencies();

                currencies = CurrTemp.ToList();

                // UserCurrency is null when no currency matches the company's main currency id.
                UserCurrency = currencies.FirstOrDefault(x => x.Id == companySettings.MainCurrencyId);

                UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();


                var locations = await LocationsService.GetLocations();
                // Transfers may not target locations of type 1, so those locations are left out of
                // the destination list.
                AllLocations = locations.Where(x => x.LocationTypeId != 1);

                // New document: date now, type from the page, source set to the user's default
                // location.
                if (POId == 0)
                {
                    isNew = true;
                    Header = new TransferHeader();
                    Header.DocumentDate = DateTime.Now;
                    Header.DocumentTypeId = DocumentTypeId;

                    ChoosenLocation = UserLocations.FirstOrDefault();


                    // Falls back to the first user location when none is marked default; with no
                    // user locations at all this throws, and the outer catch shows the message.
                    Header.SourceId = UserLocations.FirstOrDefault(x => x.IsDefault)?.LocationId ?? UserLocations.FirstOrDefault().LocationId;

                    // Seeds the new header from the referenced transfer; on success Header is
                    // replaced and DocumentRefNumber is set, so the block below also runs.
                    if (!RetrieveReferenceNumber.IsNullOrEmpty())
                    {
                        await RetrieveTransfer();
                    }
                }
                else
                {
                    Header = await TransferService.GetTransfer(POId);
                    // With no chosen currency the rate is 1.
                    CurrencyRate = ChoosenCurrency?.Rate ?? 1;

                    ChoosenLocation = UserLocations.FirstOrDefault(x => x.LocationId == Header.SourceId);

                    IsEditing = false;
                    EnableDetailsEdit = true;

                }
                // Any document carrying a reference loads the referenced transfer. This sets
                // EnableDetailsEdit back to true and IsRetrieved back to false, even after
                // RetrieveTransfer set them the other way.
                if (Header.DocumentRefNumber != null)
                {
                    EnableDetailsEdit = true;
                    IsRetrieved = false;
                    AllowDeleting = true;

                    ReferencedGrnHeader = await TransferService.GetTransfer(Header.DocumentRefNumber, true);
                    

                }

                NumberFormatString = GetFormatString(3);
                UserCurrencyFormat = GetFormatString(3);
                // Runs after the flags above so that a posted or deleted document ends up locked
                // whatever the earlier branches set.
                CheckDocumentStatus();

                // Saved documents need EDIT and new ones need ADD; without it every edit flag is
                // cleared and the page is marked approved.
                if (!isNew)
                {
                    if (!Perms.ContainsKey("EDIT"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        IsEditing = false;
                        IsApproved = true;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                    }
                }
                else
                {
                    if (!Perms.ContainsKey("ADD"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        IsEditing = false;
                        IsApproved = true;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                    }
                }
                // Reached only when every step above succeeded.
                RenderPage = true;
            }
            catch (Exception e)
            {
                _ToastService.ShowWarning(e.Message);
            }
        }

        /// <summary>
        /// A posted or deleted header locks header and detail editing. Otherwise only IsApproved is
        /// cleared, and the edit flags keep their current values.
        /// </summary>
        public void CheckDocumentStatus()
        {
            if (Header.IsPosted ||
                Header.IsDeleted)
            {
                EnableHeaderEdit = false;
                EnableDetailsEdit = false;
                IsApproved = true;
                IsEditing = false;
            }
            else
            {
                IsApproved = false;
            }
        }

        /// <summary>
        /// Reads three policies one after another by id and stores their values as the posting,
        /// negative-stock and auto-voucher switches used during validation and sending.
        /// </summary>
        public async Task GetPolicies()
        {
            AllowInventoryPosting = (await PolicyService.getSinglePolicy(15)).PolicyValue;
            AllowNegativeStock = (await PolicyService.getSinglePolicy(13)).PolicyValue;
            AutoCreateVoucher = (await PolicyService.getSinglePolicy(21)).PolicyValue;
        }



        /// <summary>
        /// Picks the translated export name by document type, for example type 12 gives "Internal
        /// Return"; any type without a branch keeps "Internal Transfers".
        /// </summary>
        public string GetFileExportName()
        {
            string FileName = TranslateTxt("Internal Transfers");
            if (Header.DocumentTypeId == 12)
            {
                FileName = TranslateTxt("Internal Return");
            }
            else
            if (Header.DocumentTypeId == 15)
            {
                FileName = TranslateTxt("Internal Transfers (Recieve)");
            }
            else
            if (Header.DocumentTypeId == 16)
            {
                FileName = TranslateTxt("Internal Return (Recieve)");
            }

            return FileName;
        }
        public SfGrid<TransferDetail> GetActiveGrid()
        {
            return GridComp.SfDetailsGrid;
        }

        /// <summary>
        /// Runs as an event handler that no caller awaits. It requests a re-render first, then
        /// refreshes the selected product ids for export, but only on saved documents.
        /// </summary>
        public async void RefreshAfterRowSelection()
        {
            this.StateHasChanged();
            if (!isNew)
            {
                await GetselectedProductsExport();
            }
        }
        #endregion
        #region Grn Services

        /// <summary>
        /// Validation runs before anything is sent: duplicate product/unit lines, then per-line
        /// rules, then header locations. Each throws ApplicationException, which becomes a warning
        /// toast. Other exception types are not caught here.
        /// </summary>
        public async Task Save()
        {

            try
            {
                await HasDuplicates();

                await ValidateInsertedDetails();
                ValidateHeader();

                // Commits any open grid edit so that Header.StockDetails holds the typed values;
                // errors from the grid are ignored.
                try
                {
                    await DetailsGrid.EndEditAsync();
                    await DetailsGrid.CloseEditAsync();
                }
                catch (Exception)
                {
                }

                // Rejects an empty document or any line whose product was never resolved.
                if ((Header.StockDetails.Any(x => x.ProductName == null)) ||
                    (Header.StockDetails.Count == 0))
                {
                    throw new ApplicationException(TranslateTxt("Please add products"));
                }
                // The first save creates the document and switches the page into update mode for
                // later saves.
                if (isNew)
                {
                    Header = await TransferService.CreateTransfer(Header);
                    isNew = false;
                    AfterAddNewEntry(Header.Id);
                    StateHasChanged();
                }
                else
                {
                    var NewGrnHeader = await TransferService.UpdateTransfer(header: Header);
                    Header = NewGrnHeader;
                }


                _ToastService.ShowSuccess(TranslateTxt("Document Saved"));
                IsChangesHappend = false;
            }
            catch (ApplicationException e)
            {

                _ToastService.ShowWarning(e.Message);
            }
        }

        /// <summary>
        /// A new document is reset through RefreshPage; a saved one is reloaded from the server,
        /// dropping local edits.
        /// </summary>
        public async Task Discard()
        {
            if (isNew)
            {
                RefreshPage();
            }
            else
            {
                Header = await TransferService.GetTransfer(Header.Id);
                IsChangesHappend = false;
                IsEditing = false;

            }
        }

        /// <summary>
        /// On success the status comes from the server and editing is reopened. Any failure is
        /// ignored, and the page state is then left unchanged.
        /// </summary>
        public async Task UnPost()
        {
            try
            {
                var res = await TransferService.UnPostTransfer(Header.Id);
                Header.DocumentStatusId = res.DocumentStatusId;
                EnableDetailsEdit = true;
                EnableHeaderEdit = true;
                IsApproved = false;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lines are checked again before sending. The status returned by the server is copied into
        /// Header, and the page is then locked.
        /// </summary>
        public async Task Send()
        {
            try
            {
                await ValidateInsertedDetails();

                var res = await TransferService.SendTransfer(Header.Id);
                Header.DocumentStatusId = res.DocumentStatusId;
                // Its return value is not used; only the info toast it may show matters here.
                ValidateVoucherCreation();

                EnableDetailsEdit = false;
                EnableHeaderEdit = false;

                IsApproved = true;

            }
            catch (ApplicationException e)
            {
                _ToastService.ShowWarning(e.Message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike Send, this does no line validation before the call; failures are ignored and
        /// leave the page unchanged.
        /// </summary>
        public async Task Recieve()
        {
            try
            {

                var res = await TransferService.ReceiveTransfer(Header.Id);
                Header.DocumentStatusId = res.DocumentStatusId;
                ValidateVoucherCreation();
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;

                IsApproved = true;

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns false and informs the user only when three things hold together: the status
        /// counts as posted, no voucher is linked, and the auto-voucher policy is on. In every
        /// other case it returns true.
        /// </summary>
        public bool ValidateVoucherCreation()
        {
            if (InventoryDocumentStatuses.PostedStatusIds.Contains(Header.DocumentStatusId) && Header.VoucherRefId.IsNullOrDefault() && AutoCreateVoucher)
            {
                _ToastService.ShowInfo(TranslateTxt("Unable to Auto-Create voucher, please create it manually"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes through the GRN service and then reloads by the header's own id.
        /// </summary>
        public async Task Delete()
        {
            // Rethrows unchanged, so the caller sees any failure from the delete or the reload.
            try
            {

                await GrnService.DeleteGrnHeader(Header.Id);

                Header = await TransferService.GetTransfer(Header.Id);
                // Re-applies the lock flags when the reloaded header is marked deleted or posted.
                CheckDocumentStatus();
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// The date may not precede the referenced document's date, comparing calendar days only.
        /// For example, a reference dated the 10th rejects anything on the 9th, whatever the time.
        /// </summary>
        public async Task DocumentDateChange(DateTime NewDate)
        {
            if (ReferencedGrnHeader != null)
            {

                if (NewDate.Date < ReferencedGrnHeader.DocumentDate.Date)
                {
                    _ToastService.ShowInfo(TranslateTxt("Date Cannot be less than The Referenced Document Date"));
                    return;
                }
            }
            // With lines present the server recalculates the document for the new date; an empty
            // document just takes the value.
            if (Header.StockDetails.Any())
            {
                await ChangeInHeaderInfo(Date: NewDate);
            }
            else
            {
                Header.DocumentDate = NewDate;
            }
        }
        
        /// <summary>
        /// Same rule as the date change: with lines present the server reworks the document,
        /// otherwise only SourceId changes.
        /// </summary>
        public async Task DocumentLocationChange(short LocationId)
        {
            if (Header.StockDetails.Any())
            {
                await ChangeInHeaderInfo(LocationId: LocationId);
            }
            else
            {
                Header.SourceId = LocationId;
            }
        }

        /// <summary>
        /// Rows without a product are dropped before sending, and the server's result replaces
        /// Header. Validation errors show as info; anything else goes to the shared error handler.
        /// </summary>
        private async Task ChangeInHeaderInfo(DateTime? Date = null, short? LocationId = null)
        {
            try
            {
                Header.StockDetails.RemoveAll(p => p.ProductId == 0);

                Header = await TransferService.ChangeDocumentHeaderInfo(Header, Date: Date, LocationId: LocationId);


            }
            catch (ValidationException e)
            {
                _ToastService.ShowInfo(e.Message);
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Needs a destination, and it must differ from the source; for example, source 3 and
        /// destination 3 is rejected.
        /// </summary>
        public void ValidateHeader()
        {

            if (Header.DestinationId == 0)
            {
                throw new ApplicationException(
                    TranslateTxt("Please choose location"));
            }

            if (Header.DestinationId == Header.SourceId)
            {
                throw new ApplicationException(
                    TranslateTxt("Cannot choose same target and source location"));
            }

        }


        /// <summary>
        /// Each incoming line is resolved with AutoFill before it joins Header, then the grid is
        /// redrawn and the action tooltip closed.
        /// </summary>
        public async Task FillList(IEnumerable<TransferDetail> NewDetails)
        {

            var NewGrnDetails = NewDetails.ToList();


            foreach (var detail in NewGrnDetails)
            {
                await AutoFill(detail);
            }
            Header.StockDetails.AddRange(NewGrnDetails);

            await GridComp.SfDetailsGrid.Refresh();

            await ActionTooltip.CloseAsync();
        }

        /// <summary>
        /// Remembers the row so that SaveSearchedProduct knows where to put the chosen product.
        /// </summary>
        public async Task ShowProductSearchModel(TransferDetail PODetail)
        {

            DetailToEdit = PODetail;
            await SearchModal.Open();
        }

        /// <summary>
        /// Puts the chosen SKU on the remembered row, resolves it, then finds the row by TempKey
        /// and moves editing to its Qty cell.
        /// </summary>
        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {

            DetailToEdit.ProductCode = SelectedProduct.Sku;
            await AutoFill(DetailToEdit);
            var RowIndex = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(DetailToEdit.TempKey);
            await DetailsGrid.EditCellAsync(RowIndex, "Qty");
        }


        /// <summary>
        /// Tries the code as a SKU, then as a product reference, then as a barcode, and stops at
        /// the first query that returns results. All results are tied to the grid row through
        /// TempKey.
        /// </summary>
        public async Task AutoFill(TransferDetail PODetail)
        {
            try
            {
                DetailToEdit = PODetail;


                var response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?PoductSku=" + PODetail.ProductCode);
                // ProductCodeTypeId records which query was last tried: 1 SKU, 2 reference, 3
                // barcode. It stays 3 when nothing matches.
                PODetail.ProductCodeTypeId = 1;
                if (response.Count() == 0)
                {
                    response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?productRefrence=" + PODetail.ProductCode);
                    PODetail.ProductCodeTypeId = 2;
                    if (response.Count() == 0)
                    {
                        response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?barcode=" + PODetail.ProductCode);

                        PODetail.ProductCodeTypeId = 3;
                    }
                }


                // No match: the row is cleared, the user is offered the new-product dialog, and
                // the cleared row is pushed back to the grid.
                if (response.Count() == 0)
                {
                    PODetail.ClearStockDetail();
                    _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
                    _ConfirmationService.ShowConfirmation(async () => { await OpenAddNewProductDialog(); }, TranslateTxt("Do you want to add a new product?"), "", TranslateTxt("Yes"), TranslateTxt("No"));
                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                    return;
                }


                // Only the first match is used when a code matches several products.
                var _productForSearch = response.First();

                ValidateProductIsActive(_productForSearch);



                // For expiring products the code must be one of the product's own barcodes.
                // CheckProductExpiryBarcode throws otherwise, and the catch below clears the row.
                if (_productForSearch.Expires)
                {
                    PODetail.ProductCode = CheckProductExpiryBarcode(_productForSearch, PODetail.ProductCode ?? "");
                }

                PODetail.ProductId = _productForSearch.Id;
                PODetail.ProductName = _productForSearch.ProductName ?? string.Empty;
                PODetail.Products = _productForSearch.ConvertToProductPO();

                SetProductUnit(PODetail);

                PODetail.HasProduct = true;

                // Stock quantity is read for the document's source location, so it changes when
                // SourceId changes.
                var grnDetail = await GrnService.GetLatestStockDetail(PODetail.ProductId, Header.SourceId);
                PODetail.StockQuantity = grnDetail.StockQuantity;

                await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                // Runs after the row is written, so a reference mismatch clears the row that was
                // just filled.
                CheckDetailInReference(PODetail);
                await AfterAutoFill(PODetail);

            }
            catch (InventoryDetailException e)
            {
                PODetail.ClearStockDetail();
                _ToastService.ShowWarning(TranslateTxt(e.Message));
            }
            catch (Exception e)
            {
                _ToastService.ShowWarning(e.Message ?? "");
            }

        }


        /// <summary>
        /// Returns the code unchanged for non-expiring products unless the document type is 3.
        /// Otherwise the code must match a barcode on one of the product's units, with null barcode
        /// lists counted as empty. For example, an expiring product typed by its SKU opens the
        /// expiry selector, clears DetailToEdit and throws.
        /// </summary>
        public string CheckProductExpiryBarcode(ProductForSearch productForSearch, string productBarcode)
        {
            if (!productForSearch.Expires && DocumentTypeId != 3)
            {
                return productBarcode;
            }

            if (productForSearch.ProductUnits.SelectMany(x => x?.ProductBarcodes ?? new List<ProductSearchBarcodeDto>()).FirstOrDefault(x => x.Barcode == productBarcode) == null)
            {
                ExpiryProductBarcodeSelect.Open(productForSearch);
                DetailToEdit.ClearStockDetail();
                throw new InventoryDetailException("Please choose expiry date", "");
            }
            return productBarcode;
        }

        /// <summary>
        /// New grid rows start at the header's source location, and the header switches out of
        /// editing mode.
        /// </summary>
        public void CheckHeaderFields(BeforeBatchAddArgs<TransferDetail> args)
        {
            args.DefaultData.LocationId = Header.SourceId;

            IsEditing = false;
        }

        /// <summary>
        /// Keeps Header.StockDetails in step with the grid's batch delete and marks the document
        /// changed.
        /// </summary>
        public async Task RowDeleted(BeforeBatchDeleteArgs<TransferDetail> args)
        {
            Header.StockDetails.Remove(args.RowData);
            await ActionTooltip.CloseAsync();
            IsChangesHappend = true;

        }

        public void changesInLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, LocationsView> args)
        {
            EnableDetailsEdit = true;
            IsChangesHappend = true;
        }

        /// <summary>
        /// Copies the header's current SourceId to every line so that line locations follow the
        /// header.
        /// </summary>
        public void changesInSourceLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView> args)
        {
            Header.StockDetails.ForEach(d => { d.LocationId = Header.SourceId; });

            EnableDetailsEdit = true;
            IsChangesHappend = true;
        }

        /// <summary>
        /// Checks every line and stops at the first failure by throwing ApplicationException.
        /// Disabled product, missing code or non-positive quantity fail for every type.
        /// </summary>
        public async Task ValidateInsertedDetails()
        {
            var changedRecords = await DetailsGrid.GetBatchChangesAsync();
            var addedRecords = changedRecords.AddedRecords;
            var changedRows = changedRecords.ChangedRecords;
            await DetailsGrid.EndEditAsync();

            foreach (var detail in Header.StockDetails)
            {
                if (detail.Products?.Disabled ?? false)
                {
                    throw new ApplicationException(PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{detail.LineNumber}]"));
                }
                if (detail.ProductCode == null ||
                         detail.Qty <= 0)
                {
                    throw new ApplicationException($"{TranslateTxt("Check inserted values at line:")} {detail.LineNumber}");
                }

                // Reference-based types may not exceed the referenced quantity; for example, Qty 5
                // against OrderedQty 4 fails.
                if (DocumentTypeId == (int)InternalTransfers.ReturnRequest || DocumentTypeId == (int)InternalTransfers.Recieve)
                {
                    if (detail.Qty > detail.OrderedQty)
                    {
                        throw new ApplicationException($"{TranslateTxt("Returned qty > ordered qty at line:")} {detail.LineNumber}");
                    }
                }

                // Sending types compare GetProductQty for the line's product against the line's
                // StockQuantity, and only when the negative-stock policy is off.
                if (DocumentTypeId == (int)InternalTransfers.Post || DocumentTypeId == (int)ReturnTransfers.Post)
                {
                    var Qty = Header.GetProductQty(detail.ProductId);
                    if (!AllowNegativeStock)
                    {

                        if (Qty > detail.StockQuantity)
                        {
                            throw new ApplicationException(PODictionary.ReplaceAndTranslateTxt2($"There is no enough stock quantity at row: [{detail.LineNumber}]"));
                        }
                    }
                }
            }
        }

        public async Task HasDuplicates()
        {
            await DetailsGrid.EndEditAsync();

            var duplicateEntries = Header.StockDetails.GroupBy(c => new { c.ProductId, c.UnitOfMeasuresId }).Where(g => g.Skip(1).Any()).SelectMany(c => c);
            if (duplicateEntries.Count() > 0)
            {
                var result = string.Join(",", duplicateEntries.Select(x => x.LineNumber));
                throw new ApplicationException(TranslateTxt("A product cannot have more than one entry with the same product unit. Please review lines") + " " + result);
            }
        }

        public void ChangeInPOTerms()
        {
            IsChangesHappend = true;
        }

        


        /// <summary>
        /// Receiving is offered only for a posted send document whose status id is 16.
        /// </summary>
        public bool CheckShowRecieve()
        {
            if (Header.IsPosted && Header.DocumentTypeId == (sbyte)InternalTransfers.Post && Header.DocumentStatusId == 16)
            {
                return true;
            }
            return false;
        }

        public bool CheckShowReturn()
        {
            if (Header.IsPosted && Header.DocumentTypeId == (sbyte)InternalTransfers.Recieve)
            {
                return true;
            }
            return false;
        }

        public bool CheckShowReturnReceive()
        {
            if (Header.IsPosted && Header.DocumentTypeId == (sbyte)ReturnTransfers.Post)
            {
                return true;
            }
            return false;

        }

        #endregion
        #region NewBarcodeAdd

        /// <summary>
        /// Called after the barcode dialog: the new barcode is resolved on the remembered row and
        /// grid editing is closed.
        /// </summary>
        public async Task NewBarcodeAdded(string barcode)
        {
            DetailToEdit.ProductCode = barcode;
            await AutoFill(DetailToEdit);
            await DetailsGrid.CloseEditAsync();
        }

        #endregion
        #region GrnProList
        /// <summary>
        /// Choosing the product the row already has does nothing. An empty SKU clears the row; any
        /// other SKU is resolved.
        /// </summary>
        public async Task NameChosen(string sku, int? productId, TransferDetail grnDetail)
        {
            if (productId == grnDetail.ProductId)
            {
                return;
            }
            IsChangesHappend = true;
            grnDetail.ProductCode = sku;
            if (sku.IsNullOrEmpty())
            {
                grnDetail.ClearStockDetail();
            }
            else
            {
                await AutoFill(grnDetail);
            }
        }

        public async Task OpenAddNewProductDialog()
        {
            await CreateProductDialogRef.OpenDialogFromTransactions();
        }

        public async Task NewProRefAdded(string proRef)
        {
            DetailToEdit.ProductCode = proRef;
            await AutoFill(DetailToEdit);
            await DetailsGrid.CloseEditAsync();
        }
        #endregion
        #region ExportBtnClick


        public async Task CloseActionSplit()
        {
            await ActionTooltip.CloseAsync();
        }


        /// <summary>
        /// The add button is matched by its icon and the actions button by its translated text;
        /// both cancel the grid's default handling.
        /// </summary>
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.PrefixIcon == "e-add")
            {
                await this.AddNewDetail();
                args.Cancel = true;
            }
            if (args.Item.Text == TranslateTxt("Actions"))
            {
                await this.GetselectedProductsExport();
                await ActionTooltip.OpenAsync();
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the product ids of the selected rows as the export filter.
        /// </summary>
        public async Task GetselectedProductsExport()
        {
            List<int> Selectedproducts = (await DetailsGrid.GetSelectedRecordsAsync()).Select(p => p.ProductId).ToList();
            productExcelParameters.ProductsId = Selectedproducts;
        }

        #endregion

        #region GridAddBtnClick
        /// <summary>
        /// Header validation runs before a row is added, so a missing or same-as-source destination
        /// blocks new lines with a warning toast.
        /// </summary>
        public async Task AddNewDetail()
        {
            try
            {

                BeforeAddNewDetail();
                ValidateHeader();
                await AddNewDetailToGrid();
            }
            catch (ApplicationException e)
            {

                _ToastService.ShowWarning(e.Message);
            }
        }

        /// <summary>
        /// Skipped for send documents and for documents without a reference. Otherwise OrderedQty
        /// comes from the referenced line with the same product and unit, and a missing match
        /// clears the row.
        /// </summary>
        public void CheckDetailInReference(TransferDetail grnDetail)
        {
            try
            {
                if (DocumentTypeId == (sbyte)InternalTransfers.Post || Header.DocumentRefNumber.IsNullOrEmpty())
                {
                    return;
                }

                var referenceDetail = ReferencedGrnHeader.GetReferenceDetail(grnDetail.ProductId, grnDetail.UnitOfMeasuresId);
                grnDetail.OrderedQty = referenceDetail.Qty;
            }
            catch (InventoryDetailException e)
            {
                _ToastService.ShowWarning(TranslateTxt(e.Message));
                grnDetail.ClearStockDetail();
            }
        }

        /// <summary>
        /// True for a new receive, return or return-receive document that has no reference yet and
        /// no completed retrieval, so the page waits for a reference before showing lines.
        /// </summary>
        public bool IsShowEmptyPage()
        {
            if (DocumentTypeId == (int)InternalTransfers.Recieve ||
                (DocumentTypeId == (int)InternalTransfers.ReturnRequest) ||
                (DocumentTypeId == (int)ReturnTransfers.Post))
            {
                if (isNew && !ReturnRetrieved)
                {
                    if (Header.DocumentRefNumber.IsNullOrEmpty())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        #region CompactButton
        /// <summary>
        /// Removes the selected rows from Header.StockDetails, then redraws the grid.
        /// </summary>
        public async Task DeleteSelectedRecords()
        {
            var Selectedproducts = await DetailsGrid.GetSelectedRecordsAsync();
            Selectedproducts.ForEach(x =>
            {
                Header.StockDetails.Remove(x);
            });
            await DetailsGrid.Refresh();
            await ActionTooltip.CloseAsync();
        }

        #endregion

        #region Retrieve

        /// <summary>
        /// Tries sources in order: an allocated purchase-order document (send type only), then a
        /// GRN, then another transfer. The first hit wins, and a warning is shown when none is
        /// found.
        /// </summary>
        public async Task RetrieveData(string refNumber)
        {
            if (string.IsNullOrEmpty(refNumber))
            {
                return;
            }

            await TryRetrieveDataFromDLO(refNumber);
            // CopyPOToGrn sets DocumentRefNumber, so a non-null value here means the first source
            // was used.
            if (Header.DocumentRefNumber != null)
            {
                return;
            }

            var res = await GrnService.getGrnByRefNumber(refNumber, false);

            if (res != null)
            {
                await RetreiveFromStock(res);
                Header.DocumentRefNumber = res.ReferenceNumber;
                return;
            }

            var transferRes = await TransferService.GetTransfer(refNumber, false);
            if (transferRes != null)
            {
                await RetreiveFromTransfer(transferRes);
                Header.DocumentRefNumber = transferRes.ReferenceNumber;

                return;
            }

            _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
        }

        /// <summary>
        /// Line ids are reset to 0 so that the copied lines count as new lines of this document
        /// before they are resolved and appended.
        /// </summary>
        private async Task RetreiveFromTransfer(TransferHeader header)
        {
            foreach (var detail in header.StockDetails)
            {
                detail.Id = 0;
                await AutoFill(detail);
            }
            Header.StockDetails.AddRange(header.StockDetails);
            await DetailsGrid.Refresh();

            return;
        }

        /// <summary>
        /// Adds one grid row per source line and copies only its product code, letting AutoFill
        /// supply the rest. It stops as soon as AddNewDetail adds no row, for example when header
        /// validation fails.
        /// </summary>
        private async Task RetreiveFromStock(GrnHeader header)
        {
            foreach (var detail in header.StockDetails)
            {
                var countBefore = Header.StockDetails.Count;
                await AddNewDetail();
                if (Header.StockDetails.Count == countBefore)
                {
                    return;
                }
                var d = Header.StockDetails.Last();
                d.ProductCode = detail.ProductCode;
                await AutoFill(d);
                await DetailsGrid.Refresh();
            }

            return;
        }

        /// <summary>
        /// Accepts the document only when it targets one of the user's locations, has Allocated
        /// status, and has document type 4 with source type 2. Anything else, or an HTTP failure,
        /// leaves Header unchanged.
        /// </summary>
        public async Task TryRetrieveDataFromDLO(string refNumber)
        {
            if (refNumber == null || DocumentTypeId != (int)InternalTransfers.Post)
            {
                return;
            }
            try
            {
                var res = await PurchaseOrderService.getDocumentByRefNumber(refNumber);

                if (res == null ||
                    (!UserLocations.Any(x => x.LocationId == res.TargetLocationId)) ||
                    ((res.DocumentStatusId != (int)DLO_DocStatusData.Allocated)) ||
                    (res.DocumentTypeId != 4) ||
                    (res.SourceType != 2))

                {
                    return;
                }


                ReferencedPOHeader = res;

                CopyPOToGrn(res, Header);
                // The header's identity, number and status are reset so that saving creates a new
                // draft dated now.
                Header.Id = 0;
                Header.ReferenceNumber = String.Empty;
                Header.DocumentStatusId = 1;
                Header.DocumentDate = DateTime.Now;
                _ToastService.ShowSuccess(TranslateTxt("Document retrieved successfully"));
                IsChangesHappend = true;

                await UpdateAvgCostAndSTKQty();

                IsEditing = false;
                EnableDetailsEdit = true;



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
        /// Refreshes each line's stock quantity, one sequential call per line, using the header's
        /// source, date and id.
        /// </summary>
        public async Task UpdateAvgCostAndSTKQty()
        {
            foreach (TransferDetail detail in Header.StockDetails)
            {
                var res = await GetStockSummary(detail.ProductId);
                detail.StockQuantity = res.LocationStockQty;

            }
        }
        /// <summary>
        /// Passing the header id and date lets the server compute the summary for this document's
        /// position.
        /// </summary>
        public async Task<StockSummary> GetStockSummary(int productId)
        {
            return await GrnService.GetProductStockSummary(productId, Header.SourceId, Header.DocumentDate, Header.Id);
        }

        /// <summary>
        /// Both OrderedQty and Qty start at the purchase-order quantity; unit, pack ratio and unit
        /// type come from the resolved product unit.
        /// </summary>
        public void CopyPoDetailToGrn(PurchaseOrderDetail detail, TransferDetail stockDetail)
        {
            stockDetail.ProductId = detail.ProductId;
            stockDetail.OrderedQty = detail.Qty;
            stockDetail.Qty = detail.Qty;
            stockDetail.ProductCode = detail.ProductCode ?? String.Empty;
            stockDetail.ProductCodeTypeId = detail.ProductCodeTypeId;
            stockDetail.ProductName = detail.ProductName ?? String.Empty;
            stockDetail.ExactQty = detail.ExactQty ?? false;
            stockDetail.Products = detail.Products;
            var PoUnit = SetProductUnit(detail.Products, detail.ProductUnitId, false);
            stockDetail.ProductUnitId = PoUnit.Id;
            stockDetail.UnitOfMeasuresId = PoUnit.UnitOfMeasureId;
            stockDetail.PackageUnitRatio = PoUnit.PackUnits;
            stockDetail.PackageUnitTypeId = PoUnit.UnitOfMeasure.UnitTypeId;
        }
        /// <summary>
        /// Appends lines to whatever the header already holds; existing lines are kept.
        /// </summary>
        public void CopyPOToGrn(PurchaseOrderHeader PO, TransferHeader grnHeader)
        {
            grnHeader.DestinationId = PO.TargetLocationId;
            grnHeader.SourceId = PO.SourceLocationId;
            grnHeader.DocumentRefNumber = PO.ReferenceNumber;

            foreach (PurchaseOrderDetail detail in PO.DocumentDetails)
            {
                TransferDetail stockDetail = new TransferDetail();

                CopyPoDetailToGrn(detail, stockDetail);

                grnHeader.StockDetails.Add(stockDetail);
            }

        }

        #endregion
        #region Transfer/Return
        /// <summary>
        /// Set only when RetrieveTransfer finishes without an early return; IsShowEmptyPage reads
        /// it.
        /// </summary>
        public bool ReturnRetrieved { get; set; }
        public async Task RetrieveTransfer(string Ref)
        {
            RetrieveReferenceNumber = Ref;
            await RetrieveTransfer();
        }
        /// <summary>
        /// Copies an existing transfer into a fresh header. The source document must have a
        /// destination among the user's locations and a type and status that fit the page's type,
        /// otherwise nothing changes and no message is shown.
        /// </summary>
        public async Task RetrieveTransfer()
        {
            if (RetrieveReferenceNumber == null)
                return;
            try
            {
                var res = await TransferService.GetTransfer(RetrieveReferenceNumber, false);

                if (res == null || (!UserLocations.Any(x => x.LocationId == res.DestinationId)))
                {
                    return;
                }

                // A receive needs a send document that is still draft or in transit.
                if ((Header.DocumentTypeId == (int)InternalTransfers.Recieve) &&
                   ((res.DocumentTypeId != (int)InternalTransfers.Post) || (res.DocumentStatusId != DocumentStatuses.DraftId && !InventoryTransactionHelperShared.IsInTranset(res.DocumentStatusId))))
                {
                    return;
                }

                if ((Header.DocumentTypeId == (int)InternalTransfers.ReturnRequest) &&
                  ((res.DocumentTypeId != (int)InternalTransfers.Recieve) || (res.DocumentStatusId != DocumentStatuses.Posted)))
                {
                    return;
                }

                if ((Header.DocumentTypeId == (int)InternalTransfers.ReturnRequest) &&
                 (res.DocumentTypeId != (int)InternalTransfers.ReturnRequest))
                { return; }


                bool ReturnReceive = false;

                // A return-receive swaps the locations. For example, a source with A to B gives a
                // new document with source B and destination A.
                if (Header.DocumentTypeId == (int)InternalTransfers.ReturnRequest)
                {
                    ReturnReceive = true;
                }



                ReferencedGrnHeader = res;
                var grnHeader = new TransferHeader()
                {
                    SourceId = (!ReturnReceive) ? res.SourceId : res.DestinationId,
                    DestinationId = (!ReturnReceive) ? res.DestinationId : res.SourceId,
                    DocumentStatusId = 1,
                    DocumentTypeId = DocumentTypeId,
                    DocumentRefNumber = res.ReferenceNumber,
                    DocumentDate = DateTime.Now,
                    Remarks = res.Remarks,
                    StockDetails = new List<TransferDetail>()
                };

                // The referenced line objects are reused: Qty becomes the ordered quantity and ids
                // are cleared so that they save as new lines.
                foreach (var detail in res.StockDetails)
                {
                    detail.OrderedQty = detail.Qty;
                    detail.Id = 0;

                    grnHeader.StockDetails.Add(detail);
                }

                Header = grnHeader;

                _ToastService.ShowSuccess(TranslateTxt("Document retrieved successfully"));
                IsChangesHappend = true;
                IsEditing = false;

                // Retrieved lines are locked against editing but may still be deleted.
                EnableDetailsEdit = false;
                IsRetrieved = true;
                AllowDeleting = true;
            }
            catch (ValidationException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }

            ReturnRetrieved = true;
        }

        #endregion
        #region KeyDown
        /// <summary>
        /// F9 opens product search only while details are editable; Enter and ArrowDown move down,
        /// ArrowUp moves up.
        /// </summary>
        public async Task OnKeyDown(KeyboardEventArgs args, TransferDetail PODetail)
        {
            if (args.Key == "F9" && EnableDetailsEdit)
            {
                await ShowProductSearchModel(PODetail);
            }
            else
            if (args.Key == "Enter" || args.Key == "ArrowDown")
            {
                await GridMovement(PODetail);
            }
            else
            if (args.Key == "ArrowUp")
            {
                await GridMovement(PODetail, false);
            }
        }

        /// <summary>
        /// Finds the neighbouring line by LineNumber. Moving down past the last line adds a new
        /// row, and moving up past the first does nothing; when a neighbour exists the method
        /// returns without further action.
        /// </summary>
        public async Task GridMovement(TransferDetail prevDetail, bool isDown = true)
        {
            var newDetailKey = Header.StockDetails.FirstOrDefault(x => x.LineNumber == (prevDetail.LineNumber + (isDown ? 1 : -1)))?.TempKey;

            if (!newDetailKey.HasValue)
            {

                if (isDown)
                {
                    await AddNewDetail();
                    return;
                }
                else
                {
                    return;
                }
            }
        }
        #endregion
    }

}
