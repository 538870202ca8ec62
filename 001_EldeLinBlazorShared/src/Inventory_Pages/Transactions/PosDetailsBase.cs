/*
 * Page logic for viewing and editing an existing POS inventory invoice, built on the shared
 * transaction base for GrnHeader and GrnDetail. Initialization loads the translation dictionary,
 * posting policies, currencies and user locations, then loads the header by POId, applies its
 * currency rate and location to the lines, recalculates every line and sets the approval flag from
 * the status. Save, discard and post all end by reloading or replacing Header and recomputing each
 * line, so the grid always shows derived amounts. The Show helpers combine policies, CallerId,
 * document status, unsaved-change state and permissions to decide which toolbar actions appear.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Collections.ObjectModel;
using System.Diagnostics.Metrics;
using System.Security.Claims;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    public class PosDetailsBase : CommonTransactionFunctions<GrnHeader, GrnDetail>
    {

        [Parameter]
        public int POId { get; set; }

        /// <summary>
        /// Read by CheckShowPostUnpost: 1 shows posting actions when inventory posting is allowed,
        /// 2 shows them when it is not.
        /// </summary>
        [Parameter]
        public int CallerId { get; set; } = 1;

        [Inject]
        public ICurrencyService CurrencyService { get; set; }


        [Inject]
        public IGrnService GrnService { get; set; }
         

        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        

        [Inject]
        private SharedAuthService SharedAuthService { get; set; }

        public GrnHeader Header { get; set; } = new GrnHeader();


        public bool isNew { get; set; }
        public bool IsChangesHappend { get; set; }
        public bool IsApproved { get; set; }
        public bool RenderPage { get; set; }

        public Currencies UserCurrency { get; set; } = new Currencies();

        /// <summary>
        /// Keys missing from PODictionary give null, so a toolbar item matches only when its key
        /// has a translation.
        /// </summary>
        public string TranslateTxt(string Txt) => PODictionary.GetValueOrDefault(Txt);

        public GrnHeader POSAdjustment { get; set; } = new GrnHeader();

        public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();


        public SfTooltip ActionTooltip { get; set; } = new SfTooltip();

        public SfDialog StatementDialog { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                await base.OnInitializedAsync();
                PODictionary = await GrnService.GetDictionary(4);
                await GetPolicies();

                ObservableCollection<Currencies> result = await CurrencyService.GetCurrencies();
                currencies = result.ToList();
                // If no currency matches the company's main currency, the first currency is used;
                // an empty list makes First throw, which the catch below reports.
                UserCurrency = currencies.FirstOrDefault(x => x.Id == (SharedAuthService?.ActiveCompany.MainCurrencyId)) ?? currencies.First();



                UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();


                // POId 0 cannot be created here, so the user is sent to the invoice list;
                // execution continues, so the steps after this branch still run against the empty
                // Header.
                if (POId == 0)
                {
                    isNew = true;

                    _ToastService.ShowInfo("Cannot Manually Create a POS Inventory Invoice, it is auto-created when a shift is closed");
                    NavigationManager.NavigateTo("/SAL/PoSInvoices");
                }
                else
                {
                    Header = await GrnService.getSingleGrnHeader(POId);
                    SetChoosenCurrency(Header.CurrencyId);
                    SetChoosenLocation(Header.TargetLocationId);
                    // Runs after SetChoosenCurrency, so every line takes the rate in effect for
                    // the header's currency.
                    Header.StockDetails.ForEach(x => x.CurrencyRate = CurrencyRate);




                    // Adjustment documents are found by the header's reference number; only the
                    // first is kept, or null when none exists.
                    var POSAdjustmentList = await GrnService.GetAllHeadersUseReference(Header.ReferenceNumber);
                    POSAdjustment = POSAdjustmentList.FirstOrDefault();

                }

                // Two format strings: one for document amounts in the chosen currency, one for
                // amounts shown in the user's currency.
                NumberFormatString = GetFormatString(ChoosenCurrency.DecimalPlaces);
                UserCurrencyFormat = GetFormatString(UserCurrency.DecimalPlaces);
                Header.StockDetails.ForEach(x => CalculateValues(x));



                CheckDocumentStatus();

                // RenderPage becomes true only when every step above succeeds; after an exception
                // it stays false and only the error message is shown.
                RenderPage = true;
            }
            catch (Exception ex)
            {
                ShowErrorMsg(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Status 8, which Post sets, and status 21 both count as approved; any other status clears
        /// the flag.
        /// </summary>
        public void CheckDocumentStatus()
        {
            switch (Header.DocumentStatusId)
            {
                case 8:
                case 21:
                    IsApproved = true;

                    break;
                default:
                    IsApproved = false;
                    break;
            }
        }
         


        public SfGrid<GrnDetail> GetActiveGrid()
        {
            return GridComp.SfDetailsGrid;
        }



        /// <summary>
        /// Policy 15 controls inventory posting and policy 1 controls editing based on the purchase
        /// order; both flags are only ever set to true here, never cleared.
        /// </summary>
        public async Task GetPolicies()
        {
            var AllowPosting = await PolicyService.getSinglePolicy(15);
            var Res2 = await PolicyService.getSinglePolicy(1);

            if (AllowPosting.PolicyValue)
                AllowInventoryPosting = true;

            if (Res2.PolicyValue)
                AllowEditingBasedOnPO = true;
        }


        /// <summary>
        /// Returns true only after a successful update. Checks run in this order: inactive
        /// products, which warn with the first failing row, then grid edit commit, then document
        /// date, then the presence of product or service lines. A failed update returns false
        /// without a message.
        /// </summary>
        public async Task<bool> SaveBatchHandler()
        {
            foreach (var detail in Header.StockDetails)
            {
                if (detail.Products?.Disabled ?? false)
                {
                    string TxtMsg = PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{detail.LineNumber}]");
                    _ToastService.ShowWarning(TxtMsg);
                    return false;
                }
            }
            try
            {
                await DetailsGrid.EndEditAsync();
                await DetailsGrid.CloseEditAsync();
            }
            catch (Exception ex)
            {
                throw;
            }

            if (!Header.DocumentDate.HasValue)
            {
                ShowErrorMsg("Please choose date first");
                return false;
            }
                

            // A line without a product name, or no product lines at all, is allowed only when
            // service lines exist.
            if (Header.StockDetails.Any(x => x.ProductName == null) || Header.StockDetails.Count == 0)
            {
                if (Header.StockServiceDetails == null || !Header.StockServiceDetails.Any())
                {
                    ShowErrorMsg("Cannot save document with no product");
                    return false;
                }
                  
            }


            try
            {
                if (isNew)
                {
                    _ToastService.ShowInfo("Cannot Manually Create a POS Inventory Invoice, it is auto-created when a shift is closed");
                    NavigationManager.NavigateTo("/SAL/PoSInvoices");
                }
                else
                {

                    // The returned header replaces the edited one, which is why the rates and line
                    // values are recomputed after the save.
                    Header = await GrnService.UpdateGrnHeaderAndDetails(Header);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
             
            _ToastService.ShowSuccess("Document Saved Successfully");

            IsChangesHappend = false;
            await DetailsGrid.CloseEditAsync();

            Header.StockDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
            Header.StockDetails.ForEach(x => CalculateValues(x));



            return true;

        }

        /// <summary>
        /// Throws away unsaved edits by reloading the stored header, then reapplies the rate and
        /// recalculates each line.
        /// </summary>
        public async Task Discard()
        {
            Header = await GrnService.getSingleGrnHeader(Header.Id);
            Header.StockDetails.ForEach(x => x.CurrencyRate = CurrencyRate);
            Header.StockDetails.ForEach(x => CalculateValues(x));

            IsChangesHappend = false;

        }

        /// <summary>
        /// Status 8 and the posting date are set before saving so that they are stored with the
        /// save. If the save fails, the status is set to 1 whatever it was before. Being async
        /// void, callers cannot await this method.
        /// </summary>
        public async void Post()
        {
            Header.DocumentStatusId = 8;
            Header.PostingDate = DateTime.Now;

            bool IsSaved = await SaveBatchHandler();
            if (IsSaved)
            {
                IsApproved = true;
                StateHasChanged();
            }
            else
            {
                Header.DocumentStatusId = 1;
                StateHasChanged();
            }
        }
         
        

        /// <summary>
        /// Creates the voucher and stores its id, then rereads the header to pick up the voucher
        /// code and status. Any exception is swallowed and the header is left as it was.
        /// </summary>
        public async Task CreateBill()
        {
            try
            {
                int Res1 = await GrnService.CreatePosVoucher(Header);
                Header.VoucherRefId = Res1;

                var Res2 = await GrnService.getSingleGrnHeader(Header.Id);

                Header.VoucherRefCode = Res2.VoucherRefCode;
                Header.VoucherStatusId = Res2.VoucherStatusId;

                StateHasChanged();
            }
            catch (Exception ex)
            {
            }
        }
        public async Task CloseActionSplit()
        {
            await ActionTooltip.CloseAsync();
        }

        /// <summary>
        /// The Actions item opens the action tooltip and cancels the toolbar's default handling;
        /// the match uses the translated label.
        /// </summary>
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.Text == TranslateTxt("Actions"))
            {
                await ActionTooltip.OpenAsync();
                args.Cancel = true;
            }
        }
        public void ChangeInPOTerms()
        {
            IsChangesHappend = true;
        }


        /// <summary>
        /// Recomputes discount and tax from stored amounts. First the discount percentage is
        /// derived from the discount amount, then the amount is rebuilt from that percentage. Tax
        /// type 1 treats tax as included in the net, type 2 as added on top; other types leave tax
        /// untouched.
        /// </summary>
        public  void CalculateValues(GrnDetail detail)
        {
            CalculateAmount(detail);


            // Amount 200 with discount 20 gives 10%, which rebuilds a discount of 20; an amount of
            // 0 resets both percentage and discount to 0.
            detail.DiscountPercentage = detail.Amount != null && detail.Amount != 0 ? (detail.DiscountAmount / detail.Amount) * 100 : 0;
            detail.DiscountAmount = detail.DiscountPercentage != null ? (detail.Amount * detail.DiscountPercentage) / 100 : 0;


            switch (Header.TaxType)
            {
                case 1:
                    // Example: amount 100, discount 10, tax 15 give a taxable 75, a percentage of
                    // (90/75 − 1)×100 = 20, a rate of 1.2 and a tax of 90 − 90/1.2 = 15.
                    var TaxableAmount = detail.Amount - detail.DiscountAmount - detail.TaxAmount;
                    if (TaxableAmount != 0 && TaxableAmount != null)
                    {
                        var LocalPrice = ((detail.Amount - detail.DiscountAmount) / (TaxableAmount)) - 1;
                        detail.TaxPercentage = LocalPrice * 100;
                    }
                    else
                    {
                        // When the taxable amount is zero or null, the existing percentage is
                        // kept.
                        detail.TaxPercentage = detail.TaxPercentage;
                    }
                    var TaxRate = detail.TaxPercentage / 100 + 1;
               
                    
                    if (TaxRate != 0)
                        detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - (detail.Amount - detail.DiscountAmount) / (TaxRate);
                    else
                        detail.TaxAmount = 0;
                    break;
                case 2:
                    // With an amount of zero or less, or a zero net, the existing percentage is kept.
                    if (detail.Amount > 0 && (detail.Amount - (detail.DiscountAmount ?? 0)) != 0)
                        detail.TaxPercentage = (detail.TaxAmount / (detail.Amount - (detail.DiscountAmount ?? 0))) * 100;

                    // Example: amount 100, discount 10, tax 9 give 10%, and 10 × 90 / 100 rebuilds
                    // a tax of 9.
                    detail.TaxAmount = (detail.TaxPercentage * (detail.Amount - detail.DiscountAmount)) / 100;
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Unlike CalculateValues, tax is derived from the percentage. Type 1 example: 15% on a net
        /// of 115 gives 115 − 115/1.15 = 15.
        /// </summary>
        public  void CalculateTaxAmount(GrnDetail detail)
        {
            CalculateAmount(detail);
            switch (Header.TaxType)
            {
                case 1:
                    var TaxableAmount = detail.TaxPercentage / 100 + 1;
                    if (TaxableAmount != 0)
                        detail.TaxAmount = (detail.Amount - detail.DiscountAmount) - (detail.Amount - detail.DiscountAmount) / (TaxableAmount);
                    else
                        detail.TaxAmount = 0;
                    break;
                case 2:
                    detail.TaxAmount = detail.TaxPercentage != null ? ((detail.TaxPercentage) * (detail.Amount - (detail.DiscountAmount ?? 0))) / 100 : 0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The discount is taken from the percentage; a null percentage sets the discount to 0.
        /// </summary>
        public  void CalculateDiscountAmount(GrnDetail detail)
        {
            CalculateAmount(detail);
            detail.DiscountAmount = detail.DiscountPercentage != null ? (detail.Amount * detail.DiscountPercentage) / 100 : 0;
        }




        public  void CalculateAmount(GrnDetail detail)
        {

            // Quantity is taken as an absolute value, so price 5 with qty −3 gives an amount of
            // 15.
            detail.Amount = detail.Price * Math.Abs((detail.Qty));
        }

        public async Task OpenPosStatementDialog()
        {
            await StatementDialog.ShowAsync();
        }


        /// <summary>
        /// Copies the status, the posted flag and the status name from the service result and
        /// clears IsApproved; failures are swallowed and the header is left unchanged.
        /// </summary>
        public async Task UnPost()
        {
            try
            {
                var Res1 = await GrnService.UnPostStockHeader(Header);
                Header.DocumentStatusId = Res1.DocumentStatusId;
                Header.IsPosted = Res1.IsPosted;
                Header.DocumnetStatusName = Res1.DocumnetStatusName;
                IsApproved = false;
            }
            catch (Exception ex)
            {
            }
        }


        public async Task CreatePOSAdjustment()
        {
            try
            {
                POSAdjustment = await GrnService.CreatePOSAdjustment(Header);
                StateHasChanged();
            }
            catch (Exception ex)
            {
            }
        }






        public bool CheckShowUnPost()
        {
            if (!CheckShowPostUnpost())
                return false;


            // Unpost shows only for a saved, approved document in status 8 with no pending edits
            // and the UnPost permission.
            if (Header.DocumentStatusId == 8 && IsApproved && !isNew && !IsChangesHappend && Perms.ContainsKey("UnPost"))
                return true;

            

            return false;
        }


        public bool CheckShowPostUnpost()
        {
            // && binds before ||, so this is true for posting allowed with caller 1 or posting
            // disallowed with caller 2; any other CallerId, such as 3, gives false.
            if (AllowInventoryPosting && CallerId == 1 || !AllowInventoryPosting && CallerId == 2)
                return true;
            
            else
                return false;
        }


        public bool CheckShowCreateVoucher()
        {

            if (!CheckShowPostUnpost())
                return false;


            // A posted document offers voucher creation when it has no voucher yet, or when
            // voucher deletion is disallowed and the existing voucher has status 1.
            if (Header.DocumentStatusId == 8)
            {
                if (Header.VoucherRefId == null)
                    return true;

                else if (!AllowVoucherDeletion && Header.VoucherStatusId == 1)
                    return true;

            }
            return false;
        }
    }
}
