/*
 * Runs a Blazor page for goods-received notes, delivery notes, and purchase and sales returns, all
 * held as a GrnHeader with GrnDetail rows. On initialization it loads dictionary text, currencies,
 * user locations and policies. It then either builds a blank header or loads one by POId, and can
 * pull lines from a referenced order or a posted stock document. Grid edits flow through AutoFill,
 * SetPrice and the CalculateValues family, which keep each row's amount, discount and tax
 * consistent with the header's tax type. SaveBatchHandler validates header and rows in a fixed
 * order before creating, updating or saving-and-posting through IGrnService, then reloads the
 * header. Shared flags (isNew, IsApproved, IsChangesHappend, EnableHeaderEdit, EnableDetailsEdit)
 * decide which buttons the page offers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;

using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.XlsIO;
using Syncfusion.Blazor.DropDowns;
using BlazorInputFile;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Custom_Exceptions;
using System.Linq;
using System.Net.Http;
using static EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers;
using Microsoft.JSInterop;
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using static EldeLin.Blazor.Shared.Components.SearchSuppliers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Specializes CommonTransactionFunctions for GrnHeader and GrnDetail. DetailsGrid,
    /// DocumentTypeId, Perms, CurrencyRate, ChoosenCurrency, ChoosenLocation and the policy flags
    /// are not declared here, so they come from the base class and are read throughout.
    /// </summary>
    public class GrnDetailsBase : CommonTransactionFunctions<GrnHeader, GrnDetail>
    {
        #region flags
        /// <summary>
        /// Backing flag for HideEditButton. The getter ORs it with IsApproved, isNew and
        /// IsChangesHappend, so it decides visibility on its own only when none of those states is
        /// set.
        /// </summary>
        private bool _hideEditButton;

        /// <summary>
        /// Picks which posting rule the page follows. AllowInvetoryPostingPolicy accepts CallerId 1
        /// only when inventory posting is allowed, and CallerId 2 only when it is not. CallerId 2
        /// also hides both return buttons.
        /// </summary>
        [Parameter]
        public int CallerId { get; set; } = 1;

        /// <summary>
        /// Starts true. It is cleared when an existing document loads, when a stock document is
        /// retrieved, after Discard, and when the grid adds a batch row.
        /// </summary>
        public bool DisablePriceRetrieveMethod { get; set; } = true;
        #endregion

        #region Parameters
        /// <summary>
        /// Id of the document to open. A value of 0 means a new document, which OnInitializedAsync
        /// builds from defaults instead of loading it from the service.
        /// </summary>
        [Parameter]
        public int POId { get; set; }
        /// <summary>
        /// Switches the page to service lines. Locations are requested with !ServicesOnly, saving
        /// requires service lines instead of product lines, and duplicate and row validation are
        /// skipped.
        /// </summary>
        [Parameter]
        public bool ServicesOnly { get; set; }

        /// <summary>
        /// Number of the source document to retrieve from. On a new document OnInitializedAsync
        /// retrieves it at once. While it is non-empty, CheckAllowEditingReferencedDocument applies
        /// the edit-based-on-reference policies.
        /// </summary>
        [Parameter]
        public string RetrieveReferenceNumber { get; set; }

        #endregion Parameters

        #region Injectables
        [Inject] public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public IGrnService GrnService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public IPriceListService PriceListService { get; set; }
        #endregion

        #region events
        /// <summary>
        /// Set to true only as the last step of OnInitializedAsync, after the header and all
        /// lookups are ready.
        /// </summary>
        public bool RenderPage { get; set; }
        public bool isNew { get; set; }
        public bool IsApproved { get; set; }
        /// <summary>
        /// Marks unsaved changes. While it is true, Post, UnPost, Delete, both return actions and
        /// the Edit button stay hidden, until a save, Discard or reload clears it.
        /// </summary>
        public bool IsChangesHappend { get; set; }
        public bool HideEditButton
        {
            get
            {
                // A true result hides Edit. Any of the approved, new or changed states forces Edit
                // hidden whatever the stored flag holds.
                return _hideEditButton || IsApproved || isNew || IsChangesHappend;
            }
            set
            {
                // Both branches store the requested value, so the stored flag always equals value.
                // When it ends up false, both edit modes are switched off, which is how EndEdit
                // leaves edit mode.
                if (value && (IsApproved || isNew || IsChangesHappend))
                    _hideEditButton = true;
                else
                    _hideEditButton = value;

                if (!_hideEditButton)
                {
                    EnableDetailsEdit = false;
                    EnableHeaderEdit = false;
                }
            }
        }
        /// <summary>
        /// Save shows only while Edit is hidden, the document is not posted or rejected, and the
        /// reference policies allow editing. The last call also clears both edit flags whenever it
        /// returns false.
        /// </summary>
        public bool ShowSaveButton => HideEditButton && !IsApproved && CheckAllowEditingReferencedDocument();
        public bool IsRetrieved { get; set; }
        public bool EnableHeaderEdit { get; set; }
        public bool EnableDetailsEdit { get; set; }
        public bool ShowLoader { get; set; }
        public bool ShowReturns { get; set; }
        /// <summary>
        /// Translation table loaded in OnInitializedAsync. TranslateTxt and ReplaceAndTranslateTxt2
        /// read it for every user message on the page.
        /// </summary>
        public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Company price lists. CheckDocumentType loads them only for delivery notes and sales
        /// returns, and SetChoosenPriceList looks up the header's PriceGroupId here.
        /// </summary>
        public List<PriceListView> PriceLists { get; set; } = new List<PriceListView>();
        public PriceListView ChoosenPriceList { get; set; } = new PriceListView();

        public GrnHeader Header { get; set; } = new GrnHeader();
        /// <summary>
        /// Source stock document for returns. CheckDetailInReference and the return-quantity rules
        /// in ValidateInsertedDetails read its lines.
        /// </summary>
        public GrnHeader ReferencedGrnHeader { get; set; } = new GrnHeader();
        /// <summary>
        /// Source order for goods-received and delivery notes. It stays null until a retrieval or a
        /// load sets it, which ShowPartialPO and the exact-quantity check rely on.
        /// </summary>
        public PurchaseOrderHeader ReferencedPOHeader { get; set; }
        /// <summary>
        /// Other documents that use the loaded header's ReferenceNumber. Fetched only for existing
        /// goods-received and delivery notes.
        /// </summary>
        public IEnumerable<GrnHeader> HeadersUseReference { get; set; }

        /// <summary>
        /// Header discount as a percentage of the product plus service subtotals.
        /// SetDiscountPercentageFromAmount fills it and ValidDiscountPercentage checks it.
        /// </summary>
        public double? DiscountPercentageFromAmount { get; set; }
        /// <summary>
        /// Company main currency. Falls back to the first loaded currency when no currency matches.
        /// </summary>
        public Currencies UserCurrency { get; set; } = new Currencies();

        public AdditionalCostsComponent AdditionalCostsComponent { get; set; }
        public StockServiceDetailsComponent StockServiceDetailsComponent { get; set; }
        public AddProductReference AddProductReferenceComp { get; set; }
        public SearchProductComponent SearchModal { get; set; }
        public ExpiryProductBarcodeSelect ExpiryProductBarcodeSelect { get; set; }
        /// <summary>
        /// Row that the search modal, the new-code handler and AutoFill write into. It is set when
        /// a row is selected or a lookup starts.
        /// </summary>
        public GrnDetail PODetailToEdit { get; set; } = new GrnDetail();
        public CreateProductDialog CreateProductDialogRef { get; set; }
        public void ChangeHappened()
        {
            IsChangesHappend = true;
        }
        public bool ShowRightButtons()
        {
            return (!EnableDetailsEdit && !EnableHeaderEdit);
        }
        /// <summary>
        /// Example: with inventory posting allowed, a page opened with CallerId 1 may post, create
        /// vouchers and unpost, while CallerId 2 may not. With posting disallowed the reverse
        /// holds.
        /// </summary>
        public bool AllowInvetoryPostingPolicy()
        {
            return ((AllowInventoryPosting && CallerId == 1) || (!AllowInventoryPosting && CallerId == 2));
        }
        /// <summary>
        /// Post needs the posting rule, a saved document that is neither posted nor rejected, no
        /// pending changes and the POST permission key.
        /// </summary>
        public bool CheckShowPost()
        {
            if (!AllowInvetoryPostingPolicy())
                return false;

            if (!IsApproved && !isNew && !IsChangesHappend && Perms.ContainsKey("POST"))
                return true;

            return false;

        }
        /// <summary>
        /// UnPost needs status 8 together with IsApproved, a saved document without pending
        /// changes, and the UnPost permission key.
        /// </summary>
        public bool CheckShowUnPost()
        {
            if (!AllowInvetoryPostingPolicy())
                return false;

            if (Header.DocumentStatusId == 8 && IsApproved && !isNew && !IsChangesHappend && Perms.ContainsKey("UnPost"))
                return true;
            return false;
        }
        /// <summary>
        /// Delete is limited to saved documents still in New status, with no pending changes and
        /// the DELETE permission key.
        /// </summary>
        public bool CheckShowDelete()
        {
            if (Perms.ContainsKey("DELETE") && !IsChangesHappend && Header.DocumentStatusId == (byte)ETransactionStatus.New && !isNew)
                return true;

            return false;
        }
        /// <summary>
        /// Purchase return is offered only from an approved, saved, unchanged goods-received note
        /// at status 8, and never when CallerId is 2.
        /// </summary>
        public bool CheckShowPurchaseReturn()
        {
            if (CallerId == 2)
                return false;

            if (Header.DocumentStatusId == 8 && IsApproved && !isNew && !IsChangesHappend && Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
                return true;
            return false;
        }
        /// <summary>
        /// Follows the purchase-return rule, but for delivery notes, and is also hidden on
        /// service-only pages.
        /// </summary>
        public bool CheckShowSalesReturn()
        {
            if (CallerId == 2)
                return false;

            if (Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote && !ServicesOnly && Header.DocumentStatusId == 8 && IsApproved && !isNew && !IsChangesHappend)
                return true;

            return false;
        }
        /// <summary>
        /// Voucher creation is offered at status 8 when the header has no voucher yet, or when
        /// voucher deletion is disallowed and the linked voucher is cancelled. A null voucher
        /// status counts as 0 here.
        /// </summary>
        public bool CheckShowCreateVoucher()
        {

            if (!AllowInvetoryPostingPolicy())
                return false;

            if (Header.DocumentStatusId == 8 && (Header.VoucherRefId == null || (AllowVoucherDeletion == false && (Header.VoucherStatusId ?? 0) == (byte)AccountTransactionStatus.Cancelled)))
                return true;
            return false;
        }
        /// <summary>
        /// Duplicate needs the ADD permission and is refused for both return document types.
        /// </summary>
        public bool CheckShowDuplicate()
        {
            if (!Perms.ContainsKey("ADD") || Header.DocumentTypeId == (byte)EDocumentType.PurchaseReturn || Header.DocumentTypeId == (byte)EDocumentType.SalesReturn)
                return false;

            return true;
        }
        /// <summary>
        /// Header fields stay read-only once the document has a source reference, outside edit
        /// mode, and after approval.
        /// </summary>
        public bool CheckEnableHeaderEdit()
        {
            if (!Header.DocumentRefNumber.IsNullOrEmpty() || !EnableHeaderEdit || IsApproved)
                return false;
            return true;
        }
        /// <summary>
        /// Shows the exact-quantity column when any row is marked ExactQty. An empty row list gives
        /// false.
        /// </summary>
        public bool ShowExactQtyColumn()
        {
            return Header.StockDetails.Any(x => x.ExactQty == true);
        }
        /// <summary>
        /// A null grid makes the comparison false, so deleting rows stays off until the grid exists
        /// and row editing is on.
        /// </summary>
        public bool AllowDeleteSelectedRows()
        {
            return DetailsGrid?.SelectedRecords.Count > 0 && EnableDetailsEdit;
        }
        /// <summary>
        /// Title follows the page's DocumentTypeId. Validation messages reuse it so they name the
        /// same column the user sees.
        /// </summary>
        public string GetQtyColumnTitle()
        {
            switch (DocumentTypeId)
            {
                case (byte)EDocumentType.GoodsReceivedNote:
                    return "Received Qty";
                case (byte)EDocumentType.PurchaseReturn:
                case (byte)EDocumentType.SalesReturn:
                    return "Returned Qty";
                case (byte)EDocumentType.DeliveryNote:
                    return "Outgoing Qty";
                default:
                    return "Qty";
            }
        }
        public void PartnerIsSelected(bool arg)
        {
            EnableDetailsEdit = arg;
        }
        /// <summary>
        /// Missing keys give null, because GetValueOrDefault returns the default of string.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PODictionary.GetValueOrDefault(Txt);
        }
        #endregion

        #region Open/Close modal functions
        /// <summary>
        /// Goods-received and delivery notes open their source order. Returns open their source
        /// stock document.
        /// </summary>
        public void OpenReferencedTransactionDialog()
        {
            if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote || Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote)
            {
                OpenEntryModal(ReferencedPOHeader.Id, ReferencedPOHeader.DocumentTypeId);
            }
            else
            {
                OpenEntryModal(ReferencedGrnHeader.Id, ReferencedGrnHeader.DocumentTypeId);
            }
        }
        /// <summary>
        /// Delivery notes and sales returns ask the dialog to show the sales price. The header's
        /// SupplierId is passed along.
        /// </summary>
        public async Task OpenAddNewProductDialog()
        {
            var ShowSalesPrice = IsDeliveryNoteOrSaleReturn();

            await CreateProductDialogRef.OpenDialogFromTransactions(Header!.SupplierId, ShowSalesPrice);
        }

        #endregion

        #region page load

        #region OnInitializedAsync
        /// <summary>
        /// Order matters here. Policies load before the header is built, because reference
        /// retrieval reads them. CheckDocumentType runs before CheckDocumentStatus, so the status
        /// check sets IsApproved last. Row totals are computed only after currency and rate are
        /// settled.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                await base.OnInitializedAsync();

                PODictionary = await GrnService.GetDictionary(4);
                var Data = await CurrencyService.GetCurrencies();
                currencies = Data.ToList();

                // Takes the company main currency id from the active company. If no currency
                // matches, the first one is used, which needs at least one currency in the list.
                UserCurrency = currencies.FirstOrDefault(x => x.Id == SharedAuthService?.ActiveCompany.MainCurrencyId) ?? currencies.First();


                // Stock locations are requested unless the page is service-only.
                UserLocations = (await UserLocationAccessService.GetUserLocations(!ServicesOnly)).ToList();

                await GetPolicies();

                // New document: defaults come from the user currency and the default location, or
                // the first location. The price-retrieval method is latest retail price for
                // delivery notes and sales returns, and average cost otherwise.
                if (POId == 0)
                {
                    isNew = true;
                    EnableHeaderEdit = true;
                    SetChoosenCurrency(UserCurrency.Id);

                    ChoosenLocation = UserLocations.FirstOrDefault(x => x.IsDefault) ?? UserLocations.First();

                    Header = new GrnHeader()
                    {
                        DocumentDate = DateTime.Now,
                        CurrencyId = ChoosenCurrency.Id,
                        DocumentTypeId = DocumentTypeId,
                        TargetLocationId = ChoosenLocation.LocationId,
                        PriceRetrieveMethodId = (byte)(IsDeliveryNoteOrSaleReturn() ? ERetailPrice.LatestRetailPrice : ERetailPrice.Average)
                    };

                    // A reference passed in by the caller fills the header immediately. The
                    // closed-month check that follows only shows a notice and does not stop the
                    // page.
                    if (!RetrieveReferenceNumber.IsNullOrEmpty())
                    {
                        await RetrieveFromReference();
                    }

                    if (await IsMonthClosed(Header.DocumentDate.Value))
                    {
                        var msg = TranslateTxt("Financial Month for the selected date is Closed, changes made in this document will not be saved");
                        _ToastService.ShowInfo(msg);
                    }
                }
                else
                {
                    // Existing document: currency and location follow the stored header, and every
                    // row takes the current CurrencyRate before totals are recalculated below.
                    Header = await GrnService.getSingleGrnHeader(POId);
                    SetChoosenCurrency(Header.CurrencyId);
                    SetChoosenLocation(Header.TargetLocationId);
                    CheckPageDocTypeAndEntryDocType(Header.DocumentTypeId);
                    Header.StockDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
                    // Loaded documents let the user change the price-retrieval method.
                    DisablePriceRetrieveMethod = false;

                    // Uses the page's DocumentTypeId, not the header's. A null ReferenceNumber is
                    // sent as an empty string.
                    if (DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote || DocumentTypeId == (byte)EDocumentType.DeliveryNote)
                    {
                        HeadersUseReference = await GrnService.GetAllHeadersUseReference(Header.ReferenceNumber ?? string.Empty);
                    }
                }

                // When the header points to a source document, the source is loaded so reference
                // checks and the referenced-document dialog have data. Returns set IsRetrieved to
                // false, while goods-received and delivery notes set it to true.
                if (Header.DocumentRefNumber != null)
                {
                    if (IsReturnDocument())
                    {
                        IsRetrieved = false;
                        RetrieveReferenceNumber = Header.DocumentRefNumber;
                        ReferencedGrnHeader = await GrnService.getGrnByRefNumber(Header.DocumentRefNumber, false);
                    }
                    if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote || Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote)
                    {
                        IsRetrieved = true;
                        RetrieveReferenceNumber = Header.DocumentRefNumber;
                        ReferencedPOHeader = await PurchaseOrderService.getDocumentByRefNumber(Header.DocumentRefNumber, true);
                    }

                }

                // Number formats come from the decimal places of the chosen and user currencies.
                NumberFormatString = GetFormatString(ChoosenCurrency.DecimalPlaces);
                UserCurrencyFormat = GetFormatString(UserCurrency.DecimalPlaces);

                // Rows are recalculated at this point because CalculateValues reads Header.TaxType
                // and each row's price, which are now final.
                Header.StockDetails.ForEach(x => CalculateValues(x));

                // CheckDocumentType clears IsApproved for non-sales types. CheckDocumentStatus
                // then sets it from the actual status, and CheckAllowEditingReferencedDocument may
                // switch editing off.
                await CheckDocumentType();
                CheckDocumentStatus();
                CheckAllowEditingReferencedDocument();
                SetChoosenPriceList();

                RenderPage = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads all policies, then reads single ones by id into the base-class flags. Edit,
        /// posting, validation and auto-post behaviour across the page depend on these values.
        /// </summary>
        public async Task GetPolicies()
        {
            await PolicyService.GetAllPolicies();
            RepresentitiveRequired = (await PolicyService.getSinglePolicy(14)).PolicyValue;
            AllowInventoryPosting = (await PolicyService.getSinglePolicy(15)).PolicyValue;
            AllowEditingBasedOnPO = (await PolicyService.getSinglePolicy(1)).PolicyValue;
            AllowEditingDeliveryNoteBasedOnSaleOrder = (await PolicyService.getSinglePolicy(35)).PolicyValue;
            AllowRecivingGreaterOrdered = (await PolicyService.getSinglePolicy(2)).PolicyValue;
            AllowVoucherDeletion = (await PolicyService.getSinglePolicy(17)).PolicyValue;
            ProductSupplierReferenceRequired = (await PolicyService.getSinglePolicy(16)).PolicyValue;
            AllowReturnsWithoutReference = (await PolicyService.getSinglePolicy(31)).PolicyValue;
            AllowNegativeStock = (await PolicyService.getSinglePolicy(13)).PolicyValue;
            AllowSellingExpiredProducts = (await PolicyService.getSinglePolicy(37)).PolicyValue;
            // Policy 25 supplies the goods-received amount ceiling through its BatchSize value. A
            // null ceiling disables that check in SaveBatchHandler.
            MaximumAllowedAmount = (await PolicyService.getSinglePolicyV2(25)).BatchSize;
            AutoPostWhenSaving = (await PolicyService.getSinglePolicyV2(38)).PolicyValue;
            AutoCreateVoucher = (await PolicyService.getSinglePolicyV2(21)).PolicyValue;
        }
        /// <summary>
        /// Only delivery notes and sales returns load price lists. Every other type resets
        /// IsApproved, which CheckDocumentStatus recomputes right after.
        /// </summary>
        public async Task CheckDocumentType()
        {
            switch (DocumentTypeId)
            {
                case (byte)EDocumentType.DeliveryNote:
                case (byte)EDocumentType.SalesReturn:
                    PriceLists = (await PriceListService.GetCompanyPriceLists()).ToList();
                    break;
                default:
                    IsApproved = false;
                    break;
            }
        }

        /// <summary>
        /// A new return with no retrieved source shows an empty page when returns without a
        /// reference are disallowed.
        /// </summary>
        public bool IsShowEmptyPage()
        {
            return IsReturnDocument() && isNew && !ReturnRetrieved && !AllowReturnsWithoutReference;
        }

        /// <summary>
        /// When true, a retrieved stock document keeps all its lines and row editing stays off.
        /// When false, lines are cleared or kept editable, depending on the type.
        /// </summary>
        public bool IsRetrieveAllProducts { get; set; }
        /// <summary>
        /// Set only when RetrieveStockHeader reaches its end. Early exits on an unsuitable source
        /// leave it false.
        /// </summary>
        public bool ReturnRetrieved { get; set; }
        #endregion

        #region Retrieve data

        /// <summary>
        /// Retrieve Detail based on reference number (retrive from both PO and GRN)
        /// </summary>
        /// <returns></returns>
        public async Task RetrieveFromReference()
        {
            // Routes by the header's type. Returns retrieve a posted stock document,
            // goods-received and delivery notes retrieve an order, and other types do nothing.
            if (Header.DocumentTypeId == (byte)EDocumentType.PurchaseReturn || Header.DocumentTypeId == (byte)EDocumentType.SalesReturn)
            {
                await RetrieveStockHeader();
            }
            else if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote || Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote)
            {
                await RetrieveDocumentHeader();
            }
        }

        /// <summary>
        /// Replaces the stored reference before retrieving, so later reference checks use the new
        /// number.
        /// </summary>
        public async Task ReRetrieveData(string refNumber)
        {
            RetrieveReferenceNumber = refNumber;
            await RetrieveFromReference();
        }

        /// <summary>
        /// Refreshes the grid after retrieval, including when the helper returned early without
        /// changing anything.
        /// </summary>
        public async Task RetrieveButtonClicked()
        {
            await RetrieveFromReference();
            if (DetailsGrid != null)
                await DetailsGrid.Refresh();
        }

        public async Task RetrieveDocumentHeader()
        {
            if (RetrieveReferenceNumber == null)
                return;
            try
            {
                // The source must exist, sit in one of the user's locations, and be approved. It
                // must also match the page type: purchase or planned purchase orders for
                // goods-received notes, sales orders for delivery notes.
                var res = await PurchaseOrderService.getDocumentByRefNumber(RetrieveReferenceNumber);
                if (DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
                {
                    if (res == null || !UserLocations.Any(x => x.LocationId == res.TargetLocationId) || res.DocumentStatusId != (byte)ETransactionStatus.Approved || (res.DocumentTypeId != (byte)EDocumentType.PurchaseOrder && res.DocumentTypeId != (byte)EDocumentType.PlannedPurchaseOrder))
                    {
                        _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                        return;
                    }
                }
                if (DocumentTypeId == (byte)EDocumentType.DeliveryNote)
                {
                    if (res == null || !UserLocations.Any(x => x.LocationId == res.TargetLocationId) || res.DocumentStatusId != (byte)ETransactionStatus.Approved || res.DocumentTypeId != (byte)EDocumentType.SalesOrder)
                    {
                        _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                        return;
                    }
                }
                if (res.DocumentTypeId == (byte)EDocumentType.PlannedPurchaseOrder && res.RetrieveDate != null)
                {
                    // Days passed since the last retrieve date must reach the frequency before
                    // the order can be retrieved again.
                    var dayspassed = (DateTime.Now - res.RetrieveDate).Value.Days;
                    // Example: last retrieved 3 days ago with Frequency 7 shows the warning with
                    // (4), and nothing is copied.
                    if (dayspassed < res.Frequency)
                    {
                        _ToastService.ShowWarning(TranslateTxt("Cannot retrieve this Planned PO Now you, can after days") + "(" + (res.Frequency - dayspassed) + ")");
                        return;
                    }
                }
                // The order is kept for later reference checks, then copied onto the current
                // header. Copied rows are appended to any rows the header already holds.
                ReferencedPOHeader = res;
                CopyPOToGrn(res, Header);

                // Switches to the order's currency, which also rewrites every row's CurrencyRate.
                // The currency must be in the loaded list, or First throws.
                var Currency = currencies.First(x => x.Id == res.CurrencyId);
                ChangeInCurrency(Currency);

                // The header becomes an unsaved New document dated now, with Manual as its
                // price-retrieval method.
                Header.Id = 0;
                Header.ReferenceNumber = string.Empty;
                Header.DocumentStatusId = (byte)ETransactionStatus.New;
                Header.DocumentDate = DateTime.Now;
                Header.PriceRetrieveMethodId = (byte)ERetailPrice.Manual;
                Header.StockDetails.ForEach(x => CalculateValues(x));
                // Each row then gets the current company average cost and location stock quantity,
                // at one service call per row.
                await UpdateAvgCostAndSTKQty();

                _ToastService.ShowSuccess(TranslateTxt("Document retrieved successfully"));
                IsChangesHappend = true;
                IsRetrieved = true;
                // Row editing is granted only when the reference policy for this document type
                // allows it.
                if (CheckAllowEditingReferencedDocument())
                    EnableDetailsEdit = true;
                if (DetailsGrid != null)
                    await DetailsGrid.Refresh();
                if (StockServiceDetailsComponent != null)
                    await StockServiceDetailsComponent.RefreshGrid();
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(ex.Message ?? "");
            }
        }

        private async Task UpdateAvgCostAndSTKQty()
        {
            foreach (var detail in Header.StockDetails)
            {
                var stockSummary = await GetStockSummary(detail.ProductId);
                detail.AvgCost = stockSummary.CompanyAvgCost;
                detail.StockQuantity = stockSummary.LocationStockQty;
            }
        }

        public async Task RetrieveStockHeader()
        {
            if (RetrieveReferenceNumber == null)
                return;
            try
            {
                // Only a posted stock document in one of the user's locations qualifies. Sales
                // returns need a delivery note as source, and purchase returns need a
                // goods-received note.
                var res = await GrnService.getGrnByRefNumber(RetrieveReferenceNumber, false);
                if (res == null || !UserLocations.Any(x => x.LocationId == res.TargetLocationId) || res.DocumentStatusId != (byte)ETransactionStatus.Posted)
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                    return;
                }

                if (DocumentTypeId == (byte)EDocumentType.SalesReturn && res.DocumentTypeId != (byte)EDocumentType.DeliveryNote)
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                    return;
                }

                if (DocumentTypeId == (byte)EDocumentType.PurchaseReturn && res.DocumentTypeId != (byte)EDocumentType.GoodsReceivedNote)
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                    return;
                }

                if (Header.DocumentTypeId == (byte)EDocumentType.SalesReturn)
                {
                    // Sales-return rows take absolute quantities, so a source quantity of -3
                    // becomes 3.
                    res.StockDetails.ForEach(x => x.Qty = (double)Math.Abs(x.Qty));
                }

                //copy the entire document, delete the detail records afterwards
                Header = res.GetClone();
                // ReferencedGrnHeader keeps the source lines for CheckDetailInReference and the
                // return-quantity rules.
                ReferencedGrnHeader = res.GetClone();

                var Currency = currencies.First(x => x.Id == res.CurrencyId);
                ChangeInCurrency(Currency);

                // The new header takes the page type, today's date, New status, manual pricing and
                // the source number as DocumentRefNumber. Voucher, additional costs and its own
                // number are cleared.
                Header.Id = 0;
                Header.DocumentTypeId = DocumentTypeId;
                Header.DocumentDate = DateTime.Now;
                Header.DocumentStatusId = (byte)ETransactionStatus.New;
                Header.DocumentRefNumber = res.ReferenceNumber;
                Header.PriceRetrieveMethodId = (byte)ERetailPrice.Manual;
                Header.VoucherRefId = null;
                Header.AdditionalCosts = null;
                Header.ReferenceNumber = string.Empty;

                _ToastService.ShowSuccess(TranslateTxt("Document retrieved successfully"));
                IsChangesHappend = true;
                DisablePriceRetrieveMethod = false;

                // Example: with IsRetrieveAllProducts true, every line is kept as a new row whose
                // OrderedQty equals the source quantity, and editing stays off. With it false,
                // return lines are kept the same way but remain editable.
                EnableDetailsEdit = !IsRetrieveAllProducts;
                IsRetrieved = IsRetrieveAllProducts;
                if (IsRetrieveAllProducts)
                {
                    // Resetting Id makes each line save as a new row. OrderedQty later caps the
                    // returned quantity in ValidateInsertedDetails.
                    Header.StockDetails.ForEach(x => { x.Id = 0; x.OrderedQty = x.Qty; CalculateValues(x); });
                    if (!IsReturnDocument() && Header.StockServiceDetails != null)
                    {
                        Header.StockServiceDetails.ForEach(x => { x.Id = 0; });
                    }

                }
                else
                {
                    // Non-return pages start with no product lines. Service lines are always
                    // removed in this branch.
                    if (!IsReturnDocument())
                    {
                        Header.StockDetails.Clear();
                    }
                    else
                    {
                        Header.StockDetails.ForEach(x => { x.Id = 0; x.OrderedQty = x.Qty; CalculateValues(x); });
                    }
                    //remove stockservice details
                    if (Header.StockServiceDetails != null)
                    {
                        Header.StockServiceDetails.Clear();
                    }
                }
                if (DetailsGrid != null)
                    await DetailsGrid.Refresh();
            }
            catch (Exception)
            {
                throw;
            }
            ReturnRetrieved = true;
        }

        /// <summary>
        /// Copies header fields, then converts each order line and service line. The service list
        /// is created on first use when the header has none.
        /// </summary>
        public void CopyPOToGrn(PurchaseOrderHeader PO, GrnHeader grnHeader)
        {

            grnHeader.SupplierId = PO.SupplierId;
            grnHeader.CurrencyId = PO.CurrencyId;
            grnHeader.TargetLocationId = PO.TargetLocationId;
            grnHeader.IsDiscountByInvoice = PO.IsDiscountByInvoice;
            grnHeader.TaxType = PO.TaxType;
            grnHeader.DocumentRefNumber = PO.ReferenceNumber;
            grnHeader.DocumentTerms = PO.DocumentTerms;
            grnHeader.PriceGroupId = PO.PriceGroupId;
            grnHeader.DiscountPercent = PO.DiscountPercent;
            grnHeader.DiscountAmount = PO.DiscountAmount;
            grnHeader.TaxAmount = PO.TaxAmount;
            grnHeader.TotalAmount = PO.TotalAmount;
            grnHeader.RepresentiveId = PO.RepresentiveId;
            //----------------------
            foreach (var detail in PO.DocumentDetails)
            {
                var PoDetail = new GrnDetail();
                CopyPoDetailToGrn(detail, PoDetail);
                grnHeader.StockDetails.Add(PoDetail);
            }
            if (PO.DocumentServiceDetails != null)
            {
                foreach (var DocService in PO.DocumentServiceDetails)
                {
                    var stoccService = new StockServiceDetailView();
                    CopyPoServiceToGrn(DocService, stoccService);

                    if (grnHeader.StockServiceDetails == null) grnHeader.StockServiceDetails = new List<StockServiceDetailView>();
                    grnHeader.StockServiceDetails.Add(stoccService);
                }
            }
        }
        /// <summary>
        /// OrderedQty and Qty both start at the ordered quantity, so a line received in full needs
        /// no edit. Unit fields come from SetProductUnit on the product's unit list, whose unit of
        /// measure must be loaded.
        /// </summary>
        public void CopyPoDetailToGrn(PurchaseOrderDetail detail, GrnDetail stockDetail)
        {
            stockDetail.ProductId = detail.ProductId;
            stockDetail.OrderedQty = detail.Qty;
            stockDetail.Qty = detail.Qty;
            stockDetail.UnitCost = detail.UnitCost;
            stockDetail.FreeOfCost = detail.FreeOfCost;


            stockDetail.ProductCode = detail.ProductCode;
            stockDetail.ProductCodeTypeId = detail.ProductCodeTypeId;
            stockDetail.Price = detail.Price;
            stockDetail.ProductName = detail.ProductName;
            stockDetail.TaxAmount = detail.TaxAmount;
            stockDetail.TaxPercentage = detail.TaxPercentage;
            stockDetail.TaxId = detail.TaxId;
            stockDetail.DiscountAmount = detail.DiscountAmount;
            stockDetail.DiscountPercentage = detail.DiscountPercentage;
            stockDetail.Amount = detail.Amount;
            stockDetail.FxNet = detail.FxNet;
            stockDetail.Net = detail.Net;
            stockDetail.CurrencyRate = detail.CurrencyRate;
            stockDetail.ExactQty = detail.ExactQty;
            stockDetail.Products = detail.Products;

            var pu = SetProductUnit(detail.Products, detail.ProductUnitId);

            stockDetail.ProductUnitId = pu.Id;
            stockDetail.UnitOfMeasuresId = pu.UnitOfMeasureId;
            stockDetail.PackageUnitRatio = pu.PackUnits;
            stockDetail.PackageUnitTypeId = pu.UnitOfMeasure.UnitTypeId;
        }

        public void CopyPoServiceToGrn(DocumentServiceDetailView DocService, StockServiceDetailView stockService)
        {
            stockService.ServiceId = DocService.ServiceId;
            stockService.Qty = DocService.Qty;
            stockService.DiscountAmount = DocService.DiscountAmount;
            stockService.DiscountPercentage = DocService.DiscountPercentage;
            stockService.Price = DocService.Price;
            stockService.TotalAmount = DocService.TotalAmount;
            stockService.TaxId = DocService.TaxId;
            stockService.TaxAmount = DocService.TaxAmount;
            stockService.TaxPercentage = DocService.TaxPercentage;
            stockService.Description = DocService.Description;
        }

        #endregion

        #endregion

        #region save and pust and etc functions

        /// <summary>
        /// After a save, a posted document that still has no voucher while auto-create is on gets
        /// an informational toast. SaveBatchHandler does not use the returned value.
        /// </summary>
        public bool ValidateVoucherCreation()
        {
            if (Header.DocumentStatusId == (byte)ETransactionStatus.Posted && Header.VoucherRefId.IsNullOrDefault() && AutoCreateVoucher)
            {
                _ToastService.ShowInfo(TranslateTxt("Unable to Auto-Create voucher, please create it manually"));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns false and locks both edit modes for a referenced goods-received note whose order
        /// policy forbids editing, or a referenced delivery note whose sales-order policy forbids
        /// it. Without a reference this always returns true.
        /// </summary>
        public bool CheckAllowEditingReferencedDocument()
        {
            if (!RetrieveReferenceNumber.IsNullOrEmpty())

            {
                if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote && !AllowEditingBasedOnPO)
                {
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    return false;
                }
                if (Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote && !AllowEditingDeliveryNoteBasedOnSaleOrder)
                {
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Posted and rejected documents are locked and marked approved. Otherwise a new document
        /// needs ADD and a saved one needs EDIT; a missing permission locks editing and shows a
        /// warning.
        /// </summary>
        public void CheckDocumentStatus()
        {
            switch (Header.DocumentStatusId)
            {
                case (byte)ETransactionStatus.Posted:
                case (byte)ETransactionStatus.Rejected:
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsApproved = true;
                    break;
                default:
                    IsApproved = false;
                    if (isNew && !Perms.ContainsKey("ADD"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                        return;
                    }
                    if (!isNew && !Perms.ContainsKey("EDIT"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                        return;
                    }
                    break;
            }

        }
        /// <summary>
        /// To check if the Partial Purchase order event should be triggered or not
        /// </summary>
        /// <returns></returns>
        public bool ShowPartialPO()
        {
            // True only for goods-received notes with a loaded source order. SaveBatchHandler then
            // marks a partial order on first save.
            return DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote && ReferencedPOHeader != null;
        }

        /// <summary>
        /// Shared message text. ValidDiscountPercentage overwrites it with the failure reason, and
        /// SaveBatchHandler translates whatever it holds.
        /// </summary>
        string InvalidDiscountMessage = "The total discount exceed the allowed percentage for this price list";

        /// <summary>
        /// Checks only delivery notes, and only when a price list is chosen and the header discount
        /// is non-zero.
        /// </summary>
        public bool ValidDiscountPercentage()
        {
            if (DocumentTypeId != (byte)EDocumentType.DeliveryNote)
                return true;
            if (ChoosenPriceList == null || DiscountPercentageFromAmount == null || DiscountPercentageFromAmount == 0)
                return true;

            // A date-restricted list needs a start date; with none, the document counts as outside
            // the range. Example: a range from the 1st to the 31st accepts a document dated the
            // 15th. A missing end date leaves the range open-ended.
            if (ChoosenPriceList.DateRistricted == true)
            {
                if (Header.DocumentDate != null)
                {
                    bool isAfterOrSameStartDate = ChoosenPriceList.StartDate != null ? Header.DocumentDate.Value.Date >= ChoosenPriceList.StartDate.Value.Date : false;
                    bool isBeforeOrSameEndDate = ChoosenPriceList.EndDate == null || (ChoosenPriceList.EndDate != null && Header.DocumentDate.Value.Date <= ChoosenPriceList.EndDate.Value.Date);

                    if (!isAfterOrSameStartDate || !isBeforeOrSameEndDate)
                    {
                        InvalidDiscountMessage = "Cannot apply Discount! Document Date is outside the Price List's Date Restriction Range";
                        return false;
                    }
                }
            }

            // Example: a 12 percent header discount against a list allowing 10 fails. A list with
            // no percentage allows 0, so any discount fails.
            if (DiscountPercentageFromAmount > (ChoosenPriceList.DiscountPercentage ?? 0))
            {
                InvalidDiscountMessage = "The total discount exceed the allowed percentage for this price list";
                return false;
            }
            else return true;
        }
        /// <summary>
        /// Prices are locked outside row edit mode, on returns when returns must have a reference,
        /// and on referenced documents that AllowEditingBasedOnReference forbids.
        /// </summary>
        public bool EnablePriceEdit()
        {
            if (!EnableDetailsEdit) return false;
            if (IsReturnDocument() && !AllowReturnsWithoutReference) return false;
            if (!Header.DocumentRefNumber.IsNullOrEmpty() && !AllowEditingBasedOnReference()) return false;
            return true;
        }
        public bool IsDeliveryNoteOrSaleReturn()
        {
            return DocumentTypeId == (byte)EDocumentType.DeliveryNote || DocumentTypeId == (byte)EDocumentType.SalesReturn;
        }
        public bool IsReturnDocument()
        {
            return DocumentTypeId == (byte)EDocumentType.PurchaseReturn || DocumentTypeId == (byte)EDocumentType.SalesReturn;
        }

        /// <summary>
        /// Supplier references are required only on goods-received notes, either by policy or when
        /// the header is restricted to supplier products.
        /// </summary>
        public bool IsSupplierReferenceMandatory()
        {
            if (DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
            {
                if (ProductSupplierReferenceRequired || Header.SupplierProductsOnly == true)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Setting HideEditButton to true hides Edit, so Save can show while editing.
        /// </summary>
        public void OnEditClicked()
        {
            EnableDetailsEdit = true;
            EnableHeaderEdit = true;
            HideEditButton = true;
        }
        /// <summary>
        /// A new document resets the page. A saved one is reloaded from the service, recalculated
        /// at the current rate, and leaves edit mode with changes cleared.
        /// </summary>
        public async Task Discard()
        {
            if (isNew)
            {
                RefreshPage();
                return;
            }

            Header = await GrnService.getSingleGrnHeader(Header.Id);
            Header.StockDetails.ForEach(x =>
            {
                x.CurrencyRate = CurrencyRate;
                CalculateValues(x);
            });

            IsChangesHappend = false;
            DisablePriceRetrieveMethod = false;
            EndEdit();
        }

        /// <summary>
        /// Runs checks in a fixed order and stops at the first failure with a warning: partner,
        /// closed month, amount ceiling, representative, date, lines, discount, duplicates and row
        /// rules, then exact-quantity source lines. Grid edits are committed and child grids saved
        /// only after that. Any exception returns false.
        /// </summary>
        public async Task<bool> SaveBatchHandler(string SuccessMsg = "", bool Postonly = false)
        {
            try
            {
                if (Header.SupplierId == null || Header.SupplierId == 0)
                {
                    _ToastService.ShowWarning(TranslateTxt("Please choose " + (IsDeliveryNoteOrSaleReturn() ? "a customer" : "supplier")));
                    return false;
                }
                if (await IsMonthClosed(Header.DocumentDate ?? DateTime.Now))
                {
                    var msg = TranslateTxt("This Acc month is closed");
                    _ToastService.ShowWarning(msg);
                    return false;
                }

                // Example: with a ceiling of 1000, a goods-received note totalling 1200 is
                // refused. Other types skip this rule.
                if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote && MaximumAllowedAmount != null && Header.TotalAmount > MaximumAllowedAmount)
                {
                    _ToastService.ShowWarning(TranslateTxt("The amount is greater than the maximum allowed"));
                    return false;
                }
                if (RepresentitiveRequired)
                {
                    if (Header.RepresentiveId == null || Header.RepresentiveId == 0)
                    {
                        _ToastService.ShowWarning(TranslateTxt("Please choose representative"));
                        return false;
                    }
                }
                if (Header.DocumentDate == null)
                {
                    _ToastService.ShowWarning(TranslateTxt("Please choose date"));
                    return false;

                }
                // Service pages need at least one service line, each with a service chosen.
                // Product pages need at least one line, and every line must have a product name.
                if (ServicesOnly)
                {
                    if (Header.StockServiceDetails == null || Header.StockServiceDetails.Count == 0 || Header.StockServiceDetails.Any(x => x.ServiceId == null))
                    {
                        _ToastService.ShowWarning(TranslateTxt("must add services to save the document"));
                        return false;
                    }
                }
                else
                {
                    if (Header.StockDetails.Any(x => x.ProductName == null) || Header.StockDetails.Count == 0)
                    {
                        _ToastService.ShowWarning(TranslateTxt("Please add products"));
                        return false;
                    }
                }
                if (!ValidDiscountPercentage())
                {
                    var message = TranslateTxt(InvalidDiscountMessage);
                    _ToastService.ShowWarning(message);
                    return false;
                }

                //check detail lines
                if (!ServicesOnly)
                {
                    // Row checks run only on product pages, since they read StockDetails alone.
                    if (await HasDuplicates())
                        return false;
                    if (!await ValidateInsertedDetails())
                        return false;
                }
                try
                {
                    if (DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
                    {
                        // Looks for a source-order line marked ExactQty whose product and unit
                        // pair is missing from the rows. The ValidationException thrown below is
                        // caught right after and turns into a false result once the warning has
                        // shown.
                        var exactQtyproductWithPending = ReferencedPOHeader?.DocumentDetails.Where(x => x.ExactQty == true)?.FirstOrDefault(x => !Header.StockDetails.Any(y => y.ProductId == x.ProductId && y.ProductUnitId == x.ProductUnitId));

                        if (exactQtyproductWithPending != null)
                        {
                            var errorMsg = PODictionary.ReplaceAndTranslateTxt2($"The product ([{exactQtyproductWithPending.ProductName}]) with packing ([{exactQtyproductWithPending.ProductUnit?.UnitOfMeasure.UnitName}]) is set to Exact qty and not added in this entry");
                            _ToastService.ShowWarning(PODictionary.ReplaceAndTranslateTxt2(errorMsg));
                            throw new ValidationException(errorMsg);
                        }
                    }
                }
                catch (ValidationException)
                {
                    return false;
                }

                try
                {
                    // Commits pending cell edits so the saved header holds the latest grid values.
                    await DetailsGrid.EndEditAsync();
                    await DetailsGrid.CloseEditAsync();
                }
                catch (Exception)
                {

                    throw;
                }


                // Additional costs and service lines save before the header. If either fails, the
                // save stops.
                if (AdditionalCostsComponent != null)
                    if (!await AdditionalCostsComponent.SaveAdditionalCostGrid())
                        return false;
                if (StockServiceDetailsComponent != null)
                    if (!await StockServiceDetailsComponent.SaveChanges())
                        return false;

                try
                {
                    // For a new document, a partial source order is marked first. The header is
                    // then created or saved-and-posted, and reloaded by the returned id so
                    // server-side numbers and totals appear.
                    if (isNew)
                    {
                        //update Planned PO
                        if (ShowPartialPO() && ReferencedPOHeader?.IsPartial == true)
                        {
                            await _purchaseOrderService.MakeDocumentPartial(ReferencedPOHeader.Id);
                        }

                        if (AutoPostWhenSaving)
                        {
                            var result = await GrnService.SaveAndPost(Header);
                            Header = await GrnService.getSingleGrnHeader(result.Id);
                            IsApproved = true;
                        }
                        else
                        {
                            var StrockHeader = await GrnService.CreateGrnHeader(Header);
                            Header = await GrnService.getSingleGrnHeader(StrockHeader.Id);
                        }
                        // Without the EDIT permission, a just-created document is locked as if
                        // approved.
                        if (!Perms.ContainsKey("EDIT"))
                        {
                            EnableHeaderEdit = false;
                            EnableDetailsEdit = false;
                            IsApproved = true;
                            _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                        }
                        isNew = false;
                        // AfterAddNewEntry receives the new id and the service flag after isNew is
                        // cleared.
                        AfterAddNewEntry(Header.Id, ServicesOnly);
                        StateHasChanged();
                    }
                    else
                    {
                        // Post passes Postonly, so an existing document being posted goes through
                        // UpdateGrnHeaderAndDetails with its Posted status instead of SaveAndPost.
                        if (AutoPostWhenSaving && !Postonly)
                        {
                            await GrnService.SaveAndPost(Header);
                            Header = await GrnService.getSingleGrnHeader(Header.Id);
                            EnableHeaderEdit = false;
                            IsApproved = true;
                        }
                        else
                        {
                            await GrnService.UpdateGrnHeaderAndDetails(Header);
                            Header = await GrnService.getSingleGrnHeader(Header.Id);
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                // A caller message, such as the one from Post, replaces the default success text.
                _ToastService.ShowSuccess(SuccessMsg.IsNullOrEmpty() ? TranslateTxt("Document Saved") : SuccessMsg);
                ValidateVoucherCreation();
                if (!ServicesOnly)
                {
                    await DetailsGrid.CloseEditAsync();
                    // Reloaded rows need the current rate and recalculated totals before they are
                    // displayed.
                    Header.StockDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
                    Header.StockDetails.ForEach(x => CalculateValues(x));
                }
                IsChangesHappend = false;
                EndEdit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Leaves row edit mode. Setting HideEditButton to false also switches off header editing.
        /// </summary>
        private void EndEdit()
        {
            EnableDetailsEdit = false;
            HideEditButton = false;
        }

        /// <summary>
        /// The status is set before saving so the save carries it. If the save fails, the status
        /// goes back to New, so the page does not show a posted state that was never stored.
        /// </summary>
        public async Task Post()
        {
            Header.DocumentStatusId = (byte)ETransactionStatus.Posted;
            Header.PostingDate = DateTime.Now;
            if (await SaveBatchHandler(TranslateTxt("Document Posted"), true))
            {
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
                IsApproved = true;
                StateHasChanged();
            }
            else
            {
                Header.DocumentStatusId = (byte)ETransactionStatus.New;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Unposting reloads the header and clears IsApproved, so the edit controls return.
        /// </summary>
        public async Task UnPost()
        {
            try
            {
                await GrnService.UnPostStockHeader(Header);
                Header = await GrnService.getSingleGrnHeader(Header.Id);

                IsApproved = false;
                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Goods-received notes and purchase returns get a purchase voucher; delivery notes and
        /// sales returns get a sales voucher. The reload copies only voucher id, code and status,
        /// so other header values on the page are left as they are.
        /// </summary>
        public async Task CreateBill()
        {
            try
            {
                int VoucherId;
                if (DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote || DocumentTypeId == (byte)EDocumentType.PurchaseReturn)
                {
                    VoucherId = await GrnService.CreateGrnVoucher(Header);
                    Header.VoucherRefId = VoucherId;
                }
                if (IsDeliveryNoteOrSaleReturn())
                {
                    VoucherId = await GrnService.CreateDeliveryNoteVoucher(Header);
                    Header.VoucherRefId = VoucherId;
                }

                var header = await GrnService.getSingleGrnHeader(Header.Id);
                Header.VoucherRefId = header.VoucherRefId;
                Header.VoucherRefCode = header.VoucherRefCode;
                Header.VoucherStatusId = header.VoucherStatusId;
                StateHasChanged();
            }
            catch (HttpRequestException)
            {
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(ex.Message ?? "");
            }
        }
        public async Task DeleteHeader()
        {
            try
            {
                await GrnService.DeleteGrnHeader(Header.Id);
                Header = await GrnService.getSingleGrnHeader(POId);
                CheckDocumentStatus();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Refused when the current document's month is closed. The server copy becomes a new,
        /// changed, editable document.
        /// </summary>
        public async Task DuplicateStockHeader()
        {
            if (await IsMonthClosed(Header.DocumentDate ?? DateTime.Now))
            {
                var msg = TranslateTxt("This Acc month is closed");
                _ToastService.ShowWarning(msg);
                return;
            }

            Header = await GrnService.DuplicateStockHeader(Header.Id);
            Header.StockDetails.ForEach(x =>
            {
                x.CurrencyRate = CurrencyRate;
                CalculateValues(x);
            });

            // Clearing the reference keeps CheckAllowEditingReferencedDocument from applying order
            // policies to the copy.
            IsRetrieved = false;
            RetrieveReferenceNumber = null;
            isNew = true;
            IsApproved = false;
            IsChangesHappend = true;
            EnableDetailsEdit = true;
        }
        #endregion

        #region SearchProductFunctions
        /// <summary>
        /// Remembers the row so a picked product or new code is written into it.
        /// </summary>
        public async Task ShowProductSearchModel(GrnDetail PODetail)
        {
            PODetailToEdit = PODetail;
            await SearchModal.Open();
        }

        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {
            PODetailToEdit.ProductCode = SelectedProduct.Sku;
            await AutoFill(PODetailToEdit, true);
        }

        public async Task NewProductCode(string NewCode)
        {
            PODetailToEdit.ProductCode = NewCode;
            await AutoFill(PODetailToEdit, true);
        }
        /// <summary>
        /// Re-choosing the product already on the row does nothing. An empty code clears the row
        /// instead of searching.
        /// </summary>
        public async Task NameChosen(string sku, int? productId, GrnDetail grnDetail)
        {
            if (productId == grnDetail.ProductId)
                return;
            IsChangesHappend = true;
            grnDetail.ProductCode = sku;
            if (sku.IsNullOrEmpty())
                grnDetail.ClearStockDetail();
            else
                await AutoFill(grnDetail, true);
        }
        /// <summary>
        /// Resolves the row's code in up to three lookups: SKU, then supplier reference, then
        /// barcode. ProductCodeTypeId is left at the last lookup tried. No match clears the row and
        /// offers to create a product; several matches open the search modal; one match fills the
        /// row.
        /// </summary>
        public async Task AutoFill(GrnDetail PODetail, bool changePrice = true)
        {
            try
            {
                var orgProdCode = PODetail.ProductCode;
                PODetailToEdit = PODetail;
                var response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?PoductSku=" + PODetail.ProductCode);
                PODetail.ProductCodeTypeId = (int)ESearchType.BySKU;
                if (response.Count() == 0)
                {
                    response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?productRefrence=" + PODetail.ProductCode);
                    PODetail.ProductCodeTypeId = (int)ESearchType.BySupplierRef;
                    if (response.Count() == 0)
                    {
                        response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?barcode=" + PODetail.ProductCode);
                        PODetail.ProductCodeTypeId = (int)ESearchType.ByBarcode;
                    }
                }

                if (response.Count() == 0)
                {
                    PODetail.ClearStockDetail();
                    _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
                    _ConfirmationService.ShowConfirmation(async () =>
                    {
                        await OpenAddNewProductDialog();

                    }, TranslateTxt("Do you want to add a new product?"), "", TranslateTxt("Yes"), TranslateTxt("No"));

                    // Pushes the cleared row back to the grid so the display matches the data.
                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                    return;
                }
                if (response.Count() > 1)
                {
                    await SearchModal.ShowModal();
                    SearchModal.ChangeProduct(response);
                    _ToastService.ShowWarning(TranslateTxt("More than one product found"));
                    await DetailsGrid.EndEditAsync();
                    return;
                }
                else
                {
                    var product = response.First();
                    ValidateProductIsActive(product);
                    if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
                    {
                        // On goods-received notes, a product with no link to the supplier is
                        // refused when policy or the header demands one, and the reference dialog
                        // opens. A found link replaces the code with the supplier's reference.
                        var productSupplierReference = product.ProductSupplierReferences?.FirstOrDefault(x => x.SupplierId == Header.SupplierId);
                        if (productSupplierReference == null && (ProductSupplierReferenceRequired || Header.SupplierProductsOnly == true))
                        {
                            AddProductReferenceComp.ChangeProduct(product);
                            AddProductReferenceComp.OpenDialog(Header.SupplierId);
                            PODetail.ClearStockDetail();

                            await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                            _ToastService.ShowWarning(TranslateTxt("Product has no reference"));
                            await DetailsGrid.EndEditAsync();
                            return;
                        }

                        if (productSupplierReference != null)
                        {
                            PODetail.ProductCode = productSupplierReference.ProductReference;
                            PODetail.ProductCodeTypeId = (int)ESearchType.BySupplierRef;
                            PODetail.IsSupplierLinked = true;
                        }
                    }

                    // auto replace expiry barcode with unexpiry barcode
                    if (product.Expires)
                    {
                        // Checks the code as originally typed, because the supplier-reference step
                        // above may already have changed ProductCode.
                        PODetail.ProductCode = CheckProductExpiryBarcode(product, orgProdCode ?? "");
                        PODetail.ProductCodeTypeId = (int)ESearchType.ByBarcode;
                    }

                    PODetail.ProductId = product.Id;
                    PODetail.ProductName = product.ProductName;
                    PODetail.CurrencyRate = CurrencyRate;
                    PODetail.HasProduct = true;
                    PODetail.Products = product.ConvertToProductPO();
                    SetProductUnit(PODetail);

                    // SetPrice also fills stock quantity and average cost, which
                    // CheckDetailInReference keeps and CheckStockQty reads.
                    await SetPrice(PODetail, changePrice);

                    // Exempt headers clear row tax. Other types take the product's purchase or
                    // sales tax.
                    if (Header.TaxType == (byte)ETaxType.Exempt)
                    {
                        PODetail.TaxPercentage = null;
                        PODetail.TaxAmount = null;
                        PODetail.TaxId = null;
                    }
                    else
                    {
                        var tax = await GetProductTax(PODetail.ProductId);
                        PODetail.TaxPercentage = (double?)tax?.TaxPercentage;
                        PODetail.TaxId = tax?.Id;
                    }

                    // On referenced documents the row is overwritten from the matching source
                    // line.
                    PODetail = CheckDetailInReference(PODetail);
                    CheckStockQty(PODetail);

                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                    // Fetches the side-panel stock summary for the newly filled product.
                    SelectedRowStockSummary = await GetStockSummary(PODetail.ProductId);

                    IsChangesHappend = true;

                    await AfterAutoFill(PODetail);
                }
            }
            catch (HttpRequestException)
            {
            }
            catch (InventoryDetailException ex)
            {
                // Expiry and other detail failures clear the row before the warning shows.
                PODetail.ClearStockDetail();
                _ToastService.ShowWarning(TranslateTxt(ex.Message));
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Only warns, without blocking, when an outgoing row has no stock and negative stock is
        /// not allowed.
        /// </summary>
        private void CheckStockQty(GrnDetail grnDetail)
        {
            if (IsOutGoing() && !AllowNegativeStock && grnDetail.StockQuantity <= 0)
            {
                var emsg = "There is no enough stock quantity at row: [" + grnDetail.ProductName + "]";
                _ToastService.ShowWarning(PODictionary.ReplaceAndTranslateTxt2(emsg));
            }
        }
        /// <summary>
        /// Checks only expiring products on goods-received notes, delivery notes and the two POS
        /// types. The code must match a barcode on one of the product's units; if not, the expiry
        /// selector opens and an exception stops the lookup. A barcode past its expiry date is
        /// refused unless selling expired products is allowed.
        /// </summary>
        private string CheckProductExpiryBarcode(ProductForSearch productForSearch, string productBarcode)
        {

            if (!productForSearch.Expires || (DocumentTypeId != (byte)EDocumentType.GoodsReceivedNote && DocumentTypeId != (byte)EDocumentType.DeliveryNote
                && DocumentTypeId != (byte)EDocumentType.PosSale && DocumentTypeId != (byte)EDocumentType.PosReturn))
                return productBarcode;

            var barcodeWithExpiry = productForSearch.ProductUnits.SelectMany(x => x?.ProductBarcodes ?? new List<ProductSearchBarcodeDto>()).FirstOrDefault(x => x.Barcode == productBarcode);
            if (barcodeWithExpiry == null)
            {
                ExpiryProductBarcodeSelect.Open(productForSearch, false);
                throw new InventoryDetailException("Please choose expiry date");
            }

            if(!AllowSellingExpiredProducts)
            {
                if (barcodeWithExpiry?.ExpiryDate < DateTime.Now)
                    throw new InventoryDetailException("The product is past its expiration date");
            }

            return productBarcode;
        }
        /// <summary>
        /// Without a source reference the row is returned unchanged. With one, it is overwritten
        /// from the source line, keeping the average cost and stock quantity computed before the
        /// copy.
        /// </summary>
        private GrnDetail CheckDetailInReference(GrnDetail grnDetail)
        {
            try
            {
                if (Header.DocumentRefNumber.IsNullOrEmpty())
                    return grnDetail;

                if (grnDetail.ProductUnitId == null)
                {
                    _ToastService.ShowWarning("unable to get product unit Id");
                    return grnDetail;
                }
                var avgCost = grnDetail.AvgCost;
                var stockQty = grnDetail.StockQuantity;

                if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
                {
                    var pODetail = ReferencedPOHeader.GetReferenceDetail(grnDetail.ProductUnitId.Value);
                    CopyPoDetailToGrn(pODetail, grnDetail);
                }
                else
                {
                    var GrnDetail = ReferencedGrnHeader.GetReferenceDetail(grnDetail.ProductId, grnDetail.ProductUnitId.Value);
                    grnDetail.CopyStockDetail(GrnDetail);
                }

                // On returns the ordered quantity equals the source quantity, which caps how much
                // can be returned.
                if (IsReturnDocument())
                {
                    grnDetail.OrderedQty = grnDetail.Qty;
                }
                grnDetail.AvgCost = avgCost;
                grnDetail.StockQuantity = stockQty;
                return grnDetail;
            }
            catch (InventoryDetailException ex)
            {
                // A row missing from the source is kept with an info note when editing based on
                // reference is allowed, and cleared otherwise.
                if (AllowEditingBasedOnReference())
                    _ToastService.ShowInfo(TranslateTxt(ex.Message));
                else
                {
                    _ToastService.ShowWarning(TranslateTxt(ex.Message));
                    grnDetail.ClearStockDetail();
                }
                return grnDetail;
            }
            catch (Exception ex)
            {
                _ToastService.ShowWarning(TranslateTxt(ex.Message));
                grnDetail.ClearStockDetail();

                return grnDetail;
            }
        }
        #endregion
        /// <summary>
        /// The first pass checks each row and stops at the first failure: active product, code,
        /// positive quantity, then cost or price. Sales types need a positive average cost and
        /// price; others need a positive unit cost. After grid edits are committed, a second pass
        /// applies type-specific quantity rules.
        /// </summary>
        private async Task<bool> ValidateInsertedDetails()
        {
            foreach (var line in Header.StockDetails)
            {
                if (line.Products?.Disabled ?? false)
                {
                    var msgError0 = PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{line.LineNumber}]");
                    _ToastService.ShowWarning(msgError0);
                    return false;
                }
                if (line.ProductCode.IsNullOrEmpty())
                {
                    _ToastService.ShowWarning(PODictionary.ReplaceAndTranslateTxt2($"Please check ([{TranslateTxt("Product Code")}]) at row: [{line.LineNumber}]"));
                    return false;
                }
                if (line.Qty <= 0)
                {
                    _ToastService.ShowWarning(PODictionary.ReplaceAndTranslateTxt2($"Please check ([{TranslateTxt(GetQtyColumnTitle())}]) at row: [{line.LineNumber}]"));
                    return false;
                }
                if (IsDeliveryNoteOrSaleReturn())
                {
                    if ((line.AvgCost ?? 0) <= 0)
                    {
                        _ToastService.ShowWarning($"{TranslateTxt("Cannot sell products with no cost")} {TranslateTxt("Check inserted values at line:")} {line.LineNumber}");
                        return false;
                    }
                    if (line.Price == null || line.Price <= 0)
                    {
                        _ToastService.ShowWarning(PODictionary.ReplaceAndTranslateTxt2($"Please check ([{TranslateTxt("Price")}]) at row: [{line.LineNumber}]"));
                        return false;
                    }

                }
                else
                {
                    if (line.UnitCost <= 0)
                    {
                        _ToastService.ShowWarning($"{TranslateTxt("Cost must be greater than zero")} {TranslateTxt("At line")} {line.LineNumber}");
                        return false;
                    }
                }
            }

            await DetailsGrid.EndEditAsync();
            if (Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote)
            {
                try
                {
                    foreach (var line in Header.StockDetails)
                    {
                        // Example: an exact-quantity row ordered at 10 with 8 entered fails. A row
                        // with no ordered quantity skips this check.
                        if (line.ExactQty == true && line.Qty != line.OrderedQty && line.OrderedQty != null)
                            throw new InventoryDetailException(PODictionary.ReplaceAndTranslateTxt2($"Please check ([{TranslateTxt(GetQtyColumnTitle())} ,{TranslateTxt("Received Qty")}]) at row: [{line.LineNumber}]"));

                        // When negative stock is not allowed, the header's quantity for the
                        // product may not exceed the row's stock quantity.
                        if (!AllowNegativeStock && Header.GetProductQty(line.ProductId) > line.StockQuantity)
                            throw new InventoryDetailException(PODictionary.ReplaceAndTranslateTxt2($"There is no enough stock quantity at row: [{line.LineNumber}]"));
                    }
                }
                catch (InventoryDetailException ex)
                {
                    _ToastService.ShowWarning(ex.Message);
                    return false;
                }
            }
            else if (Header.DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote)
            {
                foreach (var line in Header.StockDetails)
                {
                    // Receiving more than ordered is refused on referenced goods-received notes
                    // unless policy allows it.
                    if (!Header.DocumentRefNumber.IsNullOrEmpty() && !AllowRecivingGreaterOrdered)
                    {
                        if (line.OrderedQty < line.Qty)
                        {
                            _ToastService.ShowWarning($"{TranslateTxt("Returned qty > ordered qty at line:")} {line.LineNumber}");
                            return false;
                        }
                    }
                }
            }
            else if (Header.DocumentTypeId == (byte)EDocumentType.PurchaseReturn || Header.DocumentTypeId == (byte)EDocumentType.SalesReturn)
            {
                foreach (var line in Header.StockDetails)
                {
                    if (!Header.DocumentRefNumber.IsNullOrEmpty())
                    {
                        // Returns with a source check each row against its ordered quantity, then
                        // the product's quantity against the source. A product with 0 or null
                        // quantity in the source is refused.
                        if (line.OrderedQty != null && (line.Qty > line.OrderedQty))
                        {
                            _ToastService.ShowWarning($"{TranslateTxt("Returned qty > ordered qty at line:")} {line.LineNumber}");
                            return false;
                        }

                        var currentQtyInGrid = Header.GetProductQty(line.ProductId);
                        var refQty = ReferencedGrnHeader.GetProductQty(line.ProductId);
                        if (refQty == 0 || refQty == null)
                        {
                            _ToastService.ShowWarning(TranslateTxt("The product is not exist in the referenced document") + " " + TranslateTxt("At line") + " (" + line.LineNumber + ").");
                            return false;
                        }

                        // Example: a header quantity of 6 against a source quantity of 5 is
                        // refused.
                        if (refQty < currentQtyInGrid)
                        {
                            _ToastService.ShowWarning(TranslateTxt("Qty is larger than the referenced document") + " " + TranslateTxt("At line") + " (" + line.LineNumber + ").");
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Commits edits, then groups rows by product, unit of measure and product unit, and
        /// reports every row in a group of two or more. Example: rows 2 and 5 with the same product
        /// and unit give lines "2,5" and a true result.
        /// </summary>
        private async Task<bool> HasDuplicates()
        {
            await DetailsGrid.EndEditAsync();
            var duplicateExpensesList = Header.StockDetails.GroupBy(c => (c.ProductId, c.UnitOfMeasuresId, c.ProductUnitId))
                                                          .Where(g =>
                                                          {
                                                              return g.Skip(1).Any();
                                                          })
                                                          .SelectMany(c => c).ToList();

            // Check if there are any duplicates
            if (duplicateExpensesList.Count > 0)
            {
                string invalidLines = string.Join(",", duplicateExpensesList.Select(x => x.LineNumber));

                _ToastService.ShowWarning(TranslateTxt("A product cannot have more than one entry with the same product unit. Please review lines") + " " + invalidLines);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds a row only after duplicate and row checks pass, so an invalid row blocks adding
        /// another.
        /// </summary>
        public async Task AddNewDetail()
        {
            await DetailsGrid.Refresh();
            BeforeAddNewDetail();

            if (await HasDuplicates())
                return;
            if (await ValidateInsertedDetails())
            {
                await AddNewDetailToGrid();
            }
        }
        /// <summary>
        /// Removes the selected rows from the header list, then refreshes the grid so it shows the
        /// change.
        /// </summary>
        public async Task DeleteSelectedRecords()
        {
            var items = await DetailsGrid.GetSelectedRecordsAsync();

            items.ForEach(x => Header.StockDetails.Remove(x));
            await DetailsGrid.Refresh();

            await ActionTooltip.CloseAsync();
            IsChangesHappend = true;
        }

        public void DisableHeaderEditing(Syncfusion.Blazor.Grids.BeforeBatchAddArgs<GrnDetail> args)
        {
            DisablePriceRetrieveMethod = false;
        }
        /// <summary>
        /// Batch delete removes the row from the header list directly, then refreshes the grid.
        /// </summary>
        public async Task RowDeleted(Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<GrnDetail> args)
        {
            Header.StockDetails.Remove(args.RowData);
            await ActionTooltip.CloseAsync();
            IsChangesHappend = true;
            await DetailsGrid.Refresh();
        }

        public Syncfusion.Blazor.Popups.SfTooltip ActionTooltip { get; set; } = new Syncfusion.Blazor.Popups.SfTooltip();
        public bool ActionTooltipIsOpened { get; set; }
        public ProductExcel productExcelParameters { get; set; } = new ProductExcel();
        public Syncfusion.Blazor.Grids.SfGrid<GrnDetail> GetActiveGrid()
        {
            return GridComp.SfDetailsGrid;
        }
        /// <summary>
        /// The default name is the goods-received title; the other three types replace it.
        /// </summary>
        public string getExportFileName()
        {
            var DocTypeName = TranslateTxt("Goods Recieved Note");
            if (Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote)
                DocTypeName = TranslateTxt("Delivery Note");
            if (Header.DocumentTypeId == (byte)EDocumentType.PurchaseReturn)
                DocTypeName = TranslateTxt("Purchase Return");
            if (Header.DocumentTypeId == (byte)EDocumentType.SalesReturn)
                DocTypeName = TranslateTxt("Sale Return");
            return DocTypeName;
        }

        /// <summary>
        /// The add button is matched by its icon and cancelled, so AddNewDetail runs its checks
        /// instead of the grid's own add. Actions is matched by its translated text; it collects
        /// the selected products and toggles the tooltip.
        /// </summary>
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.PrefixIcon == "e-add")
            {
                await AddNewDetail();
                args.Cancel = true;
            }

            if (args.Item.Text == TranslateTxt("Actions"))
            {
                await GetselectedProductsExport();
                if (ActionTooltipIsOpened)
                    await ActionTooltip.CloseAsync();
                else
                    await ActionTooltip.OpenAsync();

                args.Cancel = true;
            }
        }
        /// <summary>
        /// A row with no product (ProductId 0) only becomes the edit target.
        /// </summary>
        public async Task OnRowSelected(GrnDetail detail)
        {
            PODetailToEdit = detail;

            if (detail.ProductId == 0)
                return;

            SelectedRowStockSummary = await GetStockSummary(detail.ProductId);
            RefreshAfterRowSelection();
        }

        /// <summary>
        /// The export selection is refreshed only for saved documents.
        /// </summary>
        public async void RefreshAfterRowSelection()
        {
            StateHasChanged();
            if (!isNew)
            {
                await GetselectedProductsExport();
            }
        }
        /// <summary>
        /// Export parameters get the selected product ids. Without a grid the list is empty.
        /// </summary>
        public async Task GetselectedProductsExport()
        {
            var selectedrecords = DetailsGrid != null ? await DetailsGrid.GetSelectedRecordsAsync() : new List<GrnDetail>();


            var selectedproducts = selectedrecords.Select(p => p.ProductId).ToList();
            productExcelParameters.ProductsId = selectedproducts;

        }

        /// <summary>
        /// Each incoming row is auto-filled with changePrice false, which keeps a positive incoming
        /// cost. All rows are then appended and the grid refreshed.
        /// </summary>
        public async Task FillList(IEnumerable<GrnDetail> NewDetails)
        {
            List<GrnDetail> NewGrnDetails = NewDetails.ToList();

            foreach (var product in NewGrnDetails)
            {
                await AutoFill(product, false);
            }
            Header.StockDetails.AddRange(NewGrnDetails);
            await GridComp.SfDetailsGrid.Refresh();
            await ActionTooltip.CloseAsync();
        }

        #region HeaderGrn
        public int? NewSupplierId { get; set; }

        public AddMultipleProductReference AddMultipleProductReferenceComp { get; set; }

        /// <summary>
        /// On a saved document, a real supplier change goes through ChangeSupplier. New documents,
        /// and a null or unchanged id, just set the supplier; null keeps the current one.
        /// </summary>
        public async Task SupplierChanged(int? SupplierId)
        {
            try
            {
                ShowLoader = true;

                if (!isNew && SupplierId != null && SupplierId != Header.SupplierId)
                {
                    NewSupplierId = SupplierId;
                    await ChangeSupplier(SupplierId);
                    IsChangesHappend = true;
                }
                else
                {
                    Header.SupplierId = SupplierId ?? Header.SupplierId;
                }

                ShowLoader = false;
            }
            catch (Exception)
            {
                ShowLoader = false;
                throw;
            }
        }

        /// <summary>
        /// Empty rows are dropped, then the server decides. FrontNoChange applies the returned
        /// header. FrontWarning asks for confirmation and calls again with the returned level.
        /// FrontError checks supplier references for the returned products.
        /// </summary>
        public async Task ChangeSupplier(int? NewSupplier, int confirmationLevel = 0)
        {
            try
            {
                if (NewSupplier == null || NewSupplier == Header.SupplierId)
                    return;

                Header.StockDetails.RemoveAll(p => p.ProductId == 0);
                ConfirmationObject<GrnHeader>? result = await GrnService.ChangeDocumentSupplier(Header, (int)NewSupplier, confirmationLevel);

                if (result.ConfirmationLevel == (int)EConfirmationLevel.FrontNoChange)
                {
                    if (result.ObjectToUpdate != null)
                    {
                        Header = result.ObjectToUpdate;
                    }
                    StateHasChanged();
                }
                else if (result.ConfirmationLevel == (int)EConfirmationLevel.FrontWarning)
                {
                    _ConfirmationService.ShowConfirmation(() => ChangeSupplier(NewSupplier, result.ConfirmationLevel), result.ConfirmationMessage, "", TranslateTxt("Confirm"), TranslateTxt("Cancel"));
                }
                else if (result.ConfirmationLevel == (int)EConfirmationLevel.FrontError)
                {
                    var ProductIds = result.ObjectToUpdate?.StockDetails.Select(x => x.ProductId);
                    if (ProductIds != null)
                        if (!await AddMultipleProductReferenceComp.CheckMultipleProductSupRefMissing(NewSupplier ?? 0, ProductIds))
                        {
                            _ToastService.ShowWarning(result.ConfirmationMessage);
                        }
                }
            }
            catch (Exception e)
            {
                _ToastService.ShowWarning(e.Message);
                throw;
            }
        }
        /// <summary>
        /// Updates header, page rate and every row's rate together, so totals stay in one currency.
        /// </summary>
        public void ChangeInCurrency(Currencies args)
        {
            Header.CurrencyId = args.Id;
            ChoosenCurrency = args;
            CurrencyRate = ChoosenCurrency.Rate;
            Header.CurrencyRate = CurrencyRate;
            Header.DecimalPlaces = args.DecimalPlaces;
            Header.StockDetails.ForEach(x => x.CurrencyRate = ChoosenCurrency.Rate);
            NumberFormatString = GetFormatString(args.DecimalPlaces);
        }
        /// <summary>
        /// With rows present, the server recalculates the header for the new date. An empty
        /// document just takes the date, or now when none is given.
        /// </summary>
        public async Task DocumentDateChange(DateTime? NewDate)
        {
            if (Header.StockDetails.Any())
            {
                await ChangeInHeaderInfo(Date: NewDate);
            }
            else
            {
                Header.DocumentDate = NewDate ?? DateTime.Now;
            }
            IsChangesHappend = true;
        }
        public async Task DocumentLocationChange(short LocationId)
        {
            if (Header.StockDetails.Any())
            {
                await ChangeInHeaderInfo(LocationId: LocationId);
            }
            else
            {
                Header.TargetLocationId = LocationId;
            }
        }
        public void changesInLocation(ChangeEventArgs<short, UserLocationAccessView> args)
        {
            ChoosenLocation = args.ItemData;
            IsChangesHappend = true;
        }

        /// <summary>
        /// Drops empty rows, then lets the server rebuild the header for the new date or location.
        /// Rows are recalculated at the current rate. Validation messages show as info; other
        /// errors go to the shared error handler.
        /// </summary>
        private async Task ChangeInHeaderInfo(DateTime? Date = null, short? LocationId = null)
        {
            try
            {
                Header.StockDetails.RemoveAll(p => p.ProductId == 0);
                Header = await GrnService.ChangeDocumentHeaderInfo(Header, Date, LocationId);
                Header.StockDetails.ForEach(x =>
                {
                    x.CurrencyRate = CurrencyRate;
                    CalculateValues(x);
                });
            }
            catch (ValidationException ex)
            {
                _ToastService.ShowInfo(ex.Message);
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// A customer without a price list clears the header's price group and the chosen list.
        /// </summary>
        public void CustomerChosen(CustomerDTO supplierDTO)
        {
            try
            {
                Header.PriceGroupId = supplierDTO.PriceListId == null ? null : (short)supplierDTO.PriceListId;
                SetChoosenPriceList();
                IsChangesHappend = true;
            }
            catch (Exception)
            {
                _ToastService.ShowWarning("error choosing customer");
            }


        }
        /// <summary>
        /// The supplier's default tax is applied only while there are no product or service lines.
        /// </summary>
        public async Task SupplierChosen(SupplierDTO supplierDTO)
        {
            try
            {
                if (Header.StockDetails.IsNullOrEmpty() && Header.StockServiceDetails.IsNullOrEmpty())
                {
                    Header.TaxType = supplierDTO.DefaultTax;
                    await TaxChanged(supplierDTO.DefaultTax);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public async Task TaxTypeChoose(ChangeArgs<byte?> args)
        {
            await TaxChanged(args.Value);
        }

        /// <summary>
        /// Exempt zeroes row tax. Other types reload each row's product tax, and the loop stops at
        /// the first row without a product. Service lines then take the company sales or purchase
        /// tax and are recalculated.
        /// </summary>
        private async Task TaxChanged(byte? taxtype)
        {
            Header.TaxType = taxtype;
            if (taxtype == (byte)ETaxType.Exempt)
            {
                Header.StockDetails.ForEach(x =>
                {
                    x.HeaderTaxType = taxtype;
                    x.TaxAmount = 0;
                });
            }
            else
            {
                foreach (var detail in Header.StockDetails)
                {
                    if (detail.ProductId == 0)
                        break;
                    var tax = await GetProductTax(detail.ProductId);
                    if (tax != null)
                    {
                        detail.TaxPercentage = (double?)tax?.TaxPercentage;
                        detail.TaxId = tax?.Id;
                        detail.HeaderTaxType = taxtype;
                    }
                }
            }
            if (Header.StockServiceDetails != null && Header.StockServiceDetails.Any())
            {
                // Example: a delivery note with a non-exempt tax type uses the company sales tax
                // percentage and id. Exempt gives 0 and no id.
                var GetTaxPercentage = taxtype == (byte)ETaxType.Exempt ? 0 :
                    (double)(IsDeliveryNoteOrSaleReturn() ? SharedAuthService.ActiveCompany.SalesTaxPercentage : SharedAuthService.ActiveCompany.PurchaseTaxPercentage);

                var TaxId = taxtype == (byte)ETaxType.Exempt ? null :
                     IsDeliveryNoteOrSaleReturn() ? SharedAuthService.ActiveCompany.SalesTaxId : SharedAuthService.ActiveCompany.PurchaseTaxId;

                Header.StockServiceDetails.ForEach(x =>
                {
                    x.TaxId = TaxId;
                    x.CalculateValues(taxtype ?? (byte)ETaxType.Exempt, GetTaxPercentage);
                });
            }

            if (DetailsGrid != null)
                await DetailsGrid.Refresh();

            IsChangesHappend = true;
        }
        /// <summary>
        /// A true value hides the grid's Discount column, matched by header text. In either case
        /// every row, every service line and the header discount reset to zero.
        /// </summary>
        public void DiscountTypeChanged(ChangeArgs<bool?> args)
        {
            if (DetailsGrid != null)
            {
                if (args.Value == true)
                    DetailsGrid.HideColumnsAsync(new[] { "Discount" }, "HeaderText");
                else
                    DetailsGrid.ShowColumnsAsync(new[] { "Discount" }, "HeaderText");
            }
            Header.StockDetails.ForEach(x =>
            {
                x.DiscountAmount = 0;
                x.DiscountPercentage = 0;

            });
            Header.DiscountPercent = 0;

            if (Header.StockServiceDetails != null)
            {
                Header.StockServiceDetails.ForEach(s =>
                {
                    s.DiscountAmount = 0;
                    s.CalculateValues(s.TaxType ?? Header.TaxType ?? (byte)ETaxType.Exempt, s.TaxPercentage);
                });
            }

            IsChangesHappend = true;
        }
        /// <summary>
        /// Applies the header percentage to every service line. Example: price 50, qty 2 and 10
        /// percent give a discount of 10.
        /// </summary>
        public async Task HeaderDisAmountChange()
        {
            IsChangesHappend = true;
            if (DetailsGrid != null)
            {
                await DetailsGrid.EndEditAsync();
                await DetailsGrid.EndEditAsync();
            }

            if (Header.StockServiceDetails != null)
            {
                Header.StockServiceDetails.ForEach(s =>
                {
                    s.DiscountPercentage = Header.DiscountPercent ?? 0;
                    var amount = (s.Price * s.Qty);
                    s.DiscountAmount = amount * (s.DiscountPercentage * 0.01);
                    s.CalculateValues(s.TaxType ?? Header.TaxType ?? (byte)ETaxType.Exempt, s.TaxPercentage);
                });
            }
        }

        public void EmployeeChosen(EmployeeViewModel? args)
        {
            Header.RepresentiveId = args?.Id;
            IsChangesHappend = true;
        }

        #endregion
        /// <summary>
        /// Leaves ChoosenPriceList null when no list matches the header's price group, which makes
        /// ValidDiscountPercentage pass.
        /// </summary>
        public void SetChoosenPriceList()
        {
            var ChoosenPrice = PriceLists.FirstOrDefault(x => x.Id == Header.PriceGroupId);

            if (ChoosenPrice != null)
            {
                ChoosenPriceList = ChoosenPrice;
            }
            else
            {
                ChoosenPriceList = null;
            }
        }
        #region CalculateValues of Grid
        /// <summary>
        /// Editing the amount solves back for the unit figure: Price on sales types, UnitCost
        /// otherwise. Example: an amount of 50 over qty 5 gives 10, and a qty of 0 gives 0.
        /// </summary>
        public void AmountChanged(StockDetailParent detail)
        {
            if (Header.DocumentTypeId is (byte)EDocumentType.DeliveryNote or (byte)EDocumentType.SalesReturn)
            {
                detail.Price = detail.Qty != 0 ? (detail.Amount / detail.Qty) : 0;
            }
            else
            {
                detail.UnitCost = detail.Qty != 0 ? ((detail.Amount ?? 0) / detail.Qty) : 0;
            }
        }
        /// <summary>
        /// The additional-cost grid sets the change flag only while Save is available.
        /// </summary>
        public void ChangesInAdditionalCost(bool args)
        {
            if (ShowSaveButton)
                IsChangesHappend = args;
        }

        /// <summary>
        /// A unit change zeroes cost and price so SetPrice refills them for the new unit. The
        /// reference line for that unit is then applied.
        /// </summary>
        public async Task ChangeUOMCalculatePrice(GrnDetail detail)
        {

            detail.UnitCost = 0;
            detail.Price = 0;
            await SetPrice(detail, false);
            CheckDetailInReference(detail);
        }

        /// <summary>
        /// Always fills stock quantity and average cost. Cost is replaced only when it is not
        /// positive or changePrice is set. The header method picks a base-unit figure, converted to
        /// the chosen unit; latest retail price reads the unit's retail instead. The result is
        /// converted to document currency, and sales types copy it into Price under the same rule.
        /// </summary>
        public async Task SetPrice(GrnDetail PODetail, bool changePrice = true)
        {
            var stockSummary = await GetStockSummary(PODetail.ProductId);
            PODetail.StockQuantity = stockSummary.LocationStockQty;
            PODetail.AvgCost = stockSummary.CompanyAvgCost;

            if (PODetail.UnitCost <= 0 || changePrice == true)

            {
                if (Header.PriceRetrieveMethodId == (byte)ERetailPrice.Average)
                {
                    PODetail.UnitCost = stockSummary.CompanyAvgCost;
                }
                else if (Header.PriceRetrieveMethodId == (byte)ERetailPrice.LatsetLandingCost)
                {
                    PODetail.UnitCost = stockSummary.LatestLandingCost;
                }
                else if (Header.PriceRetrieveMethodId == (byte)ERetailPrice.LatestBuyingCost)
                {
                    PODetail.UnitCost = stockSummary.LatestSupplierPrice;
                }
                else if (Header.PriceRetrieveMethodId == (byte)ERetailPrice.LatestSalePrice)
                {
                    PODetail.UnitCost = stockSummary.LatestSalePrice;
                }
                PODetail.UnitCost = InventoryUtilities.ConvertPriceFromBaseUnitToChoosenUnit(PODetail.UnitCost, PODetail.PackageUnitTypeId, PODetail.PackageUnitRatio) ?? 0;

                if (Header.PriceRetrieveMethodId == (byte)ERetailPrice.LatestRetailPrice)
                {
                    PODetail.UnitCost = GetRetailPrice(PODetail) ?? 0;
                }

                PODetail.UnitCost = LocalToFx(PODetail.UnitCost);

                if (IsDeliveryNoteOrSaleReturn())
                {
                    //deny changing salse price in case of tax includes
                    if (!(PODetail.Price > 0) || changePrice == true)
                        PODetail.Price = PODetail.UnitCost;
                }
            }
        }
        /// <summary>
        /// Recomputes the amount, derives the discount percentage from the stored discount amount,
        /// then the amount back from the percentage, then tax. Example: cost 10, qty 5 and discount
        /// 5 give amount 50 and 10 percent.
        /// </summary>
        public void CalculateValues(StockDetailParent detail)
        {
            CalculateAmount(detail);

            detail.DiscountPercentage = ((detail.Amount == null || detail.Amount == 0) ? 0 : detail.DiscountAmount / detail.Amount) * 100;
            detail.DiscountAmount = detail.DiscountPercentage == null ? 0 : (detail.Amount * detail.DiscountPercentage) / 100;

            // Included tax: the percentage is inferred from the tax inside the discounted amount.
            // Example: a discounted 45 with tax 4.5 gives 45/40.5 − 1, about 11.11 percent, and
            // the tax recomputes to 4.5.
            if (Header.TaxType == (byte)ETaxType.Included)
            {
                var discountedAmount = detail.Amount - detail.DiscountAmount;
                var amountWithoutTax = discountedAmount - detail.TaxAmount;

                if (amountWithoutTax != 0 && amountWithoutTax != null)
                    detail.TaxPercentage = (((detail.Amount - detail.DiscountAmount) / amountWithoutTax) - 1) * 100;
                else
                {
                    // When nothing remains after tax, the previous percentage is kept.
                    detail.TaxPercentage = detail.TaxPercentage;
                }

                var rate = (detail.TaxPercentage / 100.0) + 1;

                if (rate != 0)
                    detail.TaxAmount = detail.Amount - detail.DiscountAmount - ((detail.Amount - detail.DiscountAmount) / rate);
                else
                    detail.TaxAmount = 0;
            }
            else if (Header.TaxType == (byte)ETaxType.Additional)
            {
                // Additional tax, example: amount 50, discount 5 and tax 4.5 give 10 percent, and
                // the tax recomputes to 4.5. A non-positive amount keeps the old percentage.
                if (detail.Amount > 0 && detail.Amount - (detail.DiscountAmount ?? 0) != 0)
                    detail.TaxPercentage = (detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0))) * 100;
                detail.TaxAmount = (detail.TaxPercentage * (detail.Amount - detail.DiscountAmount)) / 100;
            }
        }
        /// <summary>
        /// Works forward from the percentage. Example: Included, 10 percent, amount 110, no
        /// discount gives rate 1.1 and tax 110 − 100 = 10. Additional tax with no percentage gives
        /// 0.
        /// </summary>
        public void CalculateTaxAmount(StockDetailParent detail)
        {
            CalculateAmount(detail);

            if (Header.TaxType == (byte)ETaxType.Included)
            {
                var rate = (detail.TaxPercentage / 100) + 1;
                if (rate != 0)
                    detail.TaxAmount = ((detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / rate));
                else
                    detail.TaxAmount = 0;
            }
            else if (Header.TaxType == (byte)ETaxType.Additional)
            {
                if (detail.TaxPercentage == null)
                    detail.TaxAmount = 0;
                else
                    detail.TaxAmount = ((detail.TaxPercentage * (detail.Amount - (detail.DiscountAmount ?? 0))) / 100);
            }

        }
        /// <summary>
        /// Example: an amount of 50 at 10 percent gives 5. No percentage gives 0.
        /// </summary>
        public void CalculateDiscountAmount(StockDetailParent detail)
        {
            CalculateAmount(detail);
            detail.DiscountAmount = detail.DiscountPercentage == null ? 0 : (detail.Amount * detail.DiscountPercentage) / 100;
        }
        /// <summary>
        /// Sales types multiply Price by Qty; all other types multiply UnitCost by Qty.
        /// </summary>
        public void CalculateAmount(StockDetailParent detail)
        {
            if (Header.DocumentTypeId == (byte)EDocumentType.DeliveryNote || Header.DocumentTypeId == (byte)EDocumentType.SalesReturn)
            {
                detail.Amount = (detail.Price * detail.Qty);
            }
            else
            {
                detail.Amount = detail.UnitCost * detail.Qty;
            }
        }

        /// <summary>
        /// Applies to goods-received notes only. Example: cost 12, discount 10 over qty 5, and
        /// included tax 5 over qty 5 give 12 − 2 − 1 = 9 per unit. That figure is then converted to
        /// local currency and to the base unit.
        /// </summary>
        public double? CalculateLandingCost(GrnDetail grnDetail)
        {
            if (DocumentTypeId != (byte)EDocumentType.GoodsReceivedNote)
                return null;

            var res = grnDetail.UnitCost;

            res = res - (DevideByZeroCheck(grnDetail.DiscountAmount, grnDetail.Qty) ?? 0);
            if (Header.TaxType == (byte)ETaxType.Included)
            {
                res -= DevideByZeroCheck(grnDetail.TaxAmount, grnDetail.Qty) ?? 0;
            }

            res = FxToLocal(res);

            return grnDetail.ConvertPriceFromChosenUnitToBase(res);

        }
        /// <summary>
        /// Sales types compare net amount per piece with the converted average cost. Example:
        /// amount 120, no discount, qty 10 gives 12; against an average of 10 that is 20 percent.
        /// Other types compare retail price with landing cost; no retail gives 0 and no cost gives
        /// null.
        /// </summary>
        public double? GetProfitPercentageV2(GrnDetail detail)
        {
            double res = 0;
            if (IsDeliveryNoteOrSaleReturn())
            {
                if (detail.Amount != null && detail.Amount != 0)
                {
                    if (detail.AvgCostConverted == null || detail.AvgCostConverted == 0)
                        return null;

                    var costPerPieceWithTax = 0.0;
                    if (detail.DiscountAmount == null || detail.DiscountAmount == 0)
                    {
                        costPerPieceWithTax = detail.Amount ?? 0;
                    }
                    else
                    {
                        costPerPieceWithTax = (detail.Amount ?? 0) - (detail.DiscountAmount ?? 0);
                    }

                    if (detail.HeaderTaxType == (byte)ETaxType.Included)
                        costPerPieceWithTax -= detail.TaxAmount ?? 0;

                    // Dividing by the absolute quantity keeps the per-piece figure positive when
                    // the quantity is negative.
                    costPerPieceWithTax /= Math.Abs(detail.Qty);
                    res = Math.Round(((costPerPieceWithTax - (double)detail.AvgCostConverted) / (double)detail.AvgCostConverted) * 100, 2);
                }
            }
            else
            {
                var NetSellingCost = GetRetailPrice(detail) ?? 0;

                if (NetSellingCost == 0)
                    return 0;

                var NetCost = InventoryUtilities.ConvertPriceFromBaseUnitToChoosenUnit(CalculateLandingCost(detail), detail.PackageUnitTypeId, detail.PackageUnitRatio) ?? 0;

                if (NetCost == 0)
                    return null;

                res = Math.Round(((NetSellingCost - NetCost) / NetCost) * 100, 2);

            }

            return res;
        }
        #endregion

        /// <summary>
        /// F9 opens product search only in edit mode. Enter and ArrowDown move down; ArrowUp moves
        /// up.
        /// </summary>
        public async Task OnKeyDown(KeyboardEventArgs args, GrnDetail PODetail)
        {
            if (args.Key == "F9" && EnableDetailsEdit)
            {
                await ShowProductSearchModel(PODetail);
            }
            else if (args.Key == "Enter" || args.Key == "ArrowDown")
            {
                await GridMovement(PODetail);
            }
            else if (args.Key == "ArrowUp")
            {
                await GridMovement(PODetail, false);
            }
        }
        /// <summary>
        /// Finds the row with the next or previous line number. Moving down past the last row adds
        /// a new row; otherwise nothing more happens here.
        /// </summary>
        public async Task GridMovement(TransactionDetailParentView prevDetail, bool isDown = true)
        {
            var NextRow = Header.StockDetails.FirstOrDefault(x => x.LineNumber == (prevDetail.LineNumber + (isDown ? 1 : -1)))?.TempKey;

            if (NextRow == null)
            {
                if (isDown)
                {
                    await AddNewDetail();
                }
            }
        }
        /// <summary>
        /// Leaving a tab while Save is available commits the product grid and saves additional
        /// costs and service lines. Their results are not checked.
        /// </summary>
        public async Task TabSwitchEvent()
        {
            if (ShowSaveButton)
            {
                if (DetailsGrid != null && DetailsGrid.IsEdit)
                {
                    await DetailsGrid.EndEditAsync();
                }

                if (AdditionalCostsComponent != null)
                {
                    await AdditionalCostsComponent.SaveAdditionalCostGrid();
                }
                if (StockServiceDetailsComponent != null)
                {
                    await StockServiceDetailsComponent.SaveChanges();

                }
            }
        }
        /// <summary>
        /// The DateTime cast needs a document date. Location, document id and supplier narrow the
        /// summary.
        /// </summary>
        public async Task<StockSummary> GetStockSummary(int productId)
        {
            return await GrnService.GetProductStockSummary(productId, Header.TargetLocationId, (DateTime)Header.DocumentDate, Header.Id, null, Header.SupplierId);
        }
        /// <summary>
        /// Retail price of the row's unit in the chosen location's price group. Any missing link
        /// gives null.
        /// </summary>
        public double? GetRetailPrice(GrnDetail detail)
        {
            decimal? retail = detail.Products?
                .ProductUnits?
                .FirstOrDefault(x => x.Id == detail.ProductUnitId)?
                .Retails?
                .FirstOrDefault(y => y.PriceGroupId == ChoosenLocation.LocationPriceGroupId)?
                .Retail;

            if (retail == null)
                return null;
            return (double)retail;
        }
        /// <summary>
        /// Purchase tax for goods-received notes and purchase returns, sales tax for delivery notes
        /// and sales returns. Other types, and any failure, give null.
        /// </summary>
        public async Task<TaxesView?> GetProductTax(int productId)
        {
            try
            {
                TaxesView? tax = null;
                if (DocumentTypeId == (byte)EDocumentType.GoodsReceivedNote || DocumentTypeId == (byte)EDocumentType.PurchaseReturn)
                {
                    tax = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId, true);
                }

                if (IsDeliveryNoteOrSaleReturn())
                {
                    tax = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId, false);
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
        /// Example: a discount of 20 on a product subtotal of 150 plus services of 50 gives 10
        /// percent.
        /// </summary>
        public void SetDiscountPercentageFromAmount()
        {
            double? discount = DevideByZeroCheck(Header.DiscountAmount, (Header.SubTotal + Header.ServiceSubTotal)) * 100;
            this.DiscountPercentageFromAmount = discount;
        }
    }
}
