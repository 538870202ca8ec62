/*
 * Drives a page for editing inventory transaction documents, such as purchase orders, delivery
 * notes and release orders, selected by document type. OnInitializedAsync loads translations,
 * policies, currencies and user locations. It then builds a new header or loads one by POId,
 * recalculates each line and sets edit flags from status and permissions. Line entry goes through
 * AutoFill, which resolves a typed code to a product by SKU, then supplier reference, then
 * barcode, and fills in unit, stock, cost and tax. Saving, posting and unposting all run through
 * SaveBatchHandler. The flags isNew, IsChangesHappend, IsApproved and the two edit flags decide
 * which actions are offered.
 */
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.helper;
using Blazored.Toast.Configuration;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using static EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

public partial class GrnDetailsSOBase : CommonTransactionFunctions<GrnHeader, GrnDetail>
{
    /// <summary>
    /// When 2, initialization turns off both header and details editing; other values leave status
    /// and permission checks in charge.
    /// </summary>
    [Parameter] public int CallerId { get; set; } = 1;
    /// <summary>
    /// Zero opens a new document; any other value loads that header.
    /// </summary>
    [Parameter] public int POId { get; set; }

    [Inject] public ICurrencyService CurrencyService { get; set; }
    [Inject] public IGrnService GrnService { get; set; }
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
    [Inject] public HttpClientHelper httpClientHelper { get; set; }
    [Inject] SharedAuthService SharedAuthService { get; set; }

    public bool isNew { get; set; }
    /// <summary>
    /// Set by most edits and cleared after a successful save or discard; the Post, UnPost and
    /// Delete checks all require it to be false.
    /// </summary>
    public bool IsChangesHappend { get; set; }
    public bool IsApproved { get; set; }
    public bool EnableHeaderEdit { get; set; } = true;
    public bool EnableDetailsEdit { get; set; }
    public bool RenderAll { get; set; }

    public Dictionary<string, string> PODictionary { get; set; } = new();
    public GrnHeader Header { get; set; } = new GrnHeader();
    public Currencies UserCurrency { get; set; } = new();
    public GrnDetail DetailToEdit { get; set; } = new GrnDetail();
    public SearchProductComponent SearchModal { get; set; }
    public ExpiryProductBarcodeSelect ExpiryProductBarcodeSelect { get; set; }
    /// <summary>
    /// Returned by ShouldRender; UnPost turns it off while its save runs so the page does not
    /// redraw halfway through the change.
    /// </summary>
    public bool ShouldRenderPage { get; set; } = true;
    public ProductExcel productExcelParameters { get; set; } = new();

    public SfTooltip ActionTooltip { get; set; } = new();
    public CreateProductDialog CreateProductDialogRef { get; set; }
    public AddProductReference AddProductReferenceComp { get; set; }

    /// <summary>
    /// Returns null when PODictionary lacks the key, so every message shown through it depends on
    /// that dictionary entry.
    /// </summary>
    public string TranslateTxt(string Txt)
    {
        return PODictionary.GetValueOrDefault(Txt);
    }


    protected override bool ShouldRender()
    {
        return ShouldRenderPage;
    }

    protected override async Task OnInitializedAsync()
    {
        try
        {
            await base.OnInitializedAsync();
            PODictionary = await GrnService.GetDictionary(4);

            await GetPolicies();
            var cur  = await CurrencyService.GetCurrencies();
            currencies = cur.ToList();
            // Prefers the active company's main currency, then the first currency; First throws on
            // an empty list, and the catch below shows that as a warning.
            UserCurrency = currencies.FirstOrDefault(x=>x.Id == SharedAuthService?.ActiveCompany.MainCurrencyId)
                           ?? currencies.First();
            
            UserLocations = (await UserLocationAccessService.GetUserLocations()).ToList();

            if (POId == 0)
            {
                isNew = true;
                SetChoosenCurrency(UserCurrency.Id);
                // The default location wins, else the first one the user can access.
                ChoosenLocation = UserLocations.FirstOrDefault(x => x.IsDefault) ?? UserLocations.First();
                Header = new()
                {
                    DocumentDate = DateTime.Now,
                    CurrencyId = ChoosenCurrency.Id,
                    DocumentTypeId = DocumentTypeId,
                    TargetLocationId = ChoosenLocation.LocationId,
                    DocumentPartnerTypeId = (byte)DocumentPartnerType.Supplier
                };
                // A new document dated in a closed accounting month has its date cleared, so
                // SaveBatchHandler refuses to save until a date is chosen.
                if(await IsMonthClosed(Header.DocumentDate.Value))
                {
                    string msg = TranslateTxt("This Acc month is closed");
                    _ToastService.ShowWarning(msg);
                    Header.DocumentDate = null;
                }
            }
            else
            {
                Header = await GrnService.getSingleGrnHeader(POId);
                SetChoosenCurrency(Header.CurrencyId);
                SetChoosenLocation(Header.TargetLocationId);
                CheckPageDocTypeAndEntryDocType(Header.DocumentTypeId);
                // Loaded lines need the chosen currency rate before CalculateValues runs on them
                // below.
                Header.StockDetails.ForEach(x=>x.CurrencyRate=CurrencyRate);
                EnableDetailsEdit = true;
            }
            // Prices use the document currency's decimal places, while user-currency figures use
            // the company currency's.
            NumberFormatString = GetFormatString(ChoosenCurrency.DecimalPlaces);
            UserCurrencyFormat = GetFormatString(UserCurrency.DecimalPlaces);
            Header.StockDetails.ForEach(x =>
            {
                CalculateValues(x);
            });
            if (CallerId == 2)
            {
                EnableHeaderEdit = false;
                EnableDetailsEdit = false;
            }

            // Runs after the CallerId check and never sets the edit flags back to true, so either
            // step can lock the page.
            CheckDocumentStatus();
            RenderAll = true;
        }
        catch (Exception e)
        {
            // Any failure shows its message and leaves RenderAll false.
            _ToastService.ShowWarning(e.Message);
        }
    }

    public string getExportFileName()
    {
        string name = TranslateTxt("Supply Order");

        // Release orders get their own export name; every other type uses the supply order name.
        if (Header.DocumentTypeId == (int)DocumentTypeEnum.ReleaseOrder_54)
        {
            name = TranslateTxt("Release Order");
        }

        return name;
    }

    public SfGrid<GrnDetail> GetActiveGrid()
    {
       return GridComp.SfDetailsGrid;
    }
    
    public async Task GetselectedProductsExport()
    {
        // Collects the product ids of the selected grid rows as the Excel export parameters.
        List<int> ProductsId = (await DetailsGrid.GetSelectedRecordsAsync()).Select(p => p.ProductId).ToList();

        productExcelParameters.ProductsId = ProductsId;
    }

    public async void RefreshAfterRowSelection()
    {
        StateHasChanged();

        // Export ids are only gathered once the document has been saved.
        if (!isNew)
        {
            await GetselectedProductsExport();
        }
    }

    #region Logic

    /// <summary>
    /// Each incoming line is auto-filled one at a time against the current header's supplier and
    /// location before all are appended. Lines AutoFill cannot resolve are still added, in their
    /// cleared state.
    /// </summary>
    public async Task FillList(IEnumerable<GrnDetail> NewDetails)
    {
        List<GrnDetail> NewGrnDetails = NewDetails.ToList();
        foreach (GrnDetail detail in NewGrnDetails)
        {
            await AutoFill(detail);
        }

        Header.StockDetails.AddRange(NewGrnDetails);
        await GridComp.SfDetailsGrid.Refresh();
        await ActionTooltip.CloseAsync();
    }

    public void CheckDocumentStatus()
    {
        // Statuses 8 and 21 lock the page and mark it approved. Otherwise a saved document needs
        // the EDIT permission and a new one needs ADD; without it both edit flags are turned off
        // and a warning is shown.
        switch (Header.DocumentStatusId)
        {
            case 8:
            case 21:
                EnableHeaderEdit = false;
                EnableDetailsEdit = false;
                IsApproved = true;
                break;
            default:
                if (!isNew)
                {
                    if (!Perms.ContainsKey("EDIT"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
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
                        IsApproved = true;
                        _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                    }
                }

                IsApproved = false;
                break;
        }
    }

    #region Batch Actions

    /// <summary>
    /// Each policy is fetched in turn; the purchase-order ceiling is read from the policy's
    /// BatchSize rather than its PolicyValue.
    /// </summary>
    public async Task GetPolicies()
    {
        RepresentitiveRequired = (await PolicyService.getSinglePolicy(PolicyEnum.SaveWithRepresentative))
            .PolicyValue;

        AllowInventoryPosting =
            (await PolicyService.getSinglePolicy(PolicyEnum.AllowavoidingInventoryPosting)).PolicyValue;
        
        AllowVoucherDeletion =
            (await PolicyService.getSinglePolicy(PolicyEnum.AllowDeletingApprovedWithVoucher)).PolicyValue;

        MaximumAllowedAmount = (await PolicyService.getSinglePolicy(PolicyEnum.MaxmmimumPurchaseOrder))
            .BatchSize;
        
        AllowSellingExpiredProducts =
            (await PolicyService.getSinglePolicy(PolicyEnum.AllowSellingExpiredProducts)).PolicyValue;
        AutoPostWhenSaving =
            (await PolicyService.getSinglePolicy(PolicyEnum.AutoPostWhenSaving)).PolicyValue;
        
        AutoCreateVoucher =
            (await PolicyService.getSinglePolicy(PolicyEnum.AutoCreateVoucherWhenPosting)).PolicyValue;
    }

    /// <summary>
    /// Returns true only when every check passes and the server call succeeds. Checks run in order:
    /// the purchase-order ceiling, a representative when required, duplicate lines, inactive or
    /// incomplete lines, the date, and at least one named product. A new document is created, or
    /// saved and posted when AutoPostWhenSaving is on, then reloaded. A saved one is updated, or
    /// saved and posted when auto-post is on and UpdateOnly is false.
    /// </summary>
    public async Task<bool> SaveBatchHandler(bool UpdateOnly = false)
    {
        if (Header.DocumentTypeId == (int)DocumentTypeEnum.PurchaseOrder_3)
        {
            // Example: with a ceiling of 1000 and a total of 1200 the save stops with a warning; a
            // null ceiling turns this check off.
            if (MaximumAllowedAmount is not null && Header.TotalAmount > MaximumAllowedAmount)
            {
                _ToastService.ShowWarning(TranslateTxt("The amount is greater than the maximum allowed"));

                return false;
            }
        }

        if (RepresentitiveRequired && !Header.RepresentiveId.HasValue)
        {
            _ToastService.ShowWarning(TranslateTxt("Please choose representative"));

            return false;
        }

        if (await HasDuplicates()) return false;

        if (!await ValidateInsertedDetails()) return false;
        try
        {
            // Commits and closes any open grid edit so the header sent below holds the last typed
            // cell values.
            await DetailsGrid.EndEditAsync();
            await DetailsGrid.CloseEditAsync();
        }
        catch (Exception e)
        {
            throw;
        }

        if (Header.DocumentDate is null)
        {
            _ToastService.ShowWarning(TranslateTxt("Please choose date"));

            return false;
        }

        // Fails when any line has no product name or there are no lines at all.
        if (Header.StockDetails.Any(x => x.ProductName is null) || Header.StockDetails.Count == 0)
        {
            _ToastService.ShowWarning(TranslateTxt("Please add products"));

            return false;
        }

        try
        {
            if (isNew)
            {
                if (AutoPostWhenSaving)
                {
                    GrnHeader newReference = await GrnService.SaveAndPost(Header);
                    // The saved header is reloaded by the returned id so server-assigned values
                    // replace the local copy.
                    Header = await GrnService.getSingleGrnHeader(newReference.Id);
                    EnableDetailsEdit = false;
                    EnableHeaderEdit = false;
                    IsApproved = true;                    
                }
                else
                {
                    GrnHeader newReference = await GrnService.CreateGrnHeader(Header);
                    Header = await GrnService.getSingleGrnHeader(newReference.Id);
                }

                // A user who may add but not edit gets a read-only page once the new document
                // exists.
                if (!Perms.ContainsKey("EDIT"))
                {
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsApproved = true;
                    _ToastService.ShowWarning(TranslateTxt("Note: you dont have edit privilege"));
                }

                // From here the page treats the document as saved, which changes the permission
                // checks and which actions are shown.
                isNew = false;
                AfterAddNewEntry(Header.Id, false);
                StateHasChanged();
            }
            else
            {
                if (AutoPostWhenSaving && !UpdateOnly)
                {
                    GrnHeader newReference =  await GrnService.SaveAndPost(Header);
                    Header = await GrnService.getSingleGrnHeader(newReference.Id);
                    
                    EnableDetailsEdit = false;
                    EnableHeaderEdit = false;
                    IsApproved = true;
                }
                else
                {
                    Header = await GrnService.UpdateGrnHeaderAndDetails(Header);    
                }
            }
        }
        catch (Exception)
        {
            // Server failures return false with no message here; Post and UnPost use that result
            // to restore the earlier status.
            return false;
        }


        _ToastService.ShowSuccess(TranslateTxt("Document Saved"));
        ValidateVoucherCreation();
        IsChangesHappend = false;
        await DetailsGrid.CloseEditAsync();
        // Reloaded lines need the page's currency rate again before their values are recalculated.
        Header.StockDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
        Header.StockDetails.ForEach(x =>
        {
            CalculateValues(x);
        });

        return true;
    }

    /// <summary>
    /// Reports false with an info message only when an approved document has no voucher although
    /// automatic voucher creation is on.
    /// </summary>
    public bool ValidateVoucherCreation()
    {
        if (Header.DocumentStatusId == (int)GRNDocumentStatusEnum.Approved && Header.VoucherRefId.IsNullOrDefault() && AutoCreateVoucher)
        {
            _ToastService.ShowInfo(TranslateTxt("Unable to Auto-Create voucher, please create it manually"));
            return false;
        }

        return true;
    }

    /// <summary>
    /// New documents are reset through RefreshPage; saved ones are reloaded from the server and
    /// recalculated, dropping local edits.
    /// </summary>
    public async Task Discard()
    {
        if (isNew)
        {
            RefreshPage();
        }
        else
        {
            Header = await GrnService.getSingleGrnHeader(Header.Id);
            Header.StockDetails.ForEach(x =>
            {
                x.CurrencyRate = CurrencyRate;
                CalculateValues(x);
            });
            IsChangesHappend = false;
        }
    }

    public async Task Post()
    {
        // Status and posting date are set before saving so they go out with the update; if the
        // save fails the status goes back to pending.
        Header.DocumentStatusId = (int)GRNDocumentStatusEnum.Approved;
        Header.PostingDate = DateTime.Now;

        var result = await SaveBatchHandler(true);
        if (result)
        {
            EnableDetailsEdit = false;
            EnableHeaderEdit = false;
            IsApproved = true;
            StateHasChanged();
        }
        else
        {
            Header.DocumentStatusId = (int)GRNDocumentStatusEnum.Pending;
            StateHasChanged();
        }
    }

    public async Task UnPost()
    {
        // Rendering is paused while the status flips and the save runs; the old posting date is
        // kept so it can be restored with the status on failure.
        ShouldRenderPage = false;
        Header.DocumentStatusId = (int)GRNDocumentStatusEnum.Pending;
        var oldPostingDate = Header.PostingDate;
        Header.PostingDate = null;
        var result = await SaveBatchHandler(true);
        if (result)
        {
            EnableDetailsEdit = true;
            EnableHeaderEdit = true;
            IsApproved = false;
            StateHasChanged();
        }
        else
        {
            Header.DocumentStatusId = (int)GRNDocumentStatusEnum.Approved;
            Header.PostingDate = oldPostingDate;
            StateHasChanged();
        }
        ShouldRenderPage = true;
    }

    /// <summary>
    /// Chooses the voucher call from the page's DocumentTypeId. Purchase types create a purchase
    /// voucher, delivery and sales types a sales voucher, and release orders an RLO voucher. The
    /// header is then reloaded only to copy its voucher id, code and status, leaving other local
    /// edits alone. HTTP failures end quietly; other errors show as warnings.
    /// </summary>
    public async Task CreateBill()
    {
        try
        {
            if (DocumentTypeId is (int)DocumentTypeEnum.PurchaseOrder_3 or (int)DocumentTypeEnum.PurchaseInvoice_19)
            {//  Create purchase voucher
                int voucherHeaderId = await GrnService.CreateGrnVoucher(Header);
                Header.VoucherRefId = voucherHeaderId;
            }

            if (DocumentTypeId is (int)DocumentTypeEnum.DeliveryNote_27 or (int)DocumentTypeEnum.SalesInvoice_30)
            {// Create Sales Voucher
                int voucherHeaderId = await GrnService.CreateDeliveryNoteVoucher(Header);
                Header.VoucherRefId = voucherHeaderId;
            }
            if (DocumentTypeId is (int)DocumentTypeEnum.ReleaseOrder_54)
            { // Create RLO Voucher
                await GrnService.CreateRLOVoucher(Header);
            }

            var header = await GrnService.getSingleGrnHeader(Header.Id);
            Header.VoucherRefId = header.VoucherRefId;
            Header.VoucherRefCode = header.VoucherRefCode;
            Header.VoucherStatusId = header.VoucherStatusId;
            StateHasChanged();
        }
        catch (HttpRequestException) { }
        catch (Exception e)
        {
            _ToastService.ShowWarning(e.Message ?? "");
        }
    }

    public async Task ShowProductSearchModel(GrnDetail PODetail)
    {
        // Remembers the row so the product picked in the modal is written back to it.
        DetailToEdit = PODetail;
        await SearchModal.Open();
    }

    public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
    {
        // Sends the SKU back through AutoFill, whose first lookup is by SKU.
        DetailToEdit.ProductCode = SelectedProduct.Sku;
        await AutoFill(DetailToEdit);
    }

    public string CheckProductExpiryBarcode(ProductForSearch productForSearch, string productBarcode)
    {
        // Only expiring products on purchase orders, delivery notes, packing lists and release
        // orders are checked; anything else returns the code unchanged.
        if (
            !productForSearch.Expires 
            || ( 
                    DocumentTypeId != (int)DocumentTypeEnum.PurchaseOrder_3
                 && DocumentTypeId != (int)DocumentTypeEnum.DeliveryNote_27
                 && DocumentTypeId != (int)DocumentTypeEnum.PackingList_53
                 && DocumentTypeId != (int)DocumentTypeEnum.ReleaseOrder_54
               )
           )
        {
            return productBarcode;
        }
        
        // Unit barcodes carry the expiry dates; units with no barcode list are treated as empty
        // rather than skipped with an error.
        var productSearchBarcodeDto = productForSearch.ProductUnits
            .SelectMany(x => x?.ProductBarcodes ?? new List<ProductSearchBarcodeDto>())
            .FirstOrDefault(x => x.Barcode == productBarcode);

        // When the code matches no unit barcode, the expiry picker opens and the exception stops
        // AutoFill, which clears the line and shows the message.
        if (productSearchBarcodeDto is null)
        {
            ExpiryProductBarcodeSelect.Open(productForSearch, false);
            DetailToEdit.ClearStockDetail();
            throw new InventoryDetailException("Please choose expiry date", "");
        }

        if (!AllowSellingExpiredProducts)
        {
            // A matched barcode whose expiry date is before now is rejected unless the policy
            // allows selling expired products.
            if (productSearchBarcodeDto?.ExpiryDate < DateTime.Now)
            {
                DetailToEdit.ClearStockDetail();
                throw new InventoryDetailException("The product is past its expiration date", "");
            }
        }

        return productBarcode;
    }

    /// <summary>
    /// Resolves PODetail.ProductCode into a product and fills in the line. The code is tried as
    /// SKU, then product reference, then barcode, and ProductCodeTypeId records the last lookup
    /// tried. No match clears the line and offers to create a product; several matches open the
    /// search modal. For purchase orders the product needs a reference for the header's supplier.
    /// Stock and cost come from the target location, and tax is looked up unless the header is
    /// non-taxable.
    /// </summary>
    public async Task AutoFill(GrnDetail PODetail)
    {
        try
        {
            // Keeps the typed code because the purchase-order branch overwrites ProductCode before
            // the expiry barcode check.
            string orgProdCode = PODetail.ProductCode;
            // Dialogs opened below, such as the search modal, reference dialog and expiry picker,
            // write their result back through DetailToEdit.
            DetailToEdit = PODetail;
            var response =
                await httpClientHelper.Get<IEnumerable<ProductForSearch>>(
                    $"api/Helper/SearchProduct?PoductSku=" + PODetail.ProductCode, true);
            PODetail.ProductCodeTypeId = (int)ProductCodeTypeEnum.Sku;
            // Example: a typed barcode finds nothing by SKU or by reference, so the third query
            // runs and the type ends as Barcode.
            if (response.Count() == 0)
            {
                response =
                    await httpClientHelper.Get<IEnumerable<ProductForSearch>>(
                        $"api/Helper/SearchProduct?productRefrence=" + PODetail.ProductCode, true);
                PODetail.ProductCodeTypeId = (int)ProductCodeTypeEnum.ProductReference;
                if (response.Count() == 0)
                {
                    response =
                        await httpClientHelper.Get<IEnumerable<ProductForSearch>>(
                            $"api/Helper/SearchProduct?barcode=" +
                            PODetail.ProductCode, true);
                    PODetail.ProductCodeTypeId = (int)ProductCodeTypeEnum.Barcode;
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
                // Pushes the cleared row back to the grid by its TempKey so the display matches
                // the model.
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

            var product = response.First();
            
            ValidateProductIsActive(product);

            if (Header.DocumentTypeId == (int)DocumentTypeEnum.PurchaseOrder_3)
            {
                // A purchase order needs a reference for the current supplier; without one the
                // reference dialog opens and the line is cleared.
                var refr = product.ProductSupplierReferences
                    ?.FirstOrDefault(x => x.SupplierId == Header.SupplierId);
                if (refr is null)
                {
                    AddProductReferenceComp.ChangeProduct(product);
                    AddProductReferenceComp.OpenDialog(Header.SupplierId);
                    PODetail.ClearStockDetail();
                    await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                    _ToastService.ShowWarning(TranslateTxt("Product has no reference"));
                    await DetailsGrid.EndEditAsync();
                    return;
                }

                PODetail.ProductCode = refr.ProductReference;
                PODetail.ProductCodeTypeId = (int)ProductCodeTypeEnum.ProductReference;
            }

            if (product.Expires)
            {
                // For an expiring product the original typed code is checked as a barcode, so on a
                // purchase order it replaces the supplier reference set above when it passes.
                PODetail.ProductCode = CheckProductExpiryBarcode(product, orgProdCode ?? "");
            }

            PODetail.ProductId = product.Id;
            PODetail.ProductName = product.ProductName;
            PODetail.Products = product.ConvertToProductPO();

            SetProductUnit(PODetail);

            var stockDetail = await GrnService.GetLatestStockDetail(PODetail.ProductId, Header.TargetLocationId);
            PODetail.StockQuantity = stockDetail.StockQuantity;
            PODetail.AvgCost = stockDetail.AvgCost;
            // Average cost is in local currency and LocalToFx converts it to the document
            // currency; a missing cost becomes 0.
            PODetail.UnitCost = LocalToFx(stockDetail.AvgCost ?? 0);
            // Non-taxable headers clear all tax fields; other tax types get the product's tax,
            // which GetProductTax leaves null for document types it does not handle.
            switch (Header.TaxType)
            {
                case (int)HeaderTaxType.NonTaxable:
                    PODetail.TaxPercentage = null;
                    PODetail.TaxAmount = null;
                    PODetail.TaxId = null;
                    break;
                default:
                    var productTax =await GetProductTax(PODetail.ProductId);
                    PODetail.TaxPercentage = (double?)productTax?.TaxPercentage;
                    PODetail.TaxId = productTax?.Id;
                    break;
            }

            PODetail.CurrencyRate = CurrencyRate;
            PODetail.HasProduct = true;
            // Only warns about low stock; the filled line is kept either way.
            CheckStockQty(PODetail);
            await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
            IsChangesHappend = true;
            await AfterAutoFill(PODetail);
        }
        catch (HttpRequestException) { }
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
    /// Feeds the product reference back through AutoFill, whose second lookup is by reference.
    /// </summary>
    public async Task FillRow(ProductForSearch SelectedProduct)
    {
        DetailToEdit.ProductCode = SelectedProduct.ProductReference;
        await AutoFill(DetailToEdit);
    }

    /// <summary>
    /// Purchase types request the purchase tax (true) and delivery and sales types request the
    /// sales tax (false); other types return null. Errors show a warning and also return null.
    /// </summary>
    public async Task<TaxesView> GetProductTax(int productId)
    {
        try
        {
            TaxesView? tax = null;
            if (DocumentTypeId == (int)DocumentTypeEnum.PurchaseOrder_3
                || DocumentTypeId == (int)DocumentTypeEnum.PurchaseInvoice_19 )
            {
                tax = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId, true);
            }
            else if (DocumentTypeId == (int)DocumentTypeEnum.DeliveryNote_27 
                     || DocumentTypeId == (int)DocumentTypeEnum.SalesInvoice_30 )
            {
                tax = await GrnService.GetProductPurchaseAndSaleTaxPercentage(productId, false);
            }
            return tax;
        }
        catch (Exception e)
        {
            _ToastService.ShowWarning(e.Message ?? "");
            return null;
        }
    }

    /// <summary>
    /// This overload only switches details editing on or off.
    /// </summary>
    public void SupplierChanged(bool arg)
    {
        EnableDetailsEdit = arg;
    }

    public void CustomerChosen(CustomerDTO supplierDTO)
    {
        try
        {
            // The customer's price list is copied only when present; otherwise the header keeps
            // its previous price group.
            if (supplierDTO.PriceListId.HasValue)
                Header.PriceGroupId = supplierDTO.PriceListId;
        }
        catch (Exception e)
        {
            _ToastService.ShowWarning("error choosing customer");
        }
    }

    public async Task RowDeleted(BeforeBatchDeleteArgs<GrnDetail> args)
    {
        // Removes the row from the header's list so totals and saves no longer include it.
        Header.StockDetails.Remove(args.RowData);
        await ActionTooltip.CloseAsync();
        IsChangesHappend = true;
    }

    #region Validation

    /// <summary>
    /// A new row is added only when the existing rows have no duplicates and pass validation.
    /// </summary>
    public async Task AddNewDetail()
    {
        BeforeAddNewDetail();
        if (await HasDuplicates() || !await ValidateInsertedDetails()) return;
        
        await AddNewDetailToGrid();
    }

    /// <summary>
    /// Two passes over the lines: first any disabled product fails, then any line with no code or
    /// with a quantity of 0 or less. Only the first failing line is reported.
    /// </summary>
    public async Task<bool> ValidateInsertedDetails()
    {
        await DetailsGrid.EndEditAsync();

        foreach (GrnDetail item in Header.StockDetails)
        {
            if (item.Products?.Disabled == true)
            {
                var msg = PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{item.LineNumber}]");
                _ToastService.ShowWarning(msg);
                return false;
            }
        }
        
        foreach (GrnDetail item in Header.StockDetails)
        {
            if (item.ProductCode is null || item.Qty <= 0)
            {
                _ToastService.ShowWarning($"{TranslateTxt("Check inserted values at line:")} {item.LineNumber}");
                return false;
            }
        }

        return true;
    }

    public async Task<bool> HasDuplicates()
    {
        await DetailsGrid.EndEditAsync();
        var Details = Header.StockDetails
            .GroupBy(c => (c.ProductId, c.UnitOfMeasuresId, c.ProductUnitId))
            .Where(g => g.Skip(1).Any())
            .SelectMany(c => c).ToList();

        if (Details.Count() > 0)
        {
            string productIds = string.Join(",", Details.Select(x => x.LineNumber));
            _ToastService.ShowWarning(
                TranslateTxt(
                    "A product cannot have more than one entry with the same product unit. Please review lines") + " " +
                productIds);
            return true;
        }

        return false;
    }

    #endregion

    #region Values Calculations

    public void ChangeHappend()
    {
        IsChangesHappend = true;
    }

    /// <summary>
    /// Recomputes one line's amount, discount and tax from its stored discount and tax amounts. The
    /// discount percentage is derived from the discount amount and then rebuilds that amount, so
    /// the discount amount stays fixed. Example: amount 200 and discount 20 give 10%, then discount
    /// 20 again.
    /// </summary>
    public void CalculateValues(GrnDetail detail)
    {
        CalculateAmount(detail);
        // A null or zero amount sets the percentage to 0, which then makes the discount amount 0.
        detail.DiscountPercentage = detail.Amount.HasValue && detail.Amount != 0 ? (detail.DiscountAmount / detail.Amount) * 100 : 0;
        detail.DiscountAmount = detail.DiscountPercentage.HasValue ? detail.Amount * detail.DiscountPercentage / 100 : 0;

        switch (Header.TaxType)
        {
            // With inclusive tax, the tax sits inside amount minus discount. Example: net 115 with
            // tax 15 gives base 100, rate (115 / 100 − 1) × 100 = 15%, and tax 115 − 115 / 1.15 =
            // 15.
            case (int)HeaderTaxType.Inclusive:
                var ComapnyTax = (detail.Amount - detail.DiscountAmount) - detail.TaxAmount;
                // When the base is zero or null, the existing percentage is kept.
                if (ComapnyTax != 0 && ComapnyTax != null)
                {
                    var value = ((detail.Amount - detail.DiscountAmount) / (ComapnyTax) - 1);
                    detail.TaxPercentage = value * 100;
                }
                else
                {
                    detail.TaxPercentage = detail.TaxPercentage;
                }

                // A null percentage makes taxFraction null, so the comparison below holds and
                // TaxAmount becomes null.
                var taxFraction = detail.TaxPercentage / 100 + 1;

                if (taxFraction != 0)
                {
                    detail.TaxAmount = (detail.Amount - detail.DiscountAmount) -
                                       ((detail.Amount - detail.DiscountAmount) / taxFraction);
                }
                else
                {
                    detail.TaxAmount = 0;
                }

                break;
            case (int)HeaderTaxType.Exclusive:
                // For exclusive tax, the rate is tax / (amount − discount). Example: tax 15 on 100
                // gives 15%, and tax is then 15. When the amount is zero or less, or the net is
                // zero, the existing percentage is kept.
                detail.TaxPercentage = detail.Amount > 0 && detail.Amount - (detail.DiscountAmount ?? 0) != 0
                    ? detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0)) * 100
                    : detail.TaxPercentage;
                detail.TaxAmount = detail.TaxPercentage * (detail.Amount - detail.DiscountAmount) / 100;
                break;
        }
    }

    /// <summary>
    /// Delivery notes and sales invoices use Price × Qty; every other type uses UnitCost × Qty.
    /// Example: cost 12.5 and quantity 4 give 50.
    /// </summary>
    public void CalculateAmount(GrnDetail detail)
    {
        if (Header.DocumentTypeId == (int)DocumentTypeEnum.DeliveryNote_27 ||
            Header.DocumentTypeId == (int)DocumentTypeEnum.SalesInvoice_30)
        {
            detail.Amount = detail.Price * detail.Qty;
            return;
        }
        detail.Amount = detail.UnitCost * detail.Qty;
    }
    
    #endregion
    #endregion

    #endregion

    #region Event Handlers

    public void EmployeeChosen(EmployeeViewModel args)
    {
        Header.RepresentiveId = args.Id;
        IsChangesHappend = true;
    }


    public async Task CommandClicked(CommandClickEventArgs<GrnDetail> args)
    {
        // The history command is matched by the column's literal title, not a translated one.
        if (args.CommandColumn.Title == "Product History")
        {
            await ShowProductHistory(args.RowData.ProductId);
        }
    }

    /// <summary>
    /// After a new supplier reference is created, the row being edited is resolved again using it.
    /// </summary>
    public async Task NewProRefAdded(string proRef)
    {
        DetailToEdit.ProductCode = proRef;
        await AutoFill(DetailToEdit);
        await DetailsGrid.CloseEditAsync();
    }

    /// <summary>
    /// After a new barcode is created, the row being edited is resolved again using it.
    /// </summary>
    public async Task NewBarcodeAdded(string barcode)
    {
        DetailToEdit.ProductCode = barcode;
        await AutoFill(DetailToEdit);
        await DetailsGrid.CloseEditAsync();
    }


    public bool CheckShowPost()
    {
        // Posting is offered only for saved, unapproved documents with no unsaved changes and the
        // POST permission.
        if (!IsApproved && !isNew && !IsChangesHappend && Perms.ContainsKey("POST")) return true;

        return false;
    }

    public bool CheckShowUnPost()
    {
        // Unposting needs approved status and IsApproved, a saved document with no unsaved
        // changes, and the UnPost permission.
        if (Header.DocumentStatusId == (int)GRNDocumentStatusEnum.Approved && IsApproved && !isNew && !IsChangesHappend
                                                                           && Perms.ContainsKey("UnPost")) return true;

        return false;
    }

    public bool CheckShowDelete()
    {
        // A null or zero VoucherRefId counts as having no voucher.
        var voucher = (Header.VoucherRefId == 0 || Header.VoucherRefId is null);
        var allowDel = AllowVoucherDeletion || voucher;
        // Delete shows for status 1 on a saved, unchanged document with DELETE permission, when
        // there is no voucher or the policy allows deleting documents that have one.
        if (Perms.ContainsKey("DELETE") && !IsChangesHappend && Header.DocumentStatusId == 1 && !isNew && allowDel)
            return true;

        return false;
    }

    public bool CheckShowCreateVoucher()
    {
        // Only account-partner documents that are approved qualify: with no voucher yet, or with a
        // pending voucher when voucher deletion is not allowed.
        if (Header.DocumentPartnerTypeId != (int)DocumentPartnerType.Account) return false;
        if (Header.DocumentStatusId == (int)GRNDocumentStatusEnum.Approved)
        {
            if(Header.VoucherRefId is null)
                return true;
            
            if (AllowVoucherDeletion == false && Header.VoucherStatusId == (int)VoucherHeaderStatus.Pending)
                return true;
        }

        return false;
    }

    public bool CheckShowDuplicate()
    {
        // Purchase and sales invoices cannot be duplicated; every other type can.
        if (Header.DocumentTypeId == (int)DocumentTypeEnum.PurchaseInvoice_19 
            || Header.DocumentTypeId == (int)DocumentTypeEnum.SalesInvoice_30)
        {
            return false;
        }

        return true;
    }

    public bool CheckEnableHeaderEdit()
    {
        // Once a DocumentRefNumber is set, the header stays read-only whatever the edit flags say.
        if (Header.DocumentRefNumber.IsNullOrEmpty() == false || !EnableHeaderEdit || IsApproved)
            return false;

        return true;
    }

    public async Task DeleteHeader()
    {
        try
        {
            // The page then reloads by POId, the id it opened with, and reruns the status checks;
            // errors are caught without a message.
            await GrnService.DeleteGrnHeader(Header.Id);
            Header = await GrnService.getSingleGrnHeader(POId);
            CheckDocumentStatus();
        }
        catch
        {
        }
    }

    public async Task CloseActionSplit()
    {
        await ActionTooltip.CloseAsync();
    }

    public async Task ToolbarClickHandler(ClickEventArgs args)
    {
        // The add button goes through AddNewDetail's checks, and cancelling the event stops the
        // grid from adding its own row.
        if (args.Item.PrefixIcon is "e-add")
        {
            await AddNewDetail();
            args.Cancel = true;
        }

        // The Actions item is matched by its translated text; it gathers selected products for
        // export before opening the actions tooltip.
        if (args.Item.Text == TranslateTxt("Actions"))
        {
            await GetselectedProductsExport();
            await ActionTooltip.OpenAsync();

            args.Cancel = true;
        }
    }

    public async Task DuplicateStockHeader()
    {
        // The server's copy is treated as a new, unsaved document, so the next save creates it.
        Header = await GrnService.DuplicateStockHeader(Header.Id);
        isNew = true;
        EnableDetailsEdit = true;
        IsChangesHappend = true;
    }

    public async Task NameChosen(string sku, int? productId, GrnDetail grnDetail)
    {
        // Nothing happens when the chosen product is already on the line; an empty sku clears the
        // line, otherwise AutoFill resolves it.
        if (productId == grnDetail.ProductId) return;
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

    public void AccountHasBeenChosen(AccountChartDto accountChartDto)
    {
        if (accountChartDto is not null || accountChartDto is not null)
        {
            // Details become editable once an account is chosen.
            EnableDetailsEdit = true;
        }
        else
        {
            EnableDetailsEdit = false;
        }
    }

    public async Task DeleteSelectedRecords()
    {
        (await DetailsGrid.GetSelectedRecordsAsync()).ForEach(x => { Header.StockDetails.Remove(x); });
        await DetailsGrid.Refresh();
        await ActionTooltip.CloseAsync();
    }

    public void CheckStockQty(GrnDetail grnDetail)
    {
        // For outgoing documents, when negative stock is not allowed, a line with zero or less
        // stock gets a warning.
        if (IsOutGoing() && !AllowNegativeStock)
            if (grnDetail.StockQuantity <= 0)
                _ToastService.ShowWarning(
                    PODictionary.ReplaceAndTranslateTxt2(
                        "There is no enough stock quantity at row: [" + grnDetail.ProductName + "]"));
    }

    public async Task OnKeyDown(KeyboardEventArgs args, GrnDetail PODetail)
    {
        // F9 opens the product search only while details are editable; Enter, ArrowDown and
        // ArrowUp move between rows.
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
        // Looks for the row whose LineNumber is one after, or one before, the current one. Only
        // when moving down with no next row is a new row added, through AddNewDetail's checks.
        var tempkey = Header.StockDetails.FirstOrDefault(x=>x.LineNumber == prevDetail.LineNumber + (isDown?1:-1))?.TempKey;

        if (tempkey == null)
        {
            if(isDown)
                await AddNewDetail();
        }
    }
    #endregion
}
