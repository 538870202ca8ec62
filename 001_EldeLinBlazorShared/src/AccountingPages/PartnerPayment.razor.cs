/*
 * Backs a page that pays a partner's open vouchers as one batch. Initialization checks the ADD
 * permission for ScreenCode and then loads company settings, the language dictionary and cost
 * centers. Changing the currency or cost center reloads vouchers through the GetVouchers delegate,
 * which clears any selection. Ticking vouchers keeps batch.Bills and SelectedBillsTotalBalance in
 * step; these two, and the Checked flags on vouchers, are the state every selection method must
 * update together. Paying runs Validations and an optional over-payment check, then calls the
 * PayVouchers delegate and navigates to the new payment under BaseRoute.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class PartnerPaymentBase : ComponentBase
    {
        [Inject]
        public IAuthService AuthService { get; set; }

        [Inject]
        public SharedAuthService SharedAuthService { get; set; }

        [Inject]
        public PaymentService PaymentService { get; set; }

        [Inject]
        public ICurrencyService CurrencyService { get; set; }

        [Inject]
        public CostCenterSevice CostCenterSevice { get; set; }

        [Inject]
        public NavigationManager navigationManager { get; set; }

        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Parameter]
        public RenderFragment<PartnerPayment> PartnerSelection { get; set; }
        [Parameter]
        public Func<BatchPaymentRequestDto,DateTime,Task<IEnumerable<CheckedVoucher>>> GetVouchers { get; set; }
        [Parameter]
        public Func<BatchPaymentRequestDto, Task<Payment>> PayVouchers { get; set; }
        [Parameter]
        public string BaseRoute { get; set; } = string.Empty;
        [Parameter]
        public string Heading { get; set; } = string.Empty;
        [Parameter]
        public string ScreenCode { get; set; } = string.Empty;
        [Parameter]
        public bool IsPurchase { get; set; }
        [Parameter]
        public bool CheckForOverPayment { get; set; }
        [Parameter]
        public bool ShowAmountPaidInLinkedBills { get; set; }
        
        public byte TypeId => (byte)(IsPurchase ? 2 : 1);
        public List<CostCenterView> costCenters { get; set; } = new();
        public List<CheckedVoucher> vouchers { get; set; } = new();
        public BatchPaymentRequestDto batch { get; set; } = new();
        public ComanySettings comanySettings { get; set; } = new();
        public Dictionary<string,string> langDictionary { get; set; } = new();
        public SfGrid<CheckedVoucher> Grid { get; set; }
        public bool SelectAll { get; set; } = false;
        public  DateTime To { get; set; } = DateTime.Now;
        public bool ShowOverPaymentWarning { get; set; }
        public bool Render { get; set; } = false;
        public decimal SelectedBillsTotalBalance { get; set; }


        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Navigation does not end this method, so without the permission the loading below
                // still runs.
                var perms =  await AuthService.GetUserScreenPerms(ScreenCode);
                if(!perms.ContainsKey("ADD"))
                    navigationManager.NavigateTo("",false,false);

                // All three calls start before any await, so the requests run concurrently and are
                // awaited one by one below.
                var CS =  SharedAuthService.GetActiveCompanySettings();
                var LD =  dictionaryService.GetDictionary((int)Keyword.MainLangDictionaryId);
                var CC = CostCenterSevice.GetCostCenters();

                comanySettings =  await CS;
                langDictionary =  await LD;
                // Render turns true before cost centers arrive, so a failing cost-center call
                // still shows the page, with an empty list. A failure in settings or dictionary
                // leaves Render false.
                Render = true;
                costCenters = (await CC).ToList();

            }
            catch (Exception)
            {
            }

            
        }


        private async Task RefreshGrid()
        {
            // Grid holds no reference until the SfGrid has rendered and bound it, so a call before
            // then skips the refresh.
            if (Grid != null)
                await Grid.Refresh();
        }

        public async Task CurrencyChanged(Currencies currencies)
        {
            batch.CurrencyId = currencies.Id;
            batch.CurrencyName = currencies.CurrencyName;
            batch.DecimalPlaces = currencies.DecimalPlaces;            
            batch.Rate = currencies.Rate;
            await GetBills();
        }

        /// <summary>
        /// A null account clears AccountTypeId and makes IsBank true. A cash account also forces
        /// the cash payment type, while other account types keep whatever PaymentTypeId was set.
        /// </summary>
        public void AccountChosen(BankAndCash account)
        {
            batch.AccountTypeId = account?.AccountTypeId;
            batch.IsBank = account?.IsBank ?? true;
            if (batch.AccountTypeId == (byte)AccountType.Cash)
                batch.PaymentTypeId = (byte)PaymentTypes.Cash;
        }

        /// <summary>
        /// Called after the grid flips voucher.Checked, so the flag already holds the new state.
        /// The running total is in the batch currency, matching SelectAllWhichAreNotAdded.
        /// </summary>
        public void AddBill(CheckedVoucher voucher)
        {
            if(voucher.Checked)
            {
                batch.Bills.Add(voucher.Id);
                SelectedBillsTotalBalance += (UsesFxCurrency() ? voucher.FxAmount : voucher.Balance);
            }
            else
            {
                batch.Bills.Remove(voucher.Id);
                SelectedBillsTotalBalance -= (UsesFxCurrency() ? voucher.FxAmount : voucher.Balance);
            }
        }

        /// <summary>
        /// Selecting sets the Checked flags directly and does not refresh the grid. Unselecting
        /// refreshes it so the cleared boxes show.
        /// </summary>
        public async Task HandleSelectAll()
        {
            SelectAll = !SelectAll;
            if (SelectAll)
                SelectAllWhichAreNotAdded();
            else
            {
                UnSelectAll();
                await RefreshGrid();
            }
        }

        /// <summary>
        /// Bills and the total are reset together, so they match the all-unchecked state of the
        /// vouchers.
        /// </summary>
        public void UnSelectAll()
        {
            foreach (var voucher in vouchers)
            {
                voucher.Checked = false;
            }
            batch.Bills.Clear();
            SelectedBillsTotalBalance = decimal.Zero;
        }

        public void SelectAllWhichAreNotAdded()
        {
            foreach (var voucher in vouchers)
            {
                // Vouchers that are already checked are skipped, so they are not counted twice.
                // For example, with A (100) checked, B (50) unchecked and a total of 100, only B
                // is added, giving 150.
                if (!voucher.Checked)
                {
                    batch.Bills.Add(voucher.Id);
                    // This total uses FxAmount or Balance without the rate, as AddBill does.
                    SelectedBillsTotalBalance += (UsesFxCurrency() ? voucher.FxAmount : voucher.Balance);
                }
                voucher.Checked = true;
            }
        }

        public async Task HandleCostCenterChanged(int? Id)
        {
            batch.CostCenterId = Id;
            await GetBills();
        }

        public async Task GetBills()
        {
            // Nothing can be loaded without a partner, so the current list stays as it is.
            if (batch.PartnerId == null) return;

            vouchers = (await GetVouchers(batch, To)).ToList();
            // The new list replaces every voucher, so the old selection, total and SelectAll
            // toggle are dropped to match.
            SelectedBillsTotalBalance = decimal.Zero;
            SelectAll = false;
            batch.Bills.Clear();
            await RefreshGrid();
        }

        /// <summary>
        /// When true, totals use FxAmount rather than Balance, as in AddBill and
        /// SelectAllWhichAreNotAdded.
        /// </summary>
        public bool UsesFxCurrency() => comanySettings.MainCurrencyId != batch.CurrencyId;

        public async Task HandlePay()
        {
            try
            {
                var payment = await PayVouchers(batch);
                navigationManager.NavigateTo($"{BaseRoute}/{payment.Id}", false, false);
            }
            catch (ApplicationException ex)
            {
                // The exception message is used as a dictionary key. An unknown key shows the
                // message itself.
                toastService.ShowWarning(langDictionary.GetValueOrDefault(ex.Message, ex.Message));
            }
            catch(HttpRequestException)
            {
            }
        }

        public async Task PayClickedhandler()
        {
            try
            {
                Validations();

                // A negative selected total counts as zero in the comparison.
                var amount = SelectedBillsTotalBalance < decimal.Zero ? decimal.Zero : SelectedBillsTotalBalance;

                // With no bills selected, the whole loaded list's Balance sum is the limit. For
                // example, balances 100 and 40 against an amount of 150 give 140 < 150, so the
                // warning shows instead of paying, unless CheckForOverPayment is false.
                if (batch.Bills.Count == 0) amount = vouchers.Sum(v => v.Balance);

                if (amount >= batch.Amount || !CheckForOverPayment)
                    await HandlePay();
                else
                    ShowOverPaymentWarning = true;
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(langDictionary.GetValueOrDefault(ex.Message));
            }
            catch (HttpRequestException)
            {
            }
        }

        /// <summary>
        /// Each failure throws an ApplicationException whose message PayClickedhandler looks up in
        /// langDictionary.
        /// </summary>
        public void Validations()
        {
            if (batch.PartnerId == null)
                throw new ApplicationException("Please select a partner");

            if (batch.AccountId == null)
                throw new ApplicationException("Please select an account");

            // True when any selected bill is a purchase or sales prepayment voucher in the loaded
            // list.
            var prepused = batch.Bills.Any(v => vouchers.Any(vb => vb.Id == v && (vb.DocumentTypeId == (byte) VoucherType.PurchasePrePayment || vb.DocumentTypeId == (byte)VoucherType.SalesPrePayment)));

            // A zero or negative amount is allowed only when a prepayment is among the selected
            // bills.
            if (batch.Amount <= decimal.Zero && prepused == false)
                throw new ApplicationException("Amount has to be greater than zero");
        }

        /// <summary>
        /// A negative total leaves batch.Amount unchanged. For a foreign currency the main-currency
        /// amount is the total times Rate, for example 200 at rate 3.5 gives 700.
        /// </summary>
        public void CopySelectedAmount()
        {
            if (SelectedBillsTotalBalance < decimal.Zero) return;

            batch.Amount = SelectedBillsTotalBalance;

            if (batch.CurrencyId != comanySettings.MainCurrencyId)
                batch.AmountInMainCurr = SelectedBillsTotalBalance * batch.Rate;
        }


        /// <summary>
        /// Input that cannot be parsed counts as zero, so AmountInMainCurr becomes 0. In the main
        /// currency nothing is recalculated.
        /// </summary>
        public void HandleAmountChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (batch.CurrencyId != comanySettings.MainCurrencyId)
                batch.AmountInMainCurr = (decimal.TryParse(args.Value?.ToString(), out var value) ? value : decimal.Zero) * batch.Rate;
        }
    }
}
