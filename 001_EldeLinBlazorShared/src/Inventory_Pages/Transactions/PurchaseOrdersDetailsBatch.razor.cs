/*
 * Edits one order-type document at a time: purchase orders, planned purchase orders, purchase
 * order requests, requests for quotation, delivery orders, sale quotations and sale orders.
 * OnInitializedAsync either builds a new header or loads one by POId, then sets the edit flags
 * from the document status, the document type and the user's permissions. Each product line passes
 * through AutoFill, which finds the product by its code and fills unit, price, tax and stock, and
 * the Calculate methods then derive amount, discount and tax on each line. SaveBatchHandler runs
 * the policy and line checks before it creates, updates or saves and approves through
 * PurchaseOrderService. Header, PODetailToEdit and the Enable/IsApproved/IsChangesHappend flags
 * are shared by the grid handlers, the dialogs and the buttons, so Header must be set before any
 * of them runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using EldeLin.Application.Shared.Custom_Exceptions;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using static EldeLin.Application.Shared.Helpers.DocumentTypes;
using DocumentStatus = EldeLin.Blazor.Shared.Inventory_Pages.Transactions.OrderDocumentStatus;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

/// <summary>
/// Works over PurchaseOrderHeader and PurchaseOrderDetail. DetailsGrid, GridComp, Perms,
/// CurrencyRate, ChoosenCurrency, ChoosenLocation, UserLocations, PolicyService and the toast and
/// confirmation services used here come from the base class.
/// </summary>
public class PurchaseOrdersDetailsBatchBase : CommonTransactionFunctions<PurchaseOrderHeader,PurchaseOrderDetail>
{
    /// <summary>
    /// Translation table for the purchase order module, filled during initialization. Until it is
    /// loaded, TranslateTxt returns null for every key.
    /// </summary>
    public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();
    /// <summary>
    /// Set only for delivery orders whose source type is internal transfer. On save it makes the
    /// source location id go into SupplierId.
    /// </summary>
    public bool IsInternal;

    /// <summary>
    /// ShowCreateVoucherButton shows the voucher button only when this is 2.
    /// </summary>
    [Parameter]
    public int CallerId { get; set; } = 1;

    /// <summary>
    /// Zero means a new document. Any other value is the id of the header to load.
    /// </summary>
    [Parameter]
    public int POId { get; set; }
    /// <summary>
    /// When true, saving and approving skip product line validation and the duplicate check. For a
    /// new document it also changes the argument passed to GetUserLocations.
    /// </summary>
    [Parameter]
    public bool ServicesOnly { get; set; }

    /// <summary>
    /// Reference number of an existing document to copy into this new one. RetreiveData clears it
    /// when the lookup is rejected.
    /// </summary>
    [Parameter]
    public string RetrieveReferenceNumber { get; set; }

    #region Injections
    [Inject]
    public IPurchaseOrderService PurchaseOrderService { get; set; }
    [Inject]
    public ICurrencyService CurrencyService { get; set; }
    [Inject]
    public IGrnService GrnService { get; set; }
    [Inject]
    public IUserLocationAccessService UserLocationAccessService { get; set; }
    [Inject]
    public HttpClientHelper httpClientHelper { get; set; }
    [Inject]
    private SharedAuthService SharedAuthService { get; set; }
    [Inject]
    public IPriceListService PriceListService { get; set; }
    #endregion

    #region ViewVariables
    /// <summary>
    /// GetValueOrDefault gives null for a key missing from the dictionary, so a text with no
    /// translation comes back as null.
    /// </summary>
    public string TranslateTxt(string Txt) => PODictionary.GetValueOrDefault(Txt);
    public string TranslateVariableTxt(string Txt) => PODictionary.ReplaceAndTranslateTxt(Txt);
    public PurchaseOrderHeader Header { get; set; }

    /// <summary>
    /// The line that the search modal, the product reference dialog and the new-product dialog
    /// write back into. Set it before opening one of them: FillRow, SaveSearchedProduct and
    /// NewProRefAdded all fill this line.
    /// </summary>
    public PurchaseOrderDetail PODetailToEdit { get; set; } = new();

    public Currencies UserCurrency { get; set; }
    /// <summary>
    /// Header discount as a percentage of the subtotal, from SetDiscountPercentageFromAmount.
    /// ValidDiscountPercentage compares it with the chosen price list's limit.
    /// </summary>
    public double? DiscountPercentageFromAmount { get; set; }
    public DocumentServiceDetailsComponent serviceDetailsComponent { get; set; }
    /// <summary>
    /// Starts as an empty object, but SetChosenPriceList sets it to null when no price list matches
    /// the header's PriceGroupId.
    /// </summary>
    public PriceListView ChoosenPriceList { get; set; } = new();
    public List<PriceListView> PriceLists { get; set; } = new();
    /// <summary>
    /// These three flags lock parts of the page. CheckDocumentStatus and the approve and save paths
    /// only ever switch them off, and a few handlers switch detail editing back on.
    /// </summary>
    public bool EnableHeaderEdit { get; set; } = true;
    public bool EnableFullHeaderEdit { get; set; } = true;
    public bool EnableDetailsEdit { get; set; } = true;
    public bool RenderPage { get; set; } = false;
    public bool isNew { get; set; }
    public bool IsQoutation { get; set; }
    public bool IsDeliveryOrder { get; set; }
    /// <summary>
    /// Marks unsaved edits. While it is true, the delete and approve buttons are hidden. Saving and
    /// discarding reset it.
    /// </summary>
    public bool IsChangesHappend { get; set; }
    /// <summary>
    /// Also set to true when the user lacks the EDIT or ADD permission, so it acts as a read-only
    /// flag for the page as well as an approval marker.
    /// </summary>
    public bool IsApproved { get; set; }
    /// <summary>
    /// Tests the page's DocumentTypeId, not Header.DocumentTypeId. Amount, price, tax and profit
    /// calculations depend on it.
    /// </summary>
    public bool IsSaleQuotationOrSaleOrder()
    {
        return DocumentTypeId == (int)DocTypes.SaleQuotation || DocumentTypeId == (int)DocTypes.SaleOrder;
    }

    public bool ShowPivot { get; set; }
    public PurchaseOrderHeader ReferencedPOHeader { get; set; } = new();
    public bool ShowLoader { get; set; }
    /// <summary>
    /// ShouldRender returns this value, so setting it to false stops all re-rendering, including
    /// re-renders asked for by StateHasChanged.
    /// </summary>
    public bool ShouldRenderPage { get; set; } = true;
    public SearchProductComponent SearchModal { get; set; }
    public AddProductReference AddProductReferenceComp { get; set; }
    public SearchSuppliers SearchSupplierCompRef { get; set; }
    public SearchCustomers SearchCustomerCompRef { get; set; }
    public CreateProductDialog CreateProductDialogRef { get; set; }
    public ProductExcel productExcelParameters { get; set; } = new();
    public SfTooltip ActionTooltip { get; set; } = new();
    #endregion

    #region Lifecycle
    protected override bool ShouldRender()
    {
        return ShouldRenderPage;
    }



    /// <summary>
    /// The order of steps matters. Policies and the dictionary load before Header is built, because
    /// later steps read them. CheckDocumentType runs before CheckDocumentStatus so the status and
    /// permission rules get the last word on IsApproved. PriceLists are loaded before
    /// SetChosenPriceList matches against them. RenderPage becomes true only when every step
    /// succeeds.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            await base.OnInitializedAsync();
            await GetDocuementTypeSetting(DocumentTypeId);
            await GetPolicies();
            PODictionary = await GrnService.GetDictionary((int)ModulesEnum.fmgr_purchase_order);
            var res = await CurrencyService.GetCurrencies();
            currencies = res.ToList();
            // First throws if the company's main currency is missing from the list. The catch
            // below shows the message, and RenderPage stays false.
            UserCurrency = currencies.First(x => x.Id == SharedAuthService.ActiveCompany.MainCurrencyId);
            if (POId == 0)
            {
                isNew = true;
                SetChoosenCurrency(UserCurrency.Id);
                // A new document asks for locations with the negation of ServicesOnly, while an
                // existing one passes false.
                UserLocations = (await UserLocationAccessService.GetUserLocations(!ServicesOnly)).ToList();
                // Uses the user's default location, or else the first location. First throws when
                // the user has no locations at all.
                ChoosenLocation = UserLocations.FirstOrDefault(x => x.IsDefault == true) ??
                                  UserLocations.First();
                // A new header starts dated now, in the chosen currency and at the chosen
                // location, and takes its prices from the last landing cost.
                Header = new PurchaseOrderHeader
                {
                    DocumentDate = DateTime.Now,
                    CurrencyId = ChoosenCurrency.Id,
                    DocumentTypeId = DocumentTypeId,
                    TargetLocationId = ChoosenLocation.LocationId,
                    PriceRetrieveMethodId = (byte)PriceRetrieveMethodEnum.lastLCP
                };
                // Sale quotations and sale orders take their prices from the retail price list
                // instead.
                if(IsSaleQuotationOrSaleOrder()) Header.PriceRetrieveMethodId = (byte)PriceRetrieveMethodEnum.Price;
                // A date in a closed accounting month is cleared. Saving then stops with "Please
                // choose date" until the user picks another date.
                if (await IsMonthClosed(Header.DocumentDate.Value))
                {
                    _ToastService.ShowWarning(TranslateTxt("This Acc month is closed"));
                    Header.DocumentDate = null;
                }
            }
            else
            {
                // An existing document is loaded from the server. Its currency and location are
                // then selected from the values stored on the header.
                Header = await PurchaseOrderService.getSinglePOHeader(POId);
                UserLocations = (await UserLocationAccessService.GetUserLocations(false)).ToList();
                SetChoosenCurrency(Header.CurrencyId);
                SetChoosenLocation(Header.TargetLocationId);
                CheckPageDocTypeAndEntryDocType(Header.DocumentTypeId);
                // Each line keeps its own copy of the currency rate, so the rate is copied onto
                // every loaded line before the values are recalculated.
                Header.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
                EnableFullHeaderEdit = false;
                EnableDetailsEdit = true;
            }

            // When this document was made from another one, that source is loaded so
            // OpenReferencedTransactionDialog can open it.
            if (Header.DocumentRefNumber != null)
                ReferencedPOHeader = await PurchaseOrderService.getDocumentByRefNumber(Header.DocumentRefNumber, true);

            // The grid shows amounts with the document currency's decimal places, and totals in
            // the user's currency with that currency's decimal places.
            NumberFormatString = GetFormatString(ChoosenCurrency.DecimalPlaces);
            UserCurrencyFormat = GetFormatString(UserCurrency.DecimalPlaces);
            RecalculateDetailsValues();
            await CheckDocumentType();
            CheckDocumentStatus();
            CheckDocumentTypeSetting();
            SetChosenPriceList();
            RenderPage = true;

        }
        catch (Exception PriceListViewerException)
        {
            _ToastService.ShowWarning(PriceListViewerException.Message ?? "");
        }
    }

    /// <summary>
    /// Approved, UnApproved and Open documents are locked. For any other status, an existing
    /// document needs the EDIT permission and a new one needs ADD; without it the page locks and
    /// shows a notice. This method never switches a flag back on, so a lock set earlier stays in
    /// place.
    /// </summary>
    public void CheckDocumentStatus()
    {
        switch (Header.DocumentStatusId)
        {
            case (byte)DocumentStatus.Approved:
            case (byte)DocumentStatus.UnApproved:
            case (byte)DocumentStatus.Open:
                EnableHeaderEdit = false;
                EnableDetailsEdit = false;
                EnableFullHeaderEdit = false;
                IsApproved = true;
                break;
            default:
                IsApproved = false;
                if (!isNew) //editing existing Sale doc
                {
                    if (!Perms.ContainsKey("EDIT"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        EnableFullHeaderEdit = false;
                        IsApproved = true;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                    }
                }
                else //new sale document
                {
                    if (!Perms.ContainsKey("ADD"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        EnableFullHeaderEdit = false;
                        IsApproved = true;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Sale types load the company price lists. Requests for quotation and purchase order requests
    /// are flagged as quotations. Delivery orders note whether they are internal transfers. Any
    /// other type resets IsApproved.
    /// </summary>
    public async Task CheckDocumentType()
    {
        switch (DocumentTypeId)
        {
            case (byte)DocTypes.SaleQuotation: //21 sales quotation
            case (byte)DocTypes.SaleOrder:
                PriceLists = (await PriceListService.GetCompanyPriceLists()).ToList();
                break;
            case (byte)DocTypes.RequestForQuotation:
                IsQoutation = true;
                break;
            case (byte)DocTypes.PurchaseOrderRequest:
                IsQoutation = true;
                EnableDetailsEdit = true;
                break;
            case (byte)DocTypes.DeliveryOrder:
                if (Header.SourceType == (int)SourceTypeEnum.InternalTransfer)
                    IsInternal = true;
                IsDeliveryOrder = true;
                break;
            default:
                IsApproved = false;
                break;
        }
    }

    /// <summary>
    /// Each policy is fetched with its own call. The maximum bill amount comes from the BatchSize
    /// of the V2 policy result, while the others use PolicyValue.
    /// </summary>
    public async Task GetPolicies()
    {
        RepresentitiveRequired = (await PolicyService.getSinglePolicy((int)AdminPolicies.RepresentativeRequired)).PolicyValue;
        AllowUnapprove = (await PolicyService.getSinglePolicy((int)AdminPolicies.AllowUnapproveDocuments)).PolicyValue;
        MaximumAllowedAmount = (await PolicyService.getSinglePolicyV2((int)AdminPolicies.BillMaximumAllowedAmount)).BatchSize;
        ProductSupplierReferenceRequired = (await PolicyService.getSinglePolicy((int)AdminPolicies.ProductSupplierReferenceRequired)).PolicyValue;
        AutoPostWhenSaving = (await PolicyService.getSinglePolicy((int)AdminPolicies.autoPostWhenSaving)).PolicyValue;
        AllowNegativeStock = (await PolicyService.getSinglePolicy((int)AdminPolicies.AllowNegativeStock)).PolicyValue;
    }
    #endregion

    #region Fillings

    /// <summary>
    /// Called with a new reference number from the page. It stores the number and reruns the
    /// retrieval.
    /// </summary>
    public async Task ReRetrieveData(string refNumber)
    {
        RetrieveReferenceNumber = refNumber;
        await RetreiveData();
    }

    /// <summary>
    /// Turns an existing document into the content of this new one. The source is rejected if it is
    /// not found, if its target location is not among the user's locations, if its status is
    /// Created or Open, or if it is a planned purchase order.
    /// </summary>
    public async Task RetreiveData()
    {
        if (RetrieveReferenceNumber != null)
        {
            PurchaseOrderHeader? res = null;
            try
            {
                res = await PurchaseOrderService.getDocumentByRefNumber(RetrieveReferenceNumber);
                if (res == null || !UserLocations.Any(x => x.LocationId == res.TargetLocationId) ||
                    res.DocumentStatusId == (byte)DocumentStatus.Created ||
                    res.DocumentTypeId == (byte)DocTypes.PlannedPurchaseOrder || res.DocumentStatusId == (byte)DocumentStatus.Open
                   )
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot find document"));
                    RetrieveReferenceNumber = null;
                    return;
                }

                // A purchase order request is turned into an order for the supplier already chosen
                // on this page. A supplier must therefore be picked first, and it is copied onto
                // the source before cloning.
                if (res.DocumentTypeId == (int)DocTypes.PurchaseOrderRequest)
                {
                    if (!Header.SupplierId.HasValue)
                    {
                        _ToastService.ShowWarning(TranslateTxt("Please choose supplier"));
                        return;
                    }
                    // When supplier references are required, the check dialog lists the products
                    // that have no reference for this supplier. If any are missing, retrieval
                    // stops here.
                    if (ProductSupplierReferenceRequired)
                    {
                        List<int> productsId = res.DocumentDetails.Select(x => x.ProductId).ToList();

                        if (await AddMultipleProductReferenceComp.CheckMultipleProductSupRefMissing(Header.SupplierId.Value, productsId, RetrieveReferenceNumber))
                        {
                            return;
                        };
                    }
                    res.SupplierId = Header.SupplierId;
                    EnableFullHeaderEdit = true;
                }

                else
                {
                    // Any other source type marks the page as changed and opens the lines for
                    // editing.
                    IsChangesHappend = true;
                    EnableDetailsEdit = true;
                }

                EnableFullHeaderEdit = false;
                ReferencedPOHeader = res;
                Header.SupplierId = res.SupplierId;

                // The referenced document is cloned into a new unsaved document. Ids and reference
                // number are reset and the page marked new so saving creates new rows, and its
                // reference number is recorded as DocumentRefNumber.
                Header = new();
                Header = res.GetClone();
                Header.DocumentTypeId = DocumentTypeId;
                Header.Id = 0;
                isNew = true;
                Header.ReferenceNumber = null;
                Header.DocumentStatusId = (byte)DocumentStatus.Created;
                Header.DocumentDate = DateTime.Now;
                Header.DocumentDetails.ForEach(x => x.Id = 0);
                Header.DocumentServiceDetails.ForEach(x => x.Id = 0);
                Header.DocumentRefNumber = RetrieveReferenceNumber;
                // The cloned lines are recalculated before each one is filled again from the
                // product data.
                RecalculateDetailsValues();
                _ToastService.ShowSuccess(TranslateTxt("Document retrieved successfully"));
                // AutoFill runs with changePrice true, so each copied line gets its price again
                // from the header's price method and the current stock summary instead of keeping
                // the source price.
                foreach (var detail in Header.DocumentDetails) await AutoFill(detail);
            }
            catch (HttpRequestException)
            {

            }
            catch (Exception LocationDetailMultipleResultsException)
            {
                _ToastService.ShowWarning(LocationDetailMultipleResultsException.Message ?? "");
            }
        }
    }
	#endregion

	#region Buttons
	/// <summary>
	/// Delete is offered only for a saved document in Created status with no pending edits, and
	/// only to users with the DELETE permission.
	/// </summary>
	public bool CheckShowDelete()
    {
        if (Perms.ContainsKey("DELETE") && !IsChangesHappend && Header.DocumentStatusId == (int)DocumentStatus.Created && !isNew) return true;
        return false;
    }
    /// <summary>
    /// Approve is hidden for new, read-only or changed documents and for users without the
    /// "Approve" permission.
    /// </summary>
    public bool ShowApproveButton()
    {
        if (IsApproved || isNew || IsChangesHappend || !Perms.ContainsKey("Approve")) return false;

        return true;
    }

    public bool CheckShowDuplicate()
    {
        if (DocumentTypeId == (int)DocTypes.PurchaseOrder)
            return true;
        return false;
    }

    /// <summary>
    /// Unapprove needs the permission, the AllowUnapprove policy and Approved status. It is also
    /// hidden while any pivot entry exists on the header.
    /// </summary>
    public bool CheckShowUnApprove()
    {
        if (Perms.ContainsKey("UnApprove") && AllowUnapprove && Header.DocumentStatusId == (int)DocumentStatus.Approved
            && (Header.PurchaseOrderPivots == null || !Header.PurchaseOrderPivots.Any()))
            return true;
        return false;
    }

    /// <summary>
    /// Receiving is offered only for approved purchase orders, and delivering only for approved
    /// sale orders.
    /// </summary>
    public bool CheckShowRecieve()
    {
        if (Header.DocumentTypeId == (int)DocTypes.PurchaseOrder && Header.DocumentStatusId == (int)DocumentStatus.Approved)
            return true;
        return false;
    }

    public bool CheckShowDeliver()
    {
        if (Header.DocumentTypeId == (int)DocTypes.SaleOrder && Header.DocumentStatusId == (int)DocumentStatus.Approved)
            return true;
        return false;
    }

    /// <summary>
    /// An approved request for quotation or purchase order request can be turned into a purchase
    /// order.
    /// </summary>
    public bool CheckShowMakePO()
    {
        if ((Header.DocumentTypeId == (int)DocTypes.RequestForQuotation
             || Header.DocumentTypeId == (int)DocTypes.PurchaseOrderRequest)
            && Header.DocumentStatusId == (int)DocumentStatus.Approved)
            return true;
        return false;
    }

    public bool CheckShowMakeDO()
    {
        if (Header.DocumentTypeId == (int)DocTypes.SaleQuotation
            && Header.DocumentStatusId == (int)DocumentStatus.Approved) return true;
        return false;
    }

    /// <summary>
    /// Shown only when CallerId is 2, at least one payment term is Instant and no voucher has been
    /// linked yet.
    /// </summary>
    public bool ShowCreateVoucherButton()
    {
        if (CallerId == 2 && Header.PaymentTerms != null)
        {
            if(Header.PaymentTerms.Any(x=> x.PaymentTermPeriod == (byte)PeriodsEnum.Instant))
            return !Header.VoucherRefId.HasValue;
        }

        return false;
    }

    /// <summary>
    /// Runs its checks in order and returns false at the first failure, after a warning:
    /// representative, maximum amount, delivery source, supplier, line validation and duplicates,
    /// date, lines present, price list discount. Only after all of them does it create, update or
    /// save and approve. It returns true once the server call succeeds.
    /// </summary>
    public async Task<bool> SaveBatchHandler()
    {
        if (RepresentitiveRequired && Header.RepresentiveId == null)
        {
            _ToastService.ShowWarning(TranslateTxt("Please choose representitive"));
            return false;
        }
        // The amount limit applies only to purchase orders and only when the policy gives a value.
        // For example, with a limit of 1000, a total of 1200 is refused.
        if (Header.DocumentTypeId == (int)DocTypes.PurchaseOrder && MaximumAllowedAmount != null && Header.TotalAmount > MaximumAllowedAmount)
        {
            _ToastService.ShowWarning(TranslateTxt("The amount is greater than the maximum allowed"));
            return false;
        }

        // For delivery orders the source goes in SupplierId. An internal transfer copies
        // SourceLocationId there, so the same-location check below compares the target location
        // with the source location.
        if (IsDeliveryOrder)
        {
            Header.DocumentTypeId = (int)DocTypes.DeliveryOrder;
            if (IsInternal) //source is stock
            {
                Header.SupplierId = Header.SourceLocationId;
                Header.SourceType = (byte)SourceTypeEnum.InternalTransfer;
            }
            else //source is supplier
            {
                Header.SourceType = (byte)SourceTypeEnum.Supplier;
            }

            if (Header.TargetLocationId == Header.SupplierId)
            {
                _ToastService.ShowWarning(TranslateTxt("Cannot choose same target and source location"));
                return false;
            }
        }
        // Purchase order requests are saved with SupplierId 0, so they pass the supplier check
        // that follows.
        if (DocumentTypeId == ((int)DocTypes.PurchaseOrderRequest))
        {
            Header.SupplierId = 0;
        }
        if (Header.SupplierId == null)
        {
            _ToastService.ShowWarning("Please choose source first");
            return false;
        }

        // Product line checks are skipped when the page handles services only.
        if (!ServicesOnly)
        {
            if (!await ValidateInsertedDetails()) return false;
            if (await HasDuplicates())
                return false;
        }

        try
        {
            // Commits pending edits in the service component and the details grid before the date
            // and line checks read Header. Errors from these calls are ignored.
            if (serviceDetailsComponent != null)
                await serviceDetailsComponent.SaveChanges();
            if (DetailsGrid != null)
            {
                await DetailsGrid.EndEditAsync();
                await DetailsGrid.CloseEditAsync();
            }
        }
        catch
        {

        }

        if (Header.DocumentDate == null)
        {
            _ToastService.ShowWarning(TranslateTxt("Please choose date"));
            return false;
        }
        // A product line without a name, or no product lines at all, is accepted only if there is
        // at least one service line. For example, one unnamed product line plus one service line
        // passes.
        if (Header.DocumentDetails.Any(x => x.ProductName == null) || Header.DocumentDetails.Count == 0)
        {
            if (Header.DocumentServiceDetails.Count == 0)
            {
                _ToastService.ShowWarning(TranslateTxt("Please add products or service"));
                return false;
            }
        }
        if (!ValidDiscountPercentage())
        {
            var message = TranslateTxt(InvalidDiscountMessage);
            _ToastService.ShowWarning(message);
            return false;
        }
        try
        {
            // With the auto-post policy, a new or existing document is saved and approved in one
            // call and the page locks. Otherwise a new document is created, or an existing one is
            // updated.
            if (isNew)
            {
                if (AutoPostWhenSaving)
                {
                    Header = await PurchaseOrderService.SaveAndApprove(Header);
                    EnableDetailsEdit = false;
                    EnableHeaderEdit = false;
                    IsApproved = true;
                }
                else
                {
                    Header = await PurchaseOrderService.CreatePurchaseOrderHeader(Header);
                }
                // isNew is cleared before AfterAddNewEntry receives the id the server assigned.
                isNew = false;
                StateHasChanged();
                AfterAddNewEntry(Header.Id, ServicesOnly);
                // A user who may add but not edit gets a read-only page once the new document
                // exists.
                if (!Perms.ContainsKey("EDIT"))
                {
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    EnableFullHeaderEdit = false;
                    IsApproved = true;
                    _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                }
            }
            else
            {
                if (AutoPostWhenSaving)
                {
                    Header = await PurchaseOrderService.SaveAndApprove(Header);
                    EnableDetailsEdit = false;
                    EnableHeaderEdit = false;
                    IsApproved = true;
                }
                else
                    Header = await PurchaseOrderService.UpdatePOHeaderAndDetails(Header);

            }
        }
        catch (HttpRequestException)
        {
            return false;
        }
        catch (Exception LocationDetailMultipleResultsException)
        {
            _ToastService.ShowWarning(LocationDetailMultipleResultsException.Message ?? "");
            throw;
        }
        // After a successful save the edit flag is cleared, the grid leaves edit mode, and the
        // returned lines get the current rate and fresh values.
        _ToastService.ShowSuccess(TranslateTxt("Document Saved"));
        IsChangesHappend = false;
        if (DetailsGrid != null) await DetailsGrid.CloseEditAsync();
        Header.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
        RecalculateDetailsValues();
        return true;
    }

    /// <summary>
    /// A new document is discarded by refreshing the page. A saved one is reloaded from the server,
    /// which drops all local edits.
    /// </summary>
    public async Task Discard()
    {
        if (isNew)
        {
            RefreshPage();
            return;
        }

        Header = await PurchaseOrderService.getSinglePOHeader(Header.Id);
        Header.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
        RecalculateDetailsValues();
        IsChangesHappend = false;
        EnableFullHeaderEdit = false;
    }

    /// <summary>
    /// The server returns the header after deletion, and the status rules are applied to it again.
    /// </summary>
    public async Task DeleteHeader()
    {
        Header = await _purchaseOrderService.DeleteDocument(Header.Id);
        RecalculateDetailsValues();
        CheckDocumentStatus();
    }

    /// <summary>
    /// Product lines are validated unless the page handles services only. Any error from the
    /// approve call is swallowed and leaves the flags unchanged.
    /// </summary>
    public async Task Approve()
    {
        try
        {
            if (!ServicesOnly)
            {
                if (!await ValidateInsertedDetails()) return;
            }
            Header = await _purchaseOrderService.ApproveDocument(Header.Id);
            RecalculateDetailsValues();
            EnableDetailsEdit = false;
            EnableHeaderEdit = false;
            IsApproved = true;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// On success the header and lines become editable again. Errors leave the page as it was.
    /// </summary>
    public async Task UnApprove()
    {
        try
        {
            Header = await _purchaseOrderService.UnApproveDocument(Header.Id);
            RecalculateDetailsValues();
            EnableDetailsEdit = true;
            EnableHeaderEdit = true;
            IsApproved = false;
        }
        catch
        {
        }
    }

    /// <summary>
    /// The returned header is treated as a new, unsaved document with editable lines, so the next
    /// save creates it.
    /// </summary>
    public async Task DuplicateStockHeader()
    {
        Header = await PurchaseOrderService.DuplicateDocumentHeader(Header.Id);
        Header.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
        RecalculateDetailsValues();
        isNew = true;
        IsApproved = false;
        IsChangesHappend = true;
        EnableDetailsEdit = true;
    }

    /// <summary>
    /// The value returned by CreatePOVoucher is used as the id in the bill entry route. Errors are
    /// shown as a toast.
    /// </summary>
    public async Task CreateBill()
    {
        try
        {

            var response = await PurchaseOrderService.CreatePOVoucher(Header);
            NavigationManager.NavigateTo($"/BillEntries/{response}", false);
            StateHasChanged();
        }
        catch (Exception InvalidOperationException)
        {
            _ToastService.ShowWarning(InvalidOperationException.Message ?? "");
        }

    }

    /// <summary>
    /// Builds a purchase order request with supplier id 1, linked to this document through
    /// DocumentRefNumber. The header is created first so the copied lines can take its Id, then the
    /// lines are saved with UpdatePOHeaderAndDetails, and the page navigates to the new request.
    /// </summary>
    public async Task NewPOFromSQ()
    {
        PurchaseOrderHeader purchaseOrder = new PurchaseOrderHeader();
        purchaseOrder.DocumentTypeId = (int)DocTypes.PurchaseOrderRequest;
        purchaseOrder.TargetLocationId = Header.TargetLocationId;
        purchaseOrder.SupplierId = 1;
        purchaseOrder.CurrencyId = Header.CurrencyId;
        purchaseOrder.DocumentRefNumber = Header.ReferenceNumber;
        purchaseOrder.DocumentDate = DateTime.Now;

        purchaseOrder = await PurchaseOrderService.CreatePurchaseOrderHeader(purchaseOrder);

        // Copies of the current header's lines are moved over, and their Id and header id are
        // overwritten in the loop below; the current header's lines stay as they are.
        foreach (PurchaseOrderDetail detail in Header.DocumentDetails)
        {
            purchaseOrder.DocumentDetails.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<PurchaseOrderDetail>(Newtonsoft.Json.JsonConvert.SerializeObject(detail)));
        }
        // For example, a sales line with Qty 10 and PrevStock 4 is requested as 6, and a line with
        // no PrevStock is requested as 10.
        foreach (var detail in purchaseOrder.DocumentDetails)
        {
            detail.Id = 0;
            detail.DocumentHeaderId = purchaseOrder.Id;
            // The new request quantity is the line's sales quantity minus its stock at location;
            // a line without PrevStock counts no stock.
            detail.Qty = detail.Qty - (detail.PrevStock ?? 0);
        }
        purchaseOrder = await PurchaseOrderService.UpdatePOHeaderAndDetails(purchaseOrder);
        NavigationManager.NavigateTo("/PurchaseOrders/" + purchaseOrder.Id, false);

    }
    #endregion

    #region CheckFunctions

    /// <summary>
    /// A document made from another one, or a read-only one, keeps its header locked.
    /// </summary>
    public bool CheckEnableHeaderEdit()
    {
        if (!Header.DocumentRefNumber.IsNullOrEmpty())
        {
            return false;
        }
        if (IsApproved)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The exact-quantity column is shown only when at least one line is marked ExactQty.
    /// </summary>
    public bool ShowExactQtyColumn()
    {
        return Header.DocumentDetails.Any(x => x.ExactQty == true);
    }
    /// <summary>
    /// The retrieve box appears only on sale order, purchase order and planned purchase order
    /// pages.
    /// </summary>
    public bool ShowRetrieveBox()
    {
        List<byte> typeIds = new List<byte>
        {
                    (int)DocTypes.SaleOrder,
                    (int)DocTypes.PurchaseOrder,
                    (int)DocTypes.PlannedPurchaseOrder
        };
        return typeIds.Contains(DocumentTypeId);
    }

    /// <summary>
    /// Quotation-type documents, purchase order requests and delivery orders have no totals footer.
    /// </summary>
    public bool CheckShowFooter()
    {
        if (IsQoutation || DocumentTypeId == (int)DocTypes.PurchaseOrderRequest ||
            (Header.DocumentTypeId == (int)DocTypes.DeliveryOrder)
           )
            return false;
        return true;
    }

    /// <summary>
    /// An empty terms text is filled from the document type setting's default term.
    /// </summary>
    public void CheckDocumentTypeSetting()
    {
        if (string.IsNullOrEmpty(Header.DocumentTerms))
        {
            Header.DocumentTerms = PageDocumentTypeSetting.DefaultTerm;
        }
    }

    /// <summary>
    /// These three types carry no prices, so SetPrice stops after filling stock and average cost.
    /// </summary>
    public bool NoPriceColumn()
    {
        if (DocumentTypes.CheckDocumentTypeMultiple(DocumentTypeId, new List<DocTypes>
        {
            DocTypes.RequestForQuotation,
                DocTypes.PurchaseOrderRequest,
                DocTypes.DeliveryOrder
        }))
        {
            return true;
        }
        return false;
    }
    #endregion
    #region EntryHandlers
    /// <summary>
    /// Runs the duplicate check before validation. The || stops early, so when duplicates exist the
    /// line validation is not run and no line is added.
    /// </summary>
    public async Task AddNewDetail()
    {
        BeforeAddNewDetail();
        if (await HasDuplicates() || !await ValidateInsertedDetails())
            return;

        await AddNewDetailToGrid();
    }
    /// <summary>
    /// Removes the selected rows from Header by reference, then refreshes the grid and closes the
    /// actions tooltip.
    /// </summary>
    public async Task DeleteSelectedRecords()
    {
        var tt = await DetailsGrid.GetSelectedRecordsAsync();
        tt.ForEach(x =>
        {
            Header.DocumentDetails.Remove(x);

        });
        await DetailsGrid.Refresh();
        await ActionTooltip.CloseAsync();

    }
    /// <summary>
    /// Keeps Header's line list in step with the grid's batch delete and marks the document as
    /// changed.
    /// </summary>
    public async Task RowDeleted(BeforeBatchDeleteArgs<PurchaseOrderDetail> args)
    {
        Header.DocumentDetails.Remove(args.RowData);
        await ActionTooltip.CloseAsync();

        IsChangesHappend = true;
        await DetailsGrid.Refresh();
    }

    /// <summary>
    /// The add button adds a line through the same checks as AddNewDetail. The Actions item is
    /// recognised by its translated text and opens the tooltip after collecting the selected
    /// product ids. Every other item, the add button included, closes the tooltip.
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
            await ActionTooltip.OpenAsync();
            args.Cancel = true;

        }
        else
        {
            await ActionTooltip.CloseAsync();
        }

    }

    /// <summary>
    /// Retrieval of a reference passed as a parameter waits until the grid exists, because AutoFill
    /// writes each filled row back through DetailsGrid.
    /// </summary>
    public async Task GridCreated()
    {
        ClearFiltering();
        if (isNew && !RetrieveReferenceNumber.IsNullOrEmpty() && DetailsGrid != null)
            await RetreiveData();

    }

    /// <summary>
    /// The selected row becomes PODetailToEdit even when it is empty. Stock is loaded only for rows
    /// that have a product.
    /// </summary>
    public async Task OnRowSelected(PurchaseOrderDetail detail)
    {
        PODetailToEdit = detail;
        if (detail.ProductId == 0) return;
        SelectedRowStockSummary = await GetStockSummary(detail.ProductId);
        RefreshAfterRowSelection();
    }
    public async void RefreshAfterRowSelection()
    {
        StateHasChanged();
        if (!isNew) await GetselectedProductsExport();
    }
    /// <summary>
    /// Fills PODetailToEdit from a search result's SKU. The Qty cell is then opened, committed and
    /// opened again, so the filled values reach the grid and editing stays on Qty.
    /// </summary>
    public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
    {
        PODetailToEdit!.ProductCode = SelectedProduct.Sku;
        await AutoFill(PODetailToEdit);
        int rowIndex = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
        await DetailsGrid.EditCellAsync(rowIndex, nameof(PurchaseOrderDetail.Qty));
        await DetailsGrid.EndEditAsync();
        await DetailsGrid.EditCellAsync(rowIndex, nameof(PurchaseOrderDetail.Qty));
    }
    /// <summary>
    /// Looks the code up as a SKU, then as a product reference, then as a barcode.
    /// ProductCodeTypeId records the last kind tried: 1, 2 or 3. For example, a code that matches
    /// no SKU but one reference ends with type 2. No match clears the line, and more than one match
    /// opens the search modal.
    /// </summary>
    public async Task AutoFill(PurchaseOrderDetail PODetail, bool changePrice = true)
    {
        try
        {
            PODetailToEdit = PODetail;
            var response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?PoductSku=" + PODetail.ProductCode);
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
            if (response.Count() == 0)
            {

                PODetail.ClearDetail();
                _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
                // When nothing matches, the user is offered the create-product dialog for the
                // current supplier or sale context.
                _ConfirmationService.ShowConfirmation(async () =>
                {
                    await OpenAddNewProductDialog();
                }, TranslateTxt("Do you want to add a new product?"), "", TranslateTxt("Yes"), TranslateTxt("No"));
                await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                return;
            }
            // Several matches are handed to the search modal, and the user's choice later fills
            // PODetailToEdit through the search callbacks.
            if (response.Count() > 1)
            {
                PODetailToEdit = PODetail;
                await SearchModal.ShowModal();
                SearchModal.ChangeProduct(response);

                _ToastService.ShowWarning(TranslateTxt("More than one product found"));
                await DetailsGrid.EndEditAsync();
                return;
            }
            var ProductResponse = response.First();
            ValidateProductIsActive(ProductResponse);
            // Purchase-type documents look up this supplier's reference for the product. When
            // references are required and none exists, the reference dialog opens and the line is
            // cleared; NewProRefAdded then runs AutoFill again with the new reference.
            if (Header.DocumentTypeId == (int)DocTypes.PurchaseOrder || Header.DocumentTypeId == (int)DocTypes.RequestForQuotation || Header.DocumentTypeId == (int)DocTypes.PlannedPurchaseOrder)
            {
                ProductSearchSupplierReferenceDto? SupplierRef = ProductResponse.ProductSupplierReferences?
                       .FirstOrDefault(x => x.SupplierId == Header.SupplierId);

                if (SupplierRef == null && this.ProductSupplierReferenceRequired == true)
                {
                    AddProductReferenceComp.ChangeProduct(ProductResponse);
                    AddProductReferenceComp.OpenDialog(Header.SupplierId);
                    PODetailToEdit = PODetail;
                    PODetail.ClearDetail();
                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                    _ToastService.ShowWarning(TranslateTxt("Product has no reference"));
                    await DetailsGrid.EndEditAsync();
                    return;
                }
                // When a supplier reference exists, the line shows that reference instead of the
                // typed code.
                if (SupplierRef != null)
                {
                    PODetail.ProductCode = SupplierRef.ProductReference;
                    PODetail.ProductCodeTypeId = 2;
                }
            }

            PODetail.ProductId = ProductResponse.Id;
            PODetail.ProductName = ProductResponse.ProductName;
            PODetail.Products = ProductResponse.ConvertToProductPO();
            // The unit picked by SetProductUnit supplies the unit type and pack size that SetPrice
            // uses to convert base prices into this unit.
            var unitOfMeasure = SetProductUnit(PODetail);
            await SetPrice(PODetail, unitOfMeasure.UnitOfMeasure.UnitTypeId, unitOfMeasure.PackUnits, changePrice);
            var TaxPercentage = await GetProductTax(PODetail.ProductId);
            PODetail.TaxPercentage = (double?)TaxPercentage?.TaxPercentage;
            PODetail.TaxId = TaxPercentage?.Id;
            PODetail.CurrencyRate = CurrencyRate;
            PODetail.HasProduct = true;
            PODetail = CheckDetailInReference(PODetail);
            SelectedRowStockSummary = await GetStockSummary(PODetail.ProductId);
            // Sale quotations skip the stock warning, and CheckStockQty only warns on sale types,
            // so in practice the warning appears only on sale orders.
            if (Header.DocumentTypeId != (byte)DocTypes.SaleQuotation)
                CheckStockQty(PODetail);
            await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);

            await AfterAutoFill(PODetail);
        }
        catch (InventoryDetailException IDE)
        {
            PODetail.ClearDetail();
            _ToastService.ShowWarning(TranslateTxt(IDE.Message));
        }
        catch (Exception LocationDetailMultipleResultsException)
        {
            _ToastService.ShowWarning(LocationDetailMultipleResultsException.Message ?? "");
        }
    }

    /// <summary>
    /// Warns but does not block. A PrevStock of null makes the comparison false, so no warning
    /// appears.
    /// </summary>
    public void CheckStockQty(PurchaseOrderDetail grnDetail)
    {
        if (IsSaleQuotationOrSaleOrder() && !AllowNegativeStock && grnDetail.PrevStock <= 0)
            _ToastService.ShowWarning(PODictionary.ReplaceAndTranslateTxt2("There is no enough stock quantity at row: [" + grnDetail.ProductName + "]"));
    }

    public PurchaseOrderDetail CheckDetailInReference(PurchaseOrderDetail grnDetail)
    {
        return grnDetail;
    }

    /// <summary>
    /// Purchase orders and planned purchase orders get the product's purchase tax, sale quotations
    /// and orders get its sales tax, and every other type gets null. A line on a request for
    /// quotation, for example, ends with no tax percentage.
    /// </summary>
    public async Task<TaxesView?> GetProductTax(int productId)
    {
        try
        {
            TaxesView? response = null;
            if (DocumentTypeId == (byte)DocTypes.PurchaseOrder || DocumentTypeId == (byte)DocTypes.PlannedPurchaseOrder)
            {
                response = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId,true);
            }
            else if (DocumentTypeId == (byte)DocTypes.SaleQuotation || DocumentTypeId == (byte)DocTypes.SaleOrder)
            {
                response = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId,false);
            }

            return response;
        }
        catch (Exception LocationDetailMultipleResultsException)
        {
            _ToastService.ShowWarning(LocationDetailMultipleResultsException.Message ?? "");
            return null;
        }
    }
    /// <summary>
    /// Same as SaveSearchedProduct, but fills the line by the chosen product's reference instead of
    /// its SKU.
    /// </summary>
    public async Task FillRow(ProductForSearch SelectedProduct)
    {
        PODetailToEdit!.ProductCode = SelectedProduct.ProductReference;
        await AutoFill(PODetailToEdit);
        int rowIndex = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
        await DetailsGrid.EditCellAsync(rowIndex, nameof(PurchaseOrderDetail.Qty));
        await DetailsGrid.EndEditAsync();
        await DetailsGrid.EditCellAsync(rowIndex, nameof(PurchaseOrderDetail.Qty));
    }
    /// <summary>
    /// Called after a supplier reference has been added. It fills the pending line with that
    /// reference and leaves edit mode.
    /// </summary>
    public async Task NewProRefAdded(string proRef)
    {
        PODetailToEdit!.ProductCode = proRef;
        await AutoFill(PODetailToEdit);
        await DetailsGrid.CloseEditAsync();
    }

    /// <summary>
    /// With lines present, the server recalculates the document for the new date. Without lines
    /// only the date changes, and a cleared date becomes now.
    /// </summary>
    public async Task DocumentDateChange(DateTime? NewDate)
    {
        if (Header.DocumentDetails.Any())
        {
            await ChangeInHeaderInfo(Date: NewDate);
        }
        else Header.DocumentDate = NewDate ?? DateTime.Now;
        IsChangesHappend = true;
    }

    public async Task DocumentLocationChange(short LocationId)
    {
        if (Header.DocumentDetails.Any())
            await ChangeInHeaderInfo(LocationId: LocationId);
        else Header.TargetLocationId = LocationId;
    }

    /// <summary>
    /// Lines without a product are dropped before sending. The server returns the whole header, and
    /// each returned line gets the current rate and fresh values. Validation errors are shown as
    /// information; other errors go to the shared error handler.
    /// </summary>
    private async Task ChangeInHeaderInfo(DateTime? Date = null, short? LocationId = null)
    {

        try
        {
            Header.DocumentDetails.RemoveAll(p => p.ProductId == 0);
            Header = await PurchaseOrderService.ChangeDocumentHeaderInfo(Header, Date, LocationId);

            Header.DocumentDetails.ForEach(x =>
            {
                x.CurrencyRate = CurrencyRate;
                CalculateValues(x);
            });
        }
        catch (ValidationException ValException)
        {
            _ToastService.ShowInfo(ValException.Message);
        }
        catch (Exception GRNException)
        {
            await Error.ProcessError(GRNException, _languageHelper.IsRTL);
        }
    }

    public int? NewSupplierId { get; set; }
    public AddMultipleProductReference AddMultipleProductReferenceComp { get; set; }
    /// <summary>
    /// On a saved document, choosing the same supplier again does nothing. Otherwise the change
    /// goes through ChangeSupplier and marks the document changed. The loader is switched off on
    /// every path, including when an error is rethrown.
    /// </summary>
    public async Task SupplierChanged(int? SupplierId)
    {

        try
        {
            ShowLoader = true;
            if (!isNew && SupplierId != null && SupplierId == Header.SupplierId)
            {
                Header.SupplierId = SupplierId ?? Header.SupplierId;

                ShowLoader = false;
                return;
            }

            NewSupplierId = SupplierId;
            await ChangeSupplier(SupplierId);
            IsChangesHappend = true;
            ShowLoader = false;
        }
        catch (Exception)
        {
            ShowLoader = false;
            throw;
        }
    }

    /// <summary>
    /// The server answers with a confirmation level. Normal applies the returned header.
    /// Confirmation shows a dialog that calls this method again with the returned level. Error
    /// report opens the missing-reference check for the returned products and shows the message.
    /// </summary>
    public async Task ChangeSupplier(int? NewSupplier, int confirmationLevel = (int)ConfirmationLevelEnum.DDLNormal)
    {
        try
        {
            if (!NewSupplier.HasValue || NewSupplier == Header.SupplierId) return;
            Header.DocumentDetails.RemoveAll(p => p.ProductId == 0);
            var result = await PurchaseOrderService.ChangeDocumentSupplier(Header, NewSupplier.Value, confirmationLevel);
            if (result.ConfirmationLevel == (int)ConfirmationLevelEnum.DDLNormal)
            {
                if (result.ObjectToUpdate != null)
                    Header = result.ObjectToUpdate;
                StateHasChanged();
            }
            else if (result.ConfirmationLevel == (int)ConfirmationLevelEnum.DDLConfirmation)
            {
                _ConfirmationService.ShowConfirmation(
                    () => ChangeSupplier(NewSupplier, result.ConfirmationLevel),
                    result.ConfirmationMessage, "", TranslateTxt("Confirm"), TranslateTxt("Cancel"));
                return;
            }
            else if (result.ConfirmationLevel == (int)ConfirmationLevelEnum.DDLErrorReport)
            {
                var IEproducts = result.ObjectToUpdate?.DocumentDetails.Select(x => x.ProductId);
                if (IEproducts != null) await AddMultipleProductReferenceComp.CheckMultipleProductSupRefMissing(NewSupplier.Value, IEproducts);
                _ToastService.ShowWarning(result.ConfirmationMessage);
            }

        }


        catch (Exception e)
        {
            _ToastService.ShowWarning(e.Message);
            throw;
        }
    }



    /// <summary>
    /// The supplier's default tax is applied only to documents that are not quotations and have no
    /// product or service lines yet.
    /// </summary>
    public async void SupplierChosen(SearchSuppliers.SupplierDTO supplierDTO)
    {
        if (!IsQoutation && Header.DocumentDetails.IsNullOrEmpty()
        && Header.DocumentServiceDetails.IsNullOrEmpty())
        {
            Header.TaxType = supplierDTO.DefaultTax;
            await TaxChanged(supplierDTO.DefaultTax);
        }
    }



    /// <summary>
    /// The customer's price list becomes the header's price group, or the group is cleared, and the
    /// chosen price list is matched again.
    /// </summary>
    public void CustomerChosen(SearchCustomers.CustomerDTO supplierDTO)
    {
        try
        {
            if (supplierDTO.PriceListId != null)
                Header.PriceGroupId = supplierDTO.PriceListId;
            else
                Header.PriceGroupId = null;
            SetChosenPriceList();
            IsChangesHappend = true;
        }
        catch (Exception)
        {
            _ToastService.ShowWarning("error shoosing customer");
        }

    }

    public void EmployeeChosen(EmployeeViewModel args)
    {
        Header.RepresentiveId = args?.Id;
        IsChangesHappend = true;
    }


    /// <summary>
    /// Checks the date already bound to the header rather than the argument. A closed month clears
    /// it.
    /// </summary>
    public async void DateChangeHandler(DateTime? args)
    {
        if (Header.DocumentDate != null)
        {
            if (await IsMonthClosed((DateTime)Header.DocumentDate))
            {
                _ToastService.ShowWarning(TranslateTxt("This Acc month is closed"));
                Header.DocumentDate = null;
                args = null;
                Header.DocumentDate = null;
                args = null;
            }
        }
    }

    /// <summary>
    /// Editing the lines needs a source location different from the target.
    /// </summary>
    public void SourceLocationChanged(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView> args)
    {
        if (Header.SourceLocationId == Header.TargetLocationId)
        {
            _ToastService.ShowWarning(TranslateTxt("Cannot choose same target and source location"));
            IsChangesHappend = false;
            EnableDetailsEdit = false;
            return;
        }


        if (args.ItemData == null)
        {
            return;
        }
        EnableDetailsEdit = true;
    }

    /// <summary>
    /// Zeroing UnitCost and Price makes SetPrice compute the price again in the newly chosen unit,
    /// even though changePrice is false. If the unit is not among the product's units, First throws
    /// and the error is ignored.
    /// </summary>
    public async Task ChangeUOMCalculatePrice(PurchaseOrderDetail detail)
    {
        try
        {
            detail.UnitCost = 0;
            detail.Price = 0;
            var unitOfMeasure = detail.Products.ProductUnits.First(x => x.Id == detail.ProductUnitId);
            await SetPrice(detail, unitOfMeasure.UnitOfMeasure.UnitTypeId, unitOfMeasure.PackUnits, false);
            CheckDetailInReference(detail);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Picking the line's current product again does nothing. An empty SKU clears the line instead
    /// of looking it up.
    /// </summary>
    public async Task NameChosen(string sku, int? productId, PurchaseOrderDetail grnDetail)
    {
        if (productId == grnDetail.ProductId) return;
        IsChangesHappend = true;
        grnDetail.ProductCode = sku;
        if (sku.IsNullOrEmpty())
        {
            grnDetail.ClearDetail();
            return;
        }
        await AutoFill(grnDetail);
    }

    public void PriceListChosen()
    {
        SetChosenPriceList();
    }

    /// <summary>
    /// Leaves ChoosenPriceList null when the header's price group matches none of the loaded price
    /// lists.
    /// </summary>
    public void SetChosenPriceList()
    {
        var choose = PriceLists.FirstOrDefault(x => x.Id == Header.PriceGroupId);
        if (choose != null)
            ChoosenPriceList = choose;
        else
            ChoosenPriceList = null;
    }

    /// <summary>
    /// On internal delivery orders, a target equal to the source, or a source still at 0, blocks
    /// the lines.
    /// </summary>
    public void changesInLocation(SelectEventArgs<UserLocationAccessView> args)
    {
        ChoosenLocation = args.ItemData;
        IsChangesHappend = true;
        if (IsDeliveryOrder)
        {
            if (IsInternal)
            {
                if (Header.SourceLocationId == args.ItemData.LocationId || Header.SourceLocationId == 0)
                {
                    _ToastService.ShowWarning(TranslateTxt("Cannot choose same target and source location"));
                    IsChangesHappend = false;
                    EnableDetailsEdit = false;
                    return;
                }
            }
            IsChangesHappend = true;
            EnableDetailsEdit = true;
        }
    }


    public void PartnerIsSelected(bool arg)
    {
        EnableDetailsEdit = arg;
    }

    public void ChangesInServices(bool args)
    {
        IsChangesHappend = args;
    }

    public void ChangeInPOTerms()
    {
        IsChangesHappend = true;
    }

    public async Task TabSwitchEvent()
    {
        await DetailsGrid.EndEditAsync();

        if (serviceDetailsComponent != null)
            await serviceDetailsComponent.SaveChanges();
    }


    /// <summary>
    /// The header discount percentage is applied to service lines only. For example, price 50, qty
    /// 4 and 10 percent give an amount of 200 and a discount of 20, and then the tax is
    /// recalculated.
    /// </summary>
    public async Task HeaderDisAmountCHange()
    {
        IsChangesHappend = true;
        if (DetailsGrid != null)
        {
            await DetailsGrid.EndEditAsync();
            await DetailsGrid.EndEditAsync();
        }
        Header.DocumentServiceDetails.ForEach(detail =>
            {
                detail.DiscountPercentage = Header.DiscountPercent ?? 0;
                var amount = detail.Price * detail.Qty;
                detail.DiscountAmount = amount * (detail.DiscountPercentage * .01);
                detail.CalculateValues(detail.TaxType ?? Header.TaxType ?? (byte)(TaxType.NoTax), detail.TaxPercentage);
            });
    }

    /// <summary>
    /// A value of true hides the line Discount column. Either way, the discount on every product
    /// and service line and the header percentage are reset to 0.
    /// </summary>
    public void DiscountTypeChanged(Syncfusion.Blazor.Buttons.ChangeArgs<bool?> args)
    {
        if (DetailsGrid != null)
        {
            if (args.Value != null && args.Value == true)
            {
                DetailsGrid.HideColumnsAsync(new[] { "Discount" }, "HeaderText");
            }
            else
            {
                DetailsGrid.ShowColumnsAsync(new[] { "Discount" }, "HeaderText");
            }
        }
        Header.DocumentDetails.ForEach(x =>
        {
            x.DiscountAmount = 0;
            x.DiscountPercentage = 0;
        });
        Header.DocumentServiceDetails.ForEach(x =>
        {
            x.DiscountAmount = 0;
            x.CalculateValues(x.TaxType ?? Header.TaxType ?? (byte)(TaxType.NoTax), x.TaxPercentage);
        });
        Header.DiscountPercent = 0;
        IsChangesHappend = true;
    }

    public async Task TaxTypeChoose(Syncfusion.Blazor.Buttons.ChangeArgs<byte?> args)
    {
        await TaxChanged(args.Value);
    }

    /// <summary>
    /// NoTax zeroes the tax on product lines. Any other type fetches each product's tax again.
    /// Service lines take the company's purchase or sales tax; for example, on a purchase order
    /// with a company purchase tax of 15, each service line is recalculated at 15 percent.
    /// </summary>
    public async Task TaxChanged(byte? taxtype)
    {
        Header.TaxType = taxtype;
        if (taxtype == (byte)TaxType.NoTax)
        {
            Header.DocumentDetails.ForEach(x =>
            {
                x.HeaderTaxType = taxtype;
                x.TaxAmount = 0;
            });
        }
        else
        {
            foreach (var detail in Header.DocumentDetails)
            {
                if (detail.ProductId == 0) break;
                var tax = await GetProductTax(detail.ProductId);
                if (tax != null)
                {
                    detail.TaxPercentage = (double?)tax?.TaxPercentage;
                    detail.TaxId = tax?.Id;
                    detail.HeaderTaxType = taxtype;
                }
            }
        }

        if (Header.DocumentServiceDetails != null && Header.DocumentServiceDetails.Any())
        {
            double GetTaxPercentage = taxtype == (byte)TaxType.NoTax ? 0 : (double)(!IsSaleQuotationOrSaleOrder()
                ? SharedAuthService.ActiveCompany.PurchaseTaxPercentage
                : SharedAuthService.ActiveCompany.SalesTaxPercentage);
            byte? TaxId = taxtype == (byte)TaxType.NoTax ? null :
            !IsSaleQuotationOrSaleOrder() ? SharedAuthService.ActiveCompany.PurchaseTaxId : SharedAuthService.ActiveCompany.SalesTaxId;
            Header.DocumentServiceDetails.ForEach(x =>
            {
                x.TaxId = TaxId;
                x.CalculateValues((taxtype ?? (byte)(TaxType.NoTax)), GetTaxPercentage);
            });
        }
        if (DetailsGrid != null) await DetailsGrid.Refresh();
        IsChangesHappend = true;
    }

    /// <summary>
    /// Switching the source type clears both source fields and locks the lines until a new source
    /// is chosen.
    /// </summary>
    public async Task SourceTypeChoose()
    {
        Header.SupplierId = null;
        Header.SourceLocationId = 0;
        IsChangesHappend = false;
        EnableDetailsEdit = false;
        await DetailsGrid.EndEditAsync();
        StateHasChanged();
    }

    /// <summary>
    /// Each line stores the rate of the new currency, and amounts are formatted with that
    /// currency's decimal places.
    /// </summary>
    public void ChangeInCurrency(Currencies args)
    {
        Header.CurrencyId = args.Id;
        ChoosenCurrency = args;
        CurrencyRate = ChoosenCurrency.Rate;
        Header.DecimalPlaces = args.DecimalPlaces;
        Header.DocumentDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
        NumberFormatString = GetFormatString(args.DecimalPlaces);
    }


    #endregion
    #region Validations

    /// <summary>
    /// Any line with a disabled product fails first. After the grid commits its edits, sale
    /// documents need code, qty and price; quotation-type and delivery documents need code and qty;
    /// all other types go through the full purchase order check. The first failing line ends the
    /// check.
    /// </summary>
    public async Task<bool> ValidateInsertedDetails()
    {
        BatchChanges<PurchaseOrderDetail> batchChanges = await DetailsGrid.GetBatchChangesAsync();

        foreach (var detail in Header.DocumentDetails)
        {
            if (detail.Products?.Disabled == true)
            {
                string message = PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{detail.LineNumber}]");
                _ToastService.ShowWarning(message);
                return false;
            }
        }
        await DetailsGrid.EndEditAsync();
        if (IsSaleQuotationOrSaleOrder())
        {
            foreach (var detail in Header.DocumentDetails)
            {
                if (!ValidateSaleDocumentdetails(detail))
                    return false;
            }
            return true;
        }
        if (IsQoutation || IsDeliveryOrder)
        {
            foreach (var detail in Header.DocumentDetails)
            {
                if (!ValidateSingleDetailDoQ(detail))
                    return false;
            }
            return true;
        }
        else
        {
            foreach (var detail in Header.DocumentDetails)
            {
                if (!ValidateSingleDetailPO(detail))
                    return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Throwing only jumps to the shared message, and name holds the first field that failed. For
    /// example, Qty 5 with FOC 6 reports FOC.
    /// </summary>
    public bool ValidateSingleDetailPO(PurchaseOrderDetail detail)
    {
        string name = string.Empty;
        try
        {
            if (detail.ProductCode == null)
            {
                name = TranslateTxt("Product Code");
                throw new Exception();
            }
            if (detail.Qty <= 0)
            {
                name = TranslateTxt("Qty");
                throw new Exception();
            }
            if (detail.UnitCost <= 0)
            {
                name = TranslateTxt("Price");
                throw new Exception();
            }
            if (detail.Qty < detail.FreeOfCost || detail.FreeOfCost < 0)
            {
                name = TranslateTxt("FOC");
                throw new Exception();
            }
            if (detail.Amount < detail.DiscountAmount || detail.DiscountPercentage < 0)
            {
                name = TranslateTxt("Discount");
                throw new Exception();
            }
            if (detail.TaxPercentage < 0)
            {
                name = TranslateTxt("Tax");
                throw new Exception();
            }
            return true;
        }
        catch
        {
            // The field name and line number go into the message inside ({...}) markers, which
            // TranslateVariableTxt replaces while translating.
            string will = "Please check value of ({" + name + "}) at line ({" + detail.LineNumber + "}).";
            _ToastService.ShowWarning(TranslateVariableTxt(will));

            return false;

        }


    }

    public bool ValidateSingleDetailDoQ(PurchaseOrderDetail detail)
    {
        string translatedText = TranslateTxt("Please check value");
        string name = string.Empty;
        string ItemName = TranslateTxt("At line");
        try
        {
            if (detail.ProductCode == null)
            {
                name = TranslateTxt("Product Code");
                throw new Exception();
            }
            if (detail.Qty <= 0)
            {
                name = TranslateTxt("Qty");
                throw new Exception();
            }
            return true;
        }
        catch
        {
            string will = "Please check value of ({" + name + "}) at line ({" + detail.LineNumber + "}).";
            _ToastService.ShowWarning(TranslateVariableTxt(will));
            return false;
        }
    }

    public bool ValidateSaleDocumentdetails(PurchaseOrderDetail detail)
    {
        string translatedText = TranslateTxt("Please check value");
        string name = string.Empty;
        string ItemName = TranslateTxt("At line");
        try
        {
            if (detail.ProductCode == null)
            {
                name = TranslateTxt("Product Code");
                throw new Exception();
            }
            if (detail.Qty <= 0)
            {
                name = TranslateTxt("Qty");
                throw new Exception();
            }
            if (detail.Price <= 0)
            {
                name = TranslateTxt("Price");
                throw new Exception();
            }
            return true;
        }
        catch
        {
            string will = "Please check value of ({" + name + "}) at line ({" + detail.LineNumber + "}).";
            _ToastService.ShowWarning(TranslateVariableTxt(will));
            return false;
        }
    }

    public async Task<bool> HasDuplicates()
    {
        await DetailsGrid.EndEditAsync();
        var duplicates = Header.DocumentDetails.GroupBy(c => new { c.ProductId, c.UnitOfMeasuresId, c.ProductUnitId })
            .Where(g => g.Skip(1).Any()).SelectMany(c => c).ToList();
        if (duplicates.Count() > 0)
        {
            string lineNumbers = string.Join(",", duplicates.Select(x => x.LineNumber));
            _ToastService.ShowWarning(TranslateTxt("A product cannot have more than one entry with the same product unit. Please review lines") + " " + lineNumbers);
            return true;
        }
        return false;
    }

    #endregion

    #region functions
    /// <summary>
    /// Returns null for documents that are not purchase orders. GetProfitPercentage then treats
    /// that as 0 through GetValueOrDefault.
    /// </summary>
    /// <summary>Whether the document type is a purchase order.</summary>
    public static bool IsPO(byte documentTypeId) => documentTypeId == (byte)DocTypes.PurchaseOrder;

    /// <summary>
    /// Subtracts the per-unit discount and, for after-discount tax, the per-unit tax from UnitCost.
    /// It then converts to local currency and to the base unit. For example, UnitCost 100 with
    /// discount 50 and tax 45 over qty 5 gives 100 - 10 - 9 = 81 before conversion.
    /// </summary>
    public double? CalculateLandingCost(PurchaseOrderDetail grnDetail)
    {
        if (!IsPO(DocumentTypeId)) return null;
        var landingCos = grnDetail.UnitCost;
        landingCos -= (DevideByZeroCheck(grnDetail.DiscountAmount, grnDetail.Qty) ?? 0);
        if (Header.TaxType == (byte)TaxType.AfterDiscount)
            landingCos -= (DevideByZeroCheck(grnDetail.TaxAmount, grnDetail.Qty) ?? 0);
        var landingCost = FxToLocal(landingCos);
        return grnDetail.ConvertPriceFromChosenUnitToBase(landingCost);

    }

    /// <summary>
    /// On sales, profit is price minus retail over retail: price 110 and retail 100 give 10. On
    /// purchases, profit is retail minus landing cost over landing cost: retail 120 and landing 100
    /// give 20.
    /// </summary>
    public double GetProfitPercentage(PurchaseOrderDetail detail)
    {
        var retailPrice = GetRetailPrice(detail);
        var price = IsSaleQuotationOrSaleOrder()
            ? detail.Price
            : detail.ConvertPriceFromBaseUnitToChosenUnit(CalculateLandingCost(detail).GetValueOrDefault());
        var profit = (IsSaleQuotationOrSaleOrder()
            ? price - retailPrice
            : retailPrice - price);
        if (IsSaleQuotationOrSaleOrder())
            return CalculateProfitPercentage(profit.GetValueOrDefault(), retailPrice.GetValueOrDefault());
        else
            return CalculateProfitPercentage(profit.GetValueOrDefault(), price.GetValueOrDefault());
    }

    /// <summary>
    /// Both inputs are rounded to two decimals first, and a cost that rounds to zero yields 0. For
    /// example, profit 20 over cost 100 gives 20.
    /// </summary>
    private double CalculateProfitPercentage(double profit, double cost)
    {
        profit = Math.Round(profit, 2);
        cost = Math.Round(cost, 2);
        if (cost > 0 || cost < 0)
            return Math.Round((cost == 0 ? 0 : profit / cost * 100), 2);
        else
            return 0;
    }

    /// <summary>
    /// A null line, or a unit not found among the product's units, yields an empty unit.
    /// </summary>
    public UnitOfMeasureDto GetChoosenUnit(PurchaseOrderDetail detail)
    {
        if (detail == null) return new();
        return detail.Products.ProductUnits.FirstOrDefault(x => x.UnitOfMeasure.Id == detail.UnitOfMeasuresId)?.UnitOfMeasure ?? new();
    }

    /// <summary>
    /// The discount percentage comes from the stored amount and is then used to rebuild the amount:
    /// 20 off 200 gives 10 percent and then 20 again. After-discount tax is treated as included in
    /// the net amount. At 15 percent, a net of 115 gives tax 115 - 115/1.15 = 15.
    /// </summary>
    public void CalculateValues(PurchaseOrderDetail detail)
    {
        CalculateAmount(detail);
        detail.DiscountPercentage = (((detail.Amount != null && detail.Amount != 0)) ? detail.DiscountAmount / detail.Amount : 0) * 100;
        detail.DiscountAmount = detail.DiscountPercentage != null ? detail.Amount * detail.DiscountPercentage / 100 : 0;
        if (Header.TaxType == (byte)TaxType.AfterDiscount)
        {
            var discounted = detail.Amount - detail.DiscountAmount;
            var taxAmount = discounted - detail.TaxAmount;

            if (taxAmount != 0 && taxAmount != null)
            {
                // With AfterDiscount the tax is taken as already included in the discounted
                // amount. Example: amount 115, discount 0, existing TaxAmount 15 gives taxAmount
                // 100 and ratio 115/100-1, so 15%.
                var initial = ((detail.Amount - detail.DiscountAmount) / taxAmount) - 1;
                detail.TaxPercentage = initial * 100;
            }
            else
                detail.TaxPercentage = detail.TaxPercentage;
            double? tax = (detail.TaxPercentage / 100) + 1;
            if (tax != 0)
                detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / tax);
            else
                detail.TaxAmount = 0;

        }
        else if (Header.TaxType == (byte)TaxType.BeforeDiscount)
        {
            // BeforeDiscount derives the percentage back from the stored TaxAmount over the
            // discounted amount when Amount is positive and the net not zero, then rebuilds
            // TaxAmount from it. Example: amount 200, discount 20, tax 18 gives 10% and then 18
            // again.
            detail.TaxPercentage = !(detail.Amount > 0) || detail.Amount - (detail.DiscountAmount ?? 0) == 0 ? detail.TaxPercentage : detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0)) * 100;
            detail.TaxAmount = detail.TaxPercentage / 100 * (detail.Amount - detail.DiscountAmount);
        }
    }

    /// <summary>
    /// Derives the percentage only when it is missing, and then rebuilds the tax amount from it.
    /// After-discount tax is taken as included in the net amount, while before-discount tax is
    /// added on top of it.
    /// </summary>
    public void CalculateTaxAmount(PurchaseOrderDetail detail)
    {
        CalculateAmount(detail);
        if (detail.TaxPercentage == null)
        {
            if (Header.TaxType != (byte)TaxType.NoTax)
            {
                var amountAfterDiscount = detail.Amount - detail.DiscountAmount;
                var available = amountAfterDiscount - detail.TaxAmount;
                if (Header.TaxType == (byte)TaxType.AfterDiscount)
                {
                    // For example, a net of 115 with a stored tax of 15 leaves 100 available,
                    // giving 115/100 - 1, so 15 percent. Nothing positive left gives 0 percent.
                    if (available > 0)
                    {
                        var ratio = (detail.Amount - detail.DiscountAmount) / available;
                        var discounted = ratio - 1;
                        detail.TaxPercentage = discounted * 100;
                    }
                    else
                    {
                        detail.TaxPercentage = 0;
                    }
                }
                else if (Header.TaxType == (byte)TaxType.BeforeDiscount)
                {
                    detail.TaxPercentage = !(detail.Amount > 0) || detail.Amount - (detail.DiscountAmount ?? 0) == 0 ? detail.TaxPercentage : detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0)) * 100;
                }

            }
        }
        // For example, before-discount tax at 10 percent on amount 200 with discount 20 gives 18.
        // A null percentage gives 0.
        if (Header.TaxType == (byte)TaxType.AfterDiscount)
        {
            var total = ((detail.TaxPercentage / 100) + 1);
            if (total != 0)
                detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - ((detail.Amount - detail.DiscountAmount) / total);
            else
                detail.TaxAmount = 0;
        }
        else if (Header.TaxType == (byte)TaxType.BeforeDiscount)
        {
            detail.TaxAmount = detail.TaxPercentage != null ? detail.TaxPercentage * (detail.Amount - (detail.DiscountAmount ?? 0)) / 100 : 0;
        }
    }

    /// <summary>
    /// For example, 10 percent on an amount of 200 gives a discount of 20. A null percentage gives
    /// 0.
    /// </summary>
    public void CalculateDiscountAmount(PurchaseOrderDetail detail)
    {
        CalculateAmount(detail);
        detail.DiscountAmount = detail.DiscountPercentage != null ? ((detail.Amount * detail.DiscountPercentage) / 100) : 0;
    }

    /// <summary>
    /// Sale documents multiply Price by Qty, and every other type multiplies UnitCost by Qty. For
    /// example, 12.5 × 4 = 50.
    /// </summary>
    public void CalculateAmount(PurchaseOrderDetail detail)
    {
        if (IsSaleQuotationOrSaleOrder())
            detail.Amount = (detail.Price * detail.Qty);
        else
            detail.Amount = (detail.UnitCost * detail.Qty);
    }

    public void RecalculateDetailsValues()
    {
        Header.DocumentDetails.ForEach(x =>
        {
            CalculateValues(x);
        });
    }

    /// <summary>
    /// Used as the export file name. Any type not listed is named Purchase Order.
    /// </summary>
    public string GetFileExportName()
    {
        string docTypeName = TranslateTxt("Purchase Order");
        if (Header.DocumentTypeId == (byte)DocTypes.DeliveryOrder) docTypeName = TranslateTxt("Delivery Order");
        else if (Header.DocumentTypeId == (byte)DocTypes.PlannedPurchaseOrder) docTypeName = TranslateTxt("Planned Purchase Order");
        else if (Header.DocumentTypeId == (byte)DocTypes.PurchaseOrderRequest) docTypeName = TranslateTxt("Purchase Order Request");
        else if (Header.DocumentTypeId == (byte)DocTypes.RequestForQuotation) docTypeName = TranslateTxt("Request For Quotation");
        else if (Header.DocumentTypeId == (byte)DocTypes.SaleOrder) docTypeName = TranslateTxt("Sale Order");
        else if (Header.DocumentTypeId == (byte)DocTypes.SaleQuotation) docTypeName = TranslateTxt("Sale Quotation");
        return docTypeName;
    }
    #endregion

    #region Helpers
    public SfGrid<PurchaseOrderDetail> GetActiveGrid()
    {
        return GridComp.SfDetailsGrid;
    }
    /// <summary>
    /// Each imported line is filled through AutoFill before all of them are appended to Header and
    /// the grid is refreshed.
    /// </summary>
    public async Task FillList(IEnumerable<PurchaseOrderDetail> NewDetails)
    {
        var NewGrnDetails = NewDetails.ToList();

        foreach (var grnDetail in NewGrnDetails)
        {
            await AutoFill(grnDetail);
        }

        Header.DocumentDetails.AddRange(NewGrnDetails);
        await GridComp.SfDetailsGrid.Refresh();
        IsChangesHappend = true;
        await ActionTooltip.CloseAsync();
    }

    public async Task ShowProductSearchModel(PurchaseOrderDetail PODetail)
    {
        PODetailToEdit = PODetail;
        await SearchModal.Open();
    }

    public async Task CloseActionSplit()
    {
        await ActionTooltip.CloseAsync();
    }

    public void OpenReferencedTransactionDialog()
    {
        OpenEntryModal(ReferencedPOHeader.Id, ReferencedPOHeader.DocumentTypeId);
    }

    public async Task OpenAddNewProductDialog()
    {
        bool isSales = DocumentTypeId == (int)DocTypes.SaleOrder || DocumentTypeId == (int)DocTypes.SaleQuotation;
       await CreateProductDialogRef.OpenDialogFromTransactions(Header.SupplierId, isSales);
    }
    /// <summary>
    /// Only sale documents with a chosen price list and a non-zero header discount are checked. A
    /// date-restricted list needs a start date on or before the document date and an end date on or
    /// after it; a missing end date leaves the range open. For example, an 8 percent discount
    /// against a 5 percent list limit fails.
    /// </summary>
    public bool ValidDiscountPercentage()
    {
        if (!IsSaleQuotationOrSaleOrder()) return true;
        if (ChoosenPriceList == null || DiscountPercentageFromAmount == null || DiscountPercentageFromAmount == 0)
            return true;
        if (ChoosenPriceList.DateRistricted)
        {
            if (Header.DocumentDate != null)
            {
                var withinStartDate = ChoosenPriceList.StartDate != null &&
                    Header.DocumentDate.Value.Date >= ChoosenPriceList.StartDate.Value.Date;
                var withinEndDate = ChoosenPriceList.EndDate == null ||
                    (ChoosenPriceList.EndDate != null && Header.DocumentDate.Value.Date <= ChoosenPriceList.EndDate.Value.Date);
                if (!withinStartDate || !withinEndDate)
                {
                    InvalidDiscountMessage = "Cannot apply Discount! Document Date is outside the Price List's Date Restriction Range";
                    return false;
                }
            }
        }
        if (ChoosenPriceList.DiscountPercentage.GetValueOrDefault() < DiscountPercentageFromAmount)
        {
            InvalidDiscountMessage = "The total discount exceed the allowed percentage for this price list";
            return false;
        }
        return true;
    }
    /// <summary>
    /// The message shown when the last ValidDiscountPercentage call failed. That method sets it
    /// before returning false.
    /// </summary>
    private string InvalidDiscountMessage = "The total discount exceed the allowed percentage for this price list";
    /// <summary>
    /// The header discount over the product plus service subtotal. For example, 30 over 500 + 100
    /// gives 5.
    /// </summary>
    public void SetDiscountPercentageFromAmount()
    {
        var discountAmount = Header.DiscountAmount;
        var discountedAmount = Header.SubTotal + Header.ServiceSubTotal;
        var ratio = DevideByZeroCheck(discountAmount, discountedAmount) * 100;
        this.DiscountPercentageFromAmount = ratio;
    }

    public async Task GetselectedProductsExport()
    {
        var res = await DetailsGrid.GetSelectedRecordsAsync();
        var Productids = res.Select(x => x.ProductId).ToList();
        productExcelParameters.ProductsId = Productids;
    }

    #region Pricing
    /// <summary>
    /// Looks up the retail price of the line's chosen unit for the chosen location's price group. A
    /// missing step anywhere gives null.
    /// </summary>
    public double? GetRetailPrice(PurchaseOrderDetail detail)
    {
        var res = detail.Products?.ProductUnits?.FirstOrDefault(x => x.Id == detail.ProductUnitId)?.Retails?
             .FirstOrDefault(y => y.PriceGroupId == this.ChoosenLocation.LocationPriceGroupId)?.Retail ?? null;
        if (res == null) return null;
        return (double)res;
    }

    /// <summary>
    /// Reads DocumentDate.Value, so it throws when the header has no date, for example after a
    /// closed month cleared it.
    /// </summary>
    public async Task<StockSummary> GetStockSummary(int productId)
    {
        return await GrnService.GetProductStockSummary(productId, Header.TargetLocationId, Header.DocumentDate.Value, documentSupplierId: Header.SupplierId);
    }
    /// <summary>
    /// Always fills stock and company average cost. The price is set only when UnitCost is not
    /// positive or changePrice is true. The chosen cost basis is converted from the base unit into
    /// the package unit. The Price method then replaces it with the unit's retail price, PrevPrice
    /// keeps the local value, and LocalToFx turns it into the document currency.
    /// </summary>
    public async Task SetPrice(PurchaseOrderDetail PODetail, byte packageUnitType, decimal packageUnitRatio, bool changePrice = true)
    {
        var stockSummary = await GetStockSummary(PODetail.ProductId);
        PODetail.PrevStock = (double)stockSummary.LocationStockQty;
        PODetail.AvgCost = (double)stockSummary.CompanyAvgCost;
        // AvgCostConverted follows AvgCost: it is computed from it and the line's package unit.
        // Document types without a price column still get stock and average cost, but no price.
        if (NoPriceColumn()) return;
        if (PODetail.UnitCost <= 0 || changePrice)
        {
            if (Header.PriceRetrieveMethodId == (int)PriceRetrieveMethodEnum.avgCPA)
            {
                PODetail.UnitCost = (double)stockSummary.CompanyAvgCost;
            }
            else if (Header.PriceRetrieveMethodId == (int)PriceRetrieveMethodEnum.lastLCP)
            {
                PODetail.UnitCost = (double)stockSummary.LatestLandingCost;
            }
            else if (Header.PriceRetrieveMethodId == (int)PriceRetrieveMethodEnum.lastSupP)
            {
                PODetail.UnitCost = (double)stockSummary.LatestSupplierPrice;
            }
            else if (Header.PriceRetrieveMethodId == (int)PriceRetrieveMethodEnum.LastSP)
            {
                PODetail.UnitCost = (double)stockSummary.LatestSalePrice;
            }

            PODetail.UnitCost = InventoryUtilities.ConvertPriceFromBaseUnitToChoosenUnit(PODetail.UnitCost, packageUnitType, packageUnitRatio)
                .GetValueOrDefault();
            if (Header.PriceRetrieveMethodId == (int)PriceRetrieveMethodEnum.Price)
            {
                PODetail.UnitCost = GetRetailPrice(PODetail).GetValueOrDefault();
            }
            PODetail.PrevPrice = PODetail.UnitCost;
            PODetail.UnitCost = LocalToFx(PODetail.UnitCost);
            // On sale documents the selling price follows the computed cost when it is not
            // positive or when a price change is requested.
            if (IsSaleQuotationOrSaleOrder())
            {
                if (PODetail.Price <= 0 || changePrice)
                    PODetail.Price = PODetail.UnitCost;
            }
        }
    }
    #endregion

    #region GridHandling

    /// <summary>
    /// F9 opens the product search only while lines are editable. Enter and ArrowDown move down a
    /// line, and ArrowUp moves up.
    /// </summary>
    public async Task OnKeyDown(KeyboardEventArgs args, PurchaseOrderDetail PODetail)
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
    public async Task GridMovement(TransactionDetailParentView prevDetail, bool isDown = true)
    {
        var detail = Header.DocumentDetails.FirstOrDefault(x => x.LineNumber== prevDetail.LineNumber + (isDown ? 1 : -1))?.TempKey;
        if (detail == null)
        {
            if (isDown)
                await AddNewDetail();
        }
    }

    #endregion
    #endregion
}
