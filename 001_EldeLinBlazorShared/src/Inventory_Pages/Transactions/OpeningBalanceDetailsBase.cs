/*
 * Runs an opening-balance stock document page. On load it reads currencies, translations, user
 * locations, policies and either a blank header or a saved one, then sets the edit flags from
 * document status and permissions. Detail lines are edited in a grid, and each product code goes
 * through AutoFill, which resolves it against the server and writes the filled row back to the
 * grid. PODetailToEdit is shared state: the search, barcode and new-product callbacks put a code
 * into it and re-run AutoFill, so it must point at the right row before those dialogs open. The
 * Check* methods read the flags to decide which buttons show.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Page logic for one opening-balance document, built on the shared transaction base that
    /// supplies the grid, permissions and policy helpers.
    /// </summary>
    public class OpeningBalanceDetailsBase : CommonTransactionFunctions<GrnHeader, GrnDetail>
    {
        /// <summary>
        /// Expiry barcode picker that CheckProductExpiryBarcode opens when an expiring product's
        /// barcode matches none of its unit barcodes.
        /// </summary>
        public ExpiryProductBarcodeSelect ExpiryProductBarcodeSelect { get; set; }
        /// <summary>
        /// Id of the document to load; 0 makes OnInitializedAsync build a new header. Delete also
        /// reloads the header by this id.
        /// </summary>
        [Parameter]
        public int POId { get; set; }
        [Parameter]
        public bool isNew { get; set; }
        [Inject()]
        public ICurrencyService CurrencyService { get; set; } = default!;
        [Inject()]
        public IGrnService GrnService { get; set; } = default!;
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; } = default!;

        [Inject]
        public EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper { get; set; } = default!;

        [Inject]
        SharedAuthService SharedAuthService { get; set; } = default!;
        /// <summary>
        /// Looks the text up in PODictionary and returns null when the key is missing, including
        /// before OnInitializedAsync has loaded the dictionary.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PODictionary.GetValueOrDefault(Txt);
        }
        public GrnHeader Header { get; set; } = new GrnHeader();
        public Currencies UserCurrency { get; set; } = new Currencies();
        /// <summary>
        /// Set by edits, row additions and deletions, and cleared by a successful save or Discard;
        /// while it is true, CheckShowPost, CheckShowUnPost and CheckShowDelete all return false.
        /// </summary>
        public bool IsChangesHappend { get; set; } = false;
        public bool IsApproved { get; set; } = false;
        public Dictionary<string, string> PODictionary { get; set; } = new();
        public bool EnableHeaderEdit { get; set; } = true;
        public bool EnableDetailsEdit { get; set; } = true;
        public bool RenderPage { get; set; } = true;
        /// <summary>
        /// Row that the search, barcode and new-product callbacks fill; AutoFill and
        /// ShowProductSearchModel point it at the row being worked on.
        /// </summary>
        public GrnDetail PODetailToEdit { get; set; } = new GrnDetail();
        public SearchProductComponent SearchModal { get; set; } = default!;
        /// <summary>
        /// Loads the reference data first, because the header setup below needs the locations and
        /// the number format needs the user currency.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            var gg = await CurrencyService.GetCurrencies();
            currencies = gg.ToList();
            // Uses the active company's main currency, or else the first currency; First throws if
            // the service returns no currencies.
            UserCurrency = currencies.FirstOrDefault(x => x.Id == SharedAuthService?.ActiveCompany.MainCurrencyId) ?? currencies.First();
            PODictionary = await GrnService.GetDictionary(4);
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            if (POId == 0)
            {
                // A new document targets the user's default location, or else the first location;
                // this also throws when the user has no locations.
                ChoosenLocation = UserLocations.FirstOrDefault(x => x.IsDefault) ?? UserLocations.First();
                isNew = true;
                Header = new GrnHeader();
                Header.DocumentDate = DateTime.Now;
                Header.SupplierId = 0;
                Header.DocumentTypeId = 13;
                Header.TargetLocationId = ChoosenLocation.LocationId;
            }
            else
            {
                Header = await GrnService.getSingleGrnHeader(POId);
                // Details start editable for a saved document; the status checks below can switch
                // this off again.
                EnableDetailsEdit = true;
            }
            NumberFormatString = GetFormatString(UserCurrency.DecimalPlaces);
            // An Approved document locks only the details here, a ManualClose one locks both
            // header and details, and CheckDocumentStatus then applies the status and permission
            // rules again.
            if (Header.DocumentStatusId == (byte)DocumentStatusEnum.Approved)
            {
                IsApproved = true;
                EnableDetailsEdit = false;
            }
            else
            {
                IsApproved = false;
            }
            if (Header.DocumentStatusId == (byte)DocumentStatusEnum.ManualClose)
            {
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
            }
            CheckDocumentStatus();
            // AllowVoucherDeletion feeds CheckShowDelete, and AutoPostWhenSaving decides whether
            // SaveBatchHandler calls SaveAndPost.
            AllowVoucherDeletion = (await PolicyService.getSinglePolicy((byte)PoliciesView.AllowUserDacdleVoucher)).PolicyValue;
            AutoPostWhenSaving = (await PolicyService.getSinglePolicy((byte)PoliciesView.IsAutoPost)).PolicyValue;
            RenderPage = true;
        }
        public SfGrid<GrnDetail> GetActiveGrid()
        {
            return GridComp.SfDetailsGrid;
        }
        /// <summary>
        /// After a grid selection changes on a saved document, refreshes the product ids used for
        /// the Excel export.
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
        /// A new document is left by navigation. A saved one is reloaded from the server, which
        /// drops local edits, and each reloaded line gets the page's CurrencyRate again.
        /// </summary>
        public async Task Discard()
        {
            if (isNew)
            {
                NavigationManager.NavigateTo("/OpeningBalance", false);
                return;
            }
            Header = await GrnService.getSingleGrnHeader(Header.Id);
            Header.StockDetails.ForEach(x =>
                {
                    x.CurrencyRate = CurrencyRate;
                }
            );
            IsChangesHappend = false;
        }
        public async Task Approve()
        {

            try
            {
                // A document dated in a closed month is not approved; a missing date is checked as
                // today.
                if (await IsMonthClosed(Header.DocumentDate ?? DateTime.Now))
                {
                    _ToastService.ShowWarning(TranslateTxt("The selected month is closed"));
                    return;
                }
                // The status is set before the update so that the server receives the header as
                // Approved.
                Header.DocumentStatusId = (byte)DocumentStatusEnum.Approved;
                Header.PostingDate = DateTime.Now;
                await GrnService.UpdateGrnHeaderAndDetails(Header);
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
                IsApproved = true;
                Header.DocumentStatusId = (byte)DocumentStatusEnum.Approved;
                StateHasChanged();
            }
            catch (Exception)
            {
                // On any failure the local status goes back to Saved and no message is shown.
                Header.DocumentStatusId = (byte)DocumentStatusEnum.Saved;
                StateHasChanged();
            }
        }

        public async Task UnPost()
        {
            try
            {
                // After unposting, the header is reloaded so its status matches the server. On
                // failure the page keeps its current state.
                await GrnService.UnPostStockHeader(Header);
                GrnHeader result = await GrnService.getSingleGrnHeader(Header.Id);
                Header = result;
                IsApproved = false;
                StateHasChanged();
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Resolves each incoming line in turn through AutoFill before adding them, so the lines
        /// enter StockDetails already filled.
        /// </summary>
        public async Task FillList(IEnumerable<GrnDetail> NewDetails)
        {
            var NewGrnDetails = NewDetails.ToList();
            foreach (var NewDetail in NewGrnDetails)
            {

                await AutoFill(NewDetail);
            }
            Header.StockDetails.AddRange(NewGrnDetails);
            await GridComp.SfDetailsGrid.Refresh();
            IsChangesHappend = true;
            await ActionTooltip.CloseAsync();

        }

        /// <summary>
        /// Records the row before opening the modal so that a later selection fills that row.
        /// </summary>
        public async Task ShowProductSearchModel(GrnDetail PODetail)
        {
            PODetailToEdit = PODetail;
            await SearchModal.Open();
        }

        /// <summary>
        /// Fills the row by SKU, while FillRow uses the product reference; both go through the same
        /// AutoFill lookup chain.
        /// </summary>
        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {

            PODetailToEdit.ProductCode = SelectedProduct.Sku;
            await AutoFill(PODetailToEdit);
        }


        /// <summary>
        /// Tries the code as a SKU, then as a product reference, then as a barcode, and stops at
        /// the first query that returns any product. For example, if code "A1" matches no SKU but
        /// one reference, ProductCodeTypeId ends as 2 and that product fills the line.
        /// </summary>
        public async Task AutoFill(GrnDetail PODetail)
        {
            try
            {
                PODetailToEdit = PODetail;
                var response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?PoductSku={PODetail.ProductCode}", true);
                // Set before each query, so the final value records the last query tried; it stays
                // 3 when all three find nothing.
                PODetail.ProductCodeTypeId = 1;
                if (response.Count() == 0)
                {
                    response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?productRefrence={PODetail.ProductCode}", true);
                    PODetail.ProductCodeTypeId = 2;
                    if (response.Count() == 0)
                    {
                        response = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?barcode={PODetail.ProductCode}", true);
                        PODetail.ProductCodeTypeId = 3;
                    }
                }
                if (response.Count() == 0)
                {
                    // With no match, the line is cleared and the user is offered the new-product
                    // dialog; NewProRefAdded then puts the new reference into PODetailToEdit and
                    // runs AutoFill again.
                    PODetail.ClearStockDetail();
                    _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
                    _ConfirmationService.ShowConfirmation(async () =>
                    {
                        await OpenAddNewProductDialog();
                    }, confirmationText: TranslateTxt("Do you want to add a new product?"), title: "", yesButtonText: TranslateTxt("Yes"), noButtonText: TranslateTxt("No"));

                }
                else if (response.Count() > 1)
                {
                    // With several matches, the candidates go into the search modal and the method
                    // returns before SetRowDataAsync and AfterAutoFill; FillRow finishes the row
                    // once the user picks one.
                    PODetailToEdit = PODetail;
                    await SearchModal.ShowModal();
                    SearchModal.ChangeProduct(response);
                    _ToastService.ShowWarning(TranslateTxt("More than one product found"));
                    await DetailsGrid.EndEditAsync();
                    return;
                }
                else
                {
                    var Product = response.First();
                    ValidateProductIsActive(Product);
                    if (Product.Expires)
                    {

                        // Only expiring products are checked; an unknown barcode throws
                        // InventoryDetailException, which the catch below handles by clearing the
                        // line.
                        PODetail.ProductCode = CheckProductExpiryBarcode(Product, PODetail.ProductCode ?? "");
                    }
                    PODetail.ProductId = Product.Id;
                    PODetail.ProductName = Product.ProductName;
                    PODetail.Products = Product.ConvertToProductPO();
                    SetProductUnit(PODetail);
                    PODetail.LocationId = Header.TargetLocationId;
                    // Existing stock, the line's location and the latest landing cost all use
                    // Header.TargetLocationId.
                    PODetail.StockQuantity = await GrnService.getOldStock(Product.Id, Header.TargetLocationId);
                    // The line takes the page's CurrencyRate rather than one from the product.
                    PODetail.CurrencyRate = CurrencyRate;
                    var landingCostDetail = await GrnService.GetLatestStockDetail(Product.Id, Header.TargetLocationId);
                    // This landing cost is only for display while editing, because
                    // SaveBatchHandler overwrites LandingCost with UnitCost before saving.
                    PODetail.LandingCost = landingCostDetail.LandingCost;
                    PODetail.HasProduct = true;
                }
                // Writes the filled detail back to its grid row by TempKey so the grid shows the
                // looked-up values.
                await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                await AfterAutoFill(PODetail);
            }
            catch (HttpRequestException) { }
            catch (EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException ex)
            {
                // Validation errors from the product checks clear the line and show the translated
                // message; other errors only show their raw message.
                PODetail.ClearStockDetail();
                _ToastService.ShowWarning(TranslateTxt(ex.Message));
            }
            catch (Exception ex) { _ToastService.ShowWarning($"{ex.Message}"); }

        }
        /// <summary>
        /// Returns the barcode unchanged when the product does not expire and DocumentTypeId is not
        /// 3. Otherwise the barcode must match one of the barcodes of the product's units, with
        /// null barcode lists read as empty. If it matches none, the expiry picker opens,
        /// PODetailToEdit is cleared and the method throws.
        /// </summary>
        public string CheckProductExpiryBarcode(ProductForSearch productForSearch, string productBarcode)
        {
            if (!productForSearch.Expires && DocumentTypeId != 3)
            {
                return productBarcode;
            }
            var curBarcode = productForSearch.ProductUnits.SelectMany(x => x?.ProductBarcodes ?? new List<ProductSearchBarcodeDto>()).FirstOrDefault(x => x.Barcode == productBarcode);
            if (curBarcode == null)
            {
                ExpiryProductBarcodeSelect.Open(productForSearch, false);
                PODetailToEdit.ClearStockDetail();
                throw new EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException("Please choose expiry date", "");

            }
            return productBarcode;
        }


        /// <summary>
        /// Returns true only when every step passes, in this order: the duplicate check, line
        /// validation, committing grid edits, the date check, the product check, and finally the
        /// save call.
        /// </summary>
        public async Task<bool> SaveBatchHandler()
        {
            if (await HasDuplicates())
            {
                return false;
            }
            try
            {
                await ValidateOpeningBalanceDetails();
            }
            catch (EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException ex)
            {
                _ToastService.ShowWarning(ex.Message);
                return false;
            }


            try
            {
                // Pending cell edits are committed before StockDetails is read; errors from ending
                // the edit are ignored so the save can go on.
                await DetailsGrid.EndEditAsync();
                await DetailsGrid.CloseEditAsync();
            }
            catch (Exception)
            {
            }
            if (Header.DocumentDate == null)
            {
                _ToastService.ShowWarning(TranslateTxt("Please choose date first"));
                return false;
            }
            // Rejects an empty document and any line whose product was never resolved.
            if (Header.StockDetails.Any(x => x.ProductName == null) || Header.StockDetails.Count == 0)
            {
                _ToastService.ShowWarning(TranslateTxt("Please add products"));
                return false;
            }
            try
            {
                foreach (var item in Header.StockDetails)
                {
                    // Every line is saved with its landing cost equal to its unit cost.
                    item.LandingCost = item.UnitCost;
                }
                if (isNew)
                {
                    if (AutoPostWhenSaving)
                    {
                        // SaveAndPost replaces the whole Header with the server's result and locks
                        // editing. The create path below copies back only the id and reference
                        // number.
                        Header = await GrnService.SaveAndPost(Header);
                        EnableDetailsEdit = false;
                        EnableHeaderEdit = false;
                        IsApproved = true;
                    }
                    else
                    {
                        var headerResult = await GrnService.CreateGrnHeader(Header);
                        Header.Id = headerResult.Id;
                        Header.ReferenceNumber = headerResult.ReferenceNumber;
                    }
                    // Clearing isNew before AfterAddNewEntry makes any later save go to the update
                    // path.
                    isNew = false;
                    StateHasChanged();
                    AfterAddNewEntry(Header.Id, false);
                }
                else
                {
                    if (AutoPostWhenSaving)
                    {
                        Header = await GrnService.SaveAndPost(Header);
                        EnableDetailsEdit = false;
                        EnableHeaderEdit = false;
                        IsApproved = true;
                    }
                    else
                    {
                        await GrnService.UpdateGrnHeaderAndDetails(Header);
                    }
                }
            }
            catch (Exception)
            {
                // A failed save shows no message here and leaves IsChangesHappend set.
                return false;
            }
            _ToastService.ShowSuccess(TranslateTxt("Document Saved"));
            IsChangesHappend = false;
            await DetailsGrid.CloseEditAsync();
            return true;
        }

        /// <summary>
        /// Removes the deleted row from StockDetails so the grid and the saved header stay in step.
        /// </summary>
        public async Task RowDeleted(BeforeBatchDeleteArgs<GrnDetail> args)
        {
            Header.StockDetails.Remove(args.RowData);
            await ActionTooltip.CloseAsync();
            IsChangesHappend = true;
        }
        /// <summary>
        /// A location change only marks the document as changed.
        /// </summary>
        public void changesInLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView> args)
        {
            ChangeHappened();
        }

        public async Task<bool> HasDuplicates()
        {
            // Ends the grid edit first so that a pending cell value is in StockDetails before
            // grouping.
            await DetailsGrid.EndEditAsync();
            var Duplicates = Header.StockDetails.GroupBy(c => new { c.ProductId, c.UnitOfMeasuresId }).Where(g => g.Skip(1).Any()).SelectMany(c => c).ToList();
            if (Duplicates.Count > 0)
            {
                var linesNumbers = string.Join(",", Duplicates.Select(x => x.LineNumber));
                _ToastService.ShowWarning($"{TranslateTxt("A product cannot have more than one entry with the same product unit. Please review lines")} {linesNumbers}");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks each line in order and stops at the first that fails. It puts that line's failing
        /// cell into edit mode and throws again with a message that names the line number.
        /// </summary>
        public async Task ValidateOpeningBalanceDetails()
        {

            foreach (var item in Header.StockDetails)
            {

                try
                {
                    if (item.Products?.Disabled ?? false)
                    {
                        // A disabled product throws with an empty column, so EditCellAsync below
                        // gets no column name.
                        throw new EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException(PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{item.LineNumber}]"), "");
                    }
                    InventoryTransactionValidations.ValidateOpeningBalanceDetail(item);
                }
                catch (EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException ex)
                {
                    var part2 = TranslateTxt("Please check value");
                    var part3 = TranslateTxt(ex.Message);
                    var part1 = TranslateTxt("At line");
                    var finalString = $"{part2} ({part3}) =. {part1} {item.LineNumber.ToString()}";

                    await DetailsGrid.EditCellAsync(item.Index, ex.Column);
                    throw new EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException(finalString, ex.Column);
                }
            }
        }

        public void ChangeHappened()
        {
            IsChangesHappend = true;
        }
        public async Task CloseActionSplit()
        {
            await ActionTooltip.CloseAsync();
        }
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {

            // The add button is recognised by its icon, and Actions by its translated text, so
            // Actions depends on PODictionary having that key. Cancel stops the grid's own
            // handling of both.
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
        }

        /// <summary>
        /// Stores the product ids of the selected rows as the Excel export parameters.
        /// </summary>
        public async Task GetselectedProductsExport()
        {
            var data = (await DetailsGrid.GetSelectedRecordsAsync()).Select(p => p.ProductId).ToList();
            productExcelParameters.ProductsId = data;
        }
        public ProductExcel productExcelParameters { get; set; } = new();
        public SfTooltip ActionTooltip { get; set; } = new SfTooltip();
        /// <summary>
        /// A new row is added only after all current lines pass validation and the duplicate check.
        /// </summary>
        public async Task AddNewDetail()
        {
            BeforeAddNewDetail();
            try
            {
                await ValidateOpeningBalanceDetails();
            }
            catch (EldeLin.Application.Shared.Custom_Exceptions.InventoryDetailException ex)
            {
                _ToastService.ShowWarning(ex.Message);
                return;
            }
            if (await HasDuplicates())
            {
                return;
            }
            await AddNewDetailToGrid();
        }

        /// <summary>
        /// After filling the row, editing Qty, ending the edit and editing Qty again commits the
        /// filled row and leaves the cursor in its quantity cell.
        /// </summary>
        public async Task FillRow(ProductForSearch SelectedProduct)
        {
            PODetailToEdit.ProductCode = SelectedProduct.ProductReference;
            await AutoFill(PODetailToEdit);
            var Index = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
            await DetailsGrid.EditCellAsync(Index, "Qty");
            await DetailsGrid.EndEditAsync();
            await DetailsGrid.EditCellAsync(Index, "Qty");
        }

        /// <summary>
        /// The non-short-circuit &amp; still needs all three conditions to be true; the POST
        /// permission is then needed as well.
        /// </summary>
        public bool CheckShowPost()
        {

            //when its not approved, not new, and its unchanged
            if (!IsApproved & !isNew & !IsChangesHappend)
            {
                //will check if the user have post perms
                if (Perms.ContainsKey("POST"))
                {
                    return true;

                }

            }
            return false;
        }
        public bool CheckShowUnPost()
        {
            // Requires both the stored Approved status and the IsApproved flag, with no unsaved
            // changes and the UnPost permission.
            if (Header.DocumentStatusId == (byte)DocumentStatusEnum.Approved & IsApproved & !isNew & !IsChangesHappend)
            {
                if (Perms.ContainsKey("UnPost"))
                {
                    return true;

                }

            }
            return false;
        }
        /// <summary>
        /// Approved and ManualClose lock editing and return early. For other statuses, a missing
        /// EDIT permission on a saved document, or a missing ADD permission on a new one, locks
        /// editing and shows a warning. On that path IsApproved ends as false.
        /// </summary>
        public void CheckDocumentStatus()
        {
            switch (Header.DocumentStatusId)
            {
                case (byte)DocumentStatusEnum.Approved:
                case (byte)DocumentStatusEnum.ManualClose:
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsApproved = true;
                    return;
                default:
                    break;
            }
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
        }

        /// <summary>
        /// Used after a barcode is added elsewhere: fills PODetailToEdit from that barcode and
        /// closes the grid edit.
        /// </summary>
        public async Task NewBarcodeAdded(string barcode)
        {
            PODetailToEdit.ProductCode = barcode;
            await AutoFill(PODetailToEdit);
            await DetailsGrid.CloseEditAsync();
        }

        public async Task NameChosen(string sku, int? productId, GrnDetail grnDetail)
        {
            // Picking the product the line already has does nothing, which avoids another lookup
            // and a change mark.
            if (productId == grnDetail.ProductId)
            {
                return;
            }
            IsChangesHappend = true;
            grnDetail.ProductCode = sku;
            if (!sku.IsNullOrEmpty())
            {
                await AutoFill(grnDetail);
            }
            else
            {
                // An empty SKU clears the line instead of looking it up.
                grnDetail.ClearStockDetail();
            }
        }

        public async Task OpenAddNewProductDialog()
        {
            await CreateProductDialogRef.OpenDialogFromTransactions();
        }
        public CreateProductDialog CreateProductDialogRef { get; set; } = default!;
        public async Task NewProRefAdded(string proRef)
        {
            PODetailToEdit.ProductCode = proRef;
            await AutoFill(PODetailToEdit);
            await DetailsGrid.CloseEditAsync();
        }

        public bool CheckShowDelete()
        {
            // The check is false only when voucher deletion is not allowed and the header has a
            // non-zero voucher reference. For example, with the policy off and VoucherRefId 7,
            // Delete stays hidden.
            bool CheckNextVoucherStatus = !AllowVoucherDeletion && Header.VoucherRefId != 0 && Header.VoucherRefId != null ? false : true;
            // Delete also needs the DELETE permission, a saved and unchanged existing document,
            // and Saved status.
            if (Perms.ContainsKey("DELETE") && !IsChangesHappend && Header.DocumentStatusId == (byte)DocumentStatusEnum.Saved && !isNew && CheckNextVoucherStatus)
            {
                return true;

            }
            return false;
        }
        public async Task Delete()
        {
            try
            {
                await GrnService.DeleteGrnHeader(Header.Id);
                // After deletion, the header is reloaded by POId and the status rules are applied
                // again; failures pass to the caller.
                Header = await GrnService.getSingleGrnHeader(POId);
                CheckDocumentStatus();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Removes every selected grid row from StockDetails, then refreshes the grid and closes
        /// the action tooltip.
        /// </summary>
        public async Task DeleteSelectedRecords()
        {
            var SelectedRecordsToDelete = await DetailsGrid.GetSelectedRecordsAsync();
            SelectedRecordsToDelete.ForEach(x =>
            {
                Header.StockDetails.Remove(x);
            });
            await DetailsGrid.Refresh();
            await ActionTooltip.CloseAsync();
        }
        public async Task OnKeyDown(KeyboardEventArgs args, GrnDetail PODetail)

        {

            // F9 opens product search only while details are editable; Enter and ArrowDown move
            // down, and ArrowUp moves up.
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
            var isNotNewRow = Header.StockDetails.FirstOrDefault(x => x.LineNumber == prevDetail.LineNumber + (isDown ? 1 : -1))?.TempKey;
            if (isNotNewRow == null)
            {
                if (isDown)
                {
                    await AddNewDetail();
                }
            }

        }


    }
}
