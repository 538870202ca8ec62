/*
 * Drives a journal voucher page. Initialization loads a translation dictionary, the active company
 * settings and the company accounts. Each parameter change then either loads the voucher for `Id`
 * or sets up a new draft in the main currency. Lines are edited in a Syncfusion grid, and a
 * snapshot from `CloneVoucher` lets `Discard` restore the last saved state. `Save` checks amounts,
 * adds an exchange gain or loss line through `HandleRateDifference`, checks the balance and then
 * creates or updates through the service. `Post`, `UnPost`, `Reverse` and `Delete` build on that.
 * The account, partner and cost center handlers first store the target row in
 * `CurrVoucherDetails`, and the debit, credit and FX handlers keep each line on one side and
 * rounded.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Excel;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;
using Blazored.Toast.Services;
using global::Syncfusion.Blazor.Grids;
using EldeLin.Domain.Entities;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals
{
    public partial class JournalVoucherComp : ComponentBase
    {
        [Inject] public LanguageHelper languageHelper { get; set; }
        [Inject] public JournalVoucherService journalVoucherService { get; set; }
        [Inject] public NavigationManager NavManager { get; set; }
        [Inject] public SharedAuthService AuthService { get; set; }
        [Inject] public CostCenterSevice CostCenterSevice { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        /// <summary>
        /// Replaced in `OnInitializedAsync` by the result of the company account request;
        /// `HandleRateDifference` reads its exchange gain and loss accounts.
        /// </summary>
        [Inject] public CompanyAccountDto companyAccounts { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public IToastService toastService { get; set; }

        /// <summary>
        /// Values above zero mean an existing voucher is edited (`IsEditPage`); zero or less starts
        /// a new one.
        /// </summary>
        [Parameter] public int Id { get; set; }
        [Parameter] public bool AllowChosingDocType { get; set; }
        /// <summary>
        /// Copied onto the header of a new voucher only.
        /// </summary>
        [Parameter] public byte DocuType { get; set; }
        /// <summary>
        /// Called only on the edit page; the position of `Id` in its `ints` list is kept in
        /// `index`.
        /// </summary>
        [Parameter] public Func<Task<ListCount>> GetLists { get; set; }
        /// <summary>
        /// Route prefix for every navigation here: the list, `/new` and `/{id}`.
        /// </summary>
        [Parameter] public string BaseRoute { get; set; } = string.Empty;
        [Parameter] public string Title { get; set; } = string.Empty;
        [Parameter] public string ScreenCode { get; set; } = string.Empty;

        /// <summary>
        /// New vouchers start as Draft with status 1; `DuplicateVoucher` sets the same pair and
        /// `Delete` sets 0 with "Deleted".
        /// </summary>
        public VoucherHeader voucherHeader { get; set; } = new() { StatusName = "Draft", StatusId = 1 };
        /// <summary>
        /// Snapshot taken after loading and after each successful `Save`; `ResetVoucher` restores a
        /// clone of it rather than the snapshot object itself.
        /// </summary>
        public VoucherHeader TempCopyOfHeader { get; set; } = new();
        public SfGrid<VoucherDetail> VoucherDetailsGrid { get; set; } = new SfGrid<VoucherDetail>();

        public bool IsEditPage => Id > 0;
        public bool IsEditing { get; set; } = false;

        public decimal DebitSum { get; set; }
        public decimal CreditSum { get; set; }
        public decimal Balance { get; set; }

        public ComanySettings comanySettings { get; set; } = new();
        /// <summary>
        /// Row the account, partner and cost center handlers write to; it must be set before those
        /// handlers run, because they dereference it.
        /// </summary>
        public VoucherDetail CurrVoucherDetails { get; set; } = null;
        public TableModal<AccountChartDto> modal { get; set; } = null;
        public TableModal<Partner> PartnerModal { get; set; } = null;
        public IEnumerable<CostCenterView> costCenters { get; set; } = new List<CostCenterView>();
        public ListCount listCount { get; set; } = new();
        /// <summary>
        /// Name of the division field to show, chosen by `GetDivisionLang` from the text direction.
        /// </summary>
        public string DevisionLang { get; set; } = string.Empty;
        public bool ShowCostCenterDialog { get; set; } = false;
        /// <summary>
        /// Maps the messages of the `ApplicationException`s thrown in `Save`, `Post` and
        /// `HandleRateDifference` to shown text; `Save` and `Post` look them up with the indexer,
        /// so each such message must be a key here.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public string PDF { get; set; } = string.Empty;

        /// <summary>
        /// Result of `FindIndex`, so -1 when `Id` is not in the list.
        /// </summary>
        public int index { get; set; }
        public AddPartnerDialog AddPartnerDialog { get; set; }
        public bool Loading { get; set; } = true;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Starts all three requests before awaiting any, so they run at the same time; any
                // exception is swallowed and the defaults stay in place.
                GetDivisionLang();
                var d = dictionaryService.GetDictionary(222);
                var CA = httpClientHelper.Get<CompanyAccountDto>("api/CompanyAccount", true);
                var CS = AuthService.GetActiveCompanySettings();
                (langDictionary, comanySettings, companyAccounts) = (await d, await CS, await CA);
            }
            catch (Exception) { }
        }

        protected override async Task OnParametersSetAsync()
        {
            try
            {
                if (IsEditPage)
                {
                    // Edit page: load the id list for position tracking, then the voucher itself.
                    listCount = await GetLists();
                    index = listCount.ints.FindIndex(x => x == Id);
                    voucherHeader = await journalVoucherService.GetVoucherHeader(Id);
                }
                else
                {
                    // New voucher: currency comes from the settings loaded in
                    // `OnInitializedAsync`, which Blazor completes before this method.
                    voucherHeader.CurrencyId = comanySettings.MainCurrencyId;
                    voucherHeader.DocumentTypeId = DocuType;
                }
                // Snapshot the loaded or prepared header; new vouchers open in edit mode, existing
                // ones read-only.
                CloneVoucher();
                IsEditing = !IsEditPage;
                Loading = false;
            }
            catch (Exception)
            {
                throw;
            }

        }
        public void CloneVoucher()
        {
            TempCopyOfHeader = voucherHeader.Clone();
        }
        public void ResetVoucher()
        {
            voucherHeader = TempCopyOfHeader.Clone();
        }
        /// <summary>
        /// Keeps the lines and amounts but clears the reference and returns to Draft before going
        /// to the new-voucher route.
        /// </summary>
        public void DuplicateVoucher()
        {
            voucherHeader = voucherHeader.Clone();
            voucherHeader.VoucherReference = string.Empty;
            voucherHeader.StatusName = "Draft";
            voucherHeader.StatusId = 1;
            NavManager.NavigateTo($"/{BaseRoute}/new");
        }
        public void Edit()
        {
            IsEditing = true;
        }
        /// <summary>
        /// On a new voucher, leaves for the list; otherwise leaves edit mode, restores the snapshot
        /// and refreshes the grid so the restored lines show.
        /// </summary>
        public async Task Discard()
        {
            if (!IsEditPage)
                NavManager.NavigateTo($"/{BaseRoute}");
            else
            {
                IsEditing = false;
                ResetVoucher();
                if (VoucherDetailsGrid is not null)
                {
                    await VoucherDetailsGrid.Refresh();
                    await VoucherDetailsGrid.Refresh();
                }
            }
        }

        public async Task Save(bool isPosting)
        {
            try
            {
                // Commits any open cell edit so its value reaches `VoucherDetails` before
                // validation; errors here are ignored.
                if (VoucherDetailsGrid is not null)
                {
                    await VoucherDetailsGrid.EndEditAsync();
                    await VoucherDetailsGrid.CloseEditAsync();
                }

            }
            catch (Exception)
            {


            }

            try
            {
                // Every line needs a non-zero debit or credit.
                if (voucherHeader.VoucherDetails.Any(v => v.Debit == 0 && v.Credit == 0))
                {
                    throw new ApplicationException("Details can't have 0 in the amount");

                }
                // Runs before the balance check so an FX rounding gap can be closed by a gain or
                // loss line; it also throws when there are fewer than two lines.
                await HandleRateDifference();
                // For example, debits of 100 and 50 against a single credit of 140 fail here
                // unless `HandleRateDifference` has added a 10 line.
                if (voucherHeader.VoucherDetails.Count != 0 && voucherHeader.VoucherDetails.Sum(v => v.Credit) != voucherHeader.VoucherDetails.Sum(v => v.Debit))
                {
                    throw new ApplicationException("Cannot create unbalanced voucher");
                }
                if (IsEditPage)
                    await journalVoucherService.UpdateVoucher(voucherHeader);
                else
                {
                    // Create returns the new id; when called from `Post`, navigation is left to
                    // `Post`, which runs after posting.
                    voucherHeader.Id = (await journalVoucherService.CreateVoucher(voucherHeader)).Id;
                    if (!isPosting)
                        NavManager.NavigateTo($"/{BaseRoute}/{voucherHeader.Id}");
                }
                // Only after a successful create or update: leave edit mode and refresh the
                // snapshot.
                IsEditing = false;
                CloneVoucher();
            }
            catch (ApplicationException ex)
            {
                // While posting, rethrow so `Post` reports the failure and skips the post call.
                if (isPosting)
                    throw;
                toastService.ShowWarning(langDictionary[ex.Message]);
            }
            catch (HttpRequestException)
            {
                // While posting, rethrow so `Post` stops before posting; otherwise the failure is
                // ignored here.
                if (isPosting)
                    throw;
            }

        }
        public async Task Post()
        {

            try
            {
                // Unsaved edits are saved first; a failure there is rethrown and skips posting.
                if (IsEditing)
                    await Save(true);
                if (voucherHeader.VoucherDetails.Count != 0 && voucherHeader.VoucherDetails.Sum(v => v.Credit) != voucherHeader.VoucherDetails.Sum(v => v.Debit))
                {
                    throw new ApplicationException("Cannot create unbalanced voucher");
                }
                // Status id comes from the server; the name is set locally.
                voucherHeader.StatusId = (await journalVoucherService.PostVoucher(voucherHeader.Id)).StatusId;
                voucherHeader.StatusName = "Posted";
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(langDictionary[ex.Message]);
            }
            catch (HttpRequestException)
            {
            }
            // Runs even when posting failed, as long as a new voucher was created, so the page
            // moves to that voucher's route.
            if (!IsEditPage && voucherHeader.Id != 0)
            {
                NavManager.NavigateTo($"/{BaseRoute}/{voucherHeader.Id}");
            }
        }
        public async Task UnPost()
        {
            try
            {
                // Drops unsaved edits first, or leaves the page when the voucher is new, before
                // unposting.
                await Discard();

                voucherHeader.StatusId = (await journalVoucherService.UnPostVoucher(voucherHeader.Id)).StatusId;
            }
            catch (ApplicationException ex)
            {
                // The message is shown as thrown, without the `langDictionary` lookup.
                toastService.ShowWarning(ex.Message);
            }
            catch (HttpRequestException)
            {
            }
        }
        public async Task Reverse()
        {
            try
            {
                await Discard();
                // The service returns a new voucher, and the page moves to it.
                var newVoucherHeader = await journalVoucherService.ReverseVoucher(voucherHeader.Id);
                NavManager.NavigateTo($"/{BaseRoute}/{newVoucherHeader.Id}");
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(ex.Message);
            }
            catch (HttpRequestException)
            {
            }
        }
        /// <summary>
        /// The optional reason is passed to the service; on success the voucher is marked locally
        /// with status 0 and "Deleted".
        /// </summary>
        public async Task Delete(string? Reason = null)
        {
            try
            {
                await journalVoucherService.DeleteVoucher(voucherHeader.Id, Reason);
                voucherHeader.StatusId = 0;
                voucherHeader.StatusName = "Deleted";

            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(ex.Message);
            }
            catch (HttpRequestException)
            {
            }
        }

        public async Task AddImportedLines(IEnumerable<VoucherDetail> voucherDetails)
        {
            // Lines are checked by the service first; any returned line without a cost center
            // takes the header's.
            var validated = await journalVoucherService.ValidateDetails(voucherDetails);
            foreach (var d in validated)
            {
                if (!d.CostCentreId.HasValue)
                {
                    d.CostCentreId = voucherHeader.CostCentreId;
                    d.CostCenterName = voucherHeader.CostCenterName;
                }
            }
            voucherHeader.VoucherDetails.AddRange(validated);
            if (VoucherDetailsGrid is null)
                return;
            await VoucherDetailsGrid.EndEditAsync();
            await VoucherDetailsGrid.Refresh();
        }

        #region Chose Account
        /// <summary>
        /// Remembers the row so `ChangeVoucherDetailAccount` can later apply the chosen account to
        /// it.
        /// </summary>
        public void ShowAccountModel(VoucherDetail voucherDetails)
        {

            CurrVoucherDetails = voucherDetails;
            modal?.Open();
        }
        public void HideAccountModal()
        {

            modal?.Close();
        }
        #endregion
        #region Chose Partner
        /// <summary>
        /// Remembers the row so `ChangeVoucherDetailPartner` can later apply the chosen partner to
        /// it.
        /// </summary>
        public void ShowPartnerModel(VoucherDetail voucherDetails)
        {

            CurrVoucherDetails = voucherDetails;
            PartnerModal?.Open();
        }
        public void HidePartnerModal()
        {
            PartnerModal?.Close();
        }
        #endregion
        #region Add Partner
        /// <summary>
        /// Opens the add-partner dialog for the given partner type.
        /// </summary>
        public void AddPartnerClickedHandler(byte? PartnerTypeId)
        {
            AddPartnerDialog?.Show(PartnerTypeId);
        }
        #endregion
        public async Task ChangeVouhcerAccountWrapper(AccountChartDto accountChartDto, VoucherDetail Curr)
        {
            CurrVoucherDetails = Curr;
            await ChangeVoucherDetailAccount(accountChartDto);
        }
        /// <summary>
        /// Copies the account onto the current row and resets its currency, rate and decimals to
        /// the company defaults. The cost center comes from the header. The fund account is cleared
        /// only when the account type changes. The grid row is then updated and the Debit cell is
        /// reopened on the row found by `TempKey`.
        /// </summary>
        public async Task ChangeVoucherDetailAccount(AccountChartDto accountChartDto)
        {
            CurrVoucherDetails.AccountId = accountChartDto.Id;
            CurrVoucherDetails.AccountCode = accountChartDto.AccountCode ?? String.Empty;
            CurrVoucherDetails.AccountName = accountChartDto.AccountName;
            CurrVoucherDetails.FxAccountName = accountChartDto.AccountName2;
            CurrVoucherDetails.CurrencyName = accountChartDto.CurrencyName ?? "";
            CurrVoucherDetails.CurrencyId = comanySettings.MainCurrencyId;
            CurrVoucherDetails.Rate = comanySettings.Rate;
            CurrVoucherDetails.DecimalPlaces = comanySettings.DecimalPlaces;
            CurrVoucherDetails.CostCentreId = voucherHeader.CostCentreId;
            CurrVoucherDetails.CostCenterName = voucherHeader.CostCenterName;
            if (CurrVoucherDetails.AccountTypeId != (byte?)accountChartDto.AccountTypeId)
            {
                CurrVoucherDetails.AccountTypeId = (byte?)accountChartDto.AccountTypeId;
                CurrVoucherDetails.FuncAccountName = String.Empty;
                CurrVoucherDetails.FundAccountId = null;

            }
            if (VoucherDetailsGrid is not null)
            {
                await VoucherDetailsGrid.SetRowDataAsync(CurrVoucherDetails.Id, CurrVoucherDetails);
                await VoucherDetailsGrid.EndEditAsync();
                var index = await VoucherDetailsGrid.GetRowIndexByPrimaryKeyAsync(CurrVoucherDetails.TempKey);
                await VoucherDetailsGrid.EditCellAsync(index, "Debit");
            }
        }




        public async Task ChangeVoucherPartnerWrapper(Partner partner, VoucherDetail Curr)
        {
            CurrVoucherDetails = Curr;
            await ChangeVoucherDetailPartner(partner);
        }
        /// <summary>
        /// Currency, rate and decimals come from the partner, so a later `ConvertFxAmount` on the
        /// row uses the partner's rate.
        /// </summary>
        public async Task ChangeVoucherDetailPartner(Partner Partner)
        {
            CurrVoucherDetails.PartnerId = Partner.Id;
            CurrVoucherDetails.PartnerName = Partner.PartnerName;
            CurrVoucherDetails.CurrencyName = Partner.CurrencyName;
            CurrVoucherDetails.CurrencyId = Partner.CurrencyId;
            CurrVoucherDetails.Rate = Partner.CurrencyRate;
            CurrVoucherDetails.DecimalPlaces = Partner.DecimalPlaces;
            if (VoucherDetailsGrid is not null)
            {
                await VoucherDetailsGrid.SetRowDataAsync(CurrVoucherDetails.Id, CurrVoucherDetails);
                await VoucherDetailsGrid.EndEditAsync();
            }
        }

        /// <summary>
        /// Keeps the line on the debit side. With Debit 50 and Credit 20 the credit becomes 0; with
        /// Debit -5 the debit becomes 0. The debit is then rounded with `Math.Round`, which rounds
        /// to even, so 12.345 at 2 places becomes 12.34.
        /// </summary>
        public async Task ResetCredit(VoucherDetail details)
        {
            if (details.Debit > 0 && details.Credit > 0)
            {
                details.Credit = 0;
            }
            else if (details.Debit < 0)
            {
                details.Debit = 0;
            }
            details.Debit = Math.Round(details.Debit, comanySettings.DecimalPlaces);
            if (VoucherDetailsGrid is not null)
                await VoucherDetailsGrid.SetRowDataAsync(details.Id, details);
        }
        /// <summary>
        /// Mirror of `ResetCredit`. With Credit 50 and Debit 20 the debit becomes 0; a negative
        /// credit becomes 0. The credit is then rounded to company decimals.
        /// </summary>
        public async Task ResetDebit(VoucherDetail details)
        {
            if (details.Credit > 0 && details.Debit > 0)
            {
                details.Debit = 0;
            }
            else if (details.Credit < 0)
            {
                details.Credit = 0;
            }
            details.Credit = Math.Round(details.Credit, comanySettings.DecimalPlaces);
            if (VoucherDetailsGrid is not null)
                await VoucherDetailsGrid.SetRowDataAsync(details.Id, details);
        }

        /// <summary>
        /// Converts the FX amount to main-currency amounts; `Rate` must have a value. A positive
        /// amount becomes a debit: FxAmount 100.456 at 2 decimals gives 100.46, and at rate 3.5
        /// gives debit 351.61 and credit 0. A zero or negative amount becomes a credit: -100 at
        /// rate 3.5 gives credit 350.
        /// </summary>
        public async Task ConvertFxAmount(VoucherDetail details)
        {
            details.FxAmount = Math.Round(details.FxAmount, details.DecimalPlaces);
            details.Debit =
                (details.FxAmount > 0)
                    ? details.FxAmount * details.Rate.Value
                    : 0;

            details.Debit = Math.Round(details.Debit, comanySettings.DecimalPlaces);

            details.Credit =
                (details.FxAmount > 0)
                    ? 0
                    : (details.FxAmount * details.Rate.Value) / -1;

            details.Credit = Math.Round(details.Credit, comanySettings.DecimalPlaces);
            if (VoucherDetailsGrid is not null)
            {
                await VoucherDetailsGrid.SetRowDataAsync(details.Id, details);
                await VoucherDetailsGrid.EndEditAsync();
            }
        }

        /// <summary>
        /// Closes any open cell edit, then applies the chosen cost center name to the header and
        /// the cost center to every line, refreshing the grid once at the end.
        /// </summary>
        public async Task HeaderCostCenterChanged(CostCenterView costCenter)
        {
            if (VoucherDetailsGrid is not null)
                await VoucherDetailsGrid.EndEditAsync();
            voucherHeader.CostCenterName = costCenter.CostCentreName ?? string.Empty;
            foreach(var vd in voucherHeader.VoucherDetails)
            {
                await HandleCostCenterSelectedWrapper(costCenter, vd);

            }
            if (VoucherDetailsGrid is not null)
                await VoucherDetailsGrid.Refresh();
        }
        public async Task HandleCostCenterSelectedWrapper(CostCenterView costCenter, VoucherDetail voucherDetail)
        {
            CurrVoucherDetails = voucherDetail;
            await HandleCostCenterSelected(costCenter);
        }
        /// <summary>
        /// Writes the cost center to the current row and pushes it to the grid.
        /// </summary>
        public async Task HandleCostCenterSelected(CostCenterView costCenter)
        {
            CurrVoucherDetails.CostCenterName = costCenter.CostCentreName ?? string.Empty;
            CurrVoucherDetails.CostCentreId = costCenter.Id;
            if (VoucherDetailsGrid is not null)
                await VoucherDetailsGrid.SetRowDataAsync(CurrVoucherDetails.Id, CurrVoucherDetails);
        }


        /// <summary>
        /// Lines with a non-zero FX amount count as foreign. When every foreign line is a debit,
        /// their debit total is compared with the credits of the main-currency lines. When every
        /// foreign line is a credit, their credit total is compared with the debits. An empty or
        /// mixed foreign set returns without changes. The gap is booked as a gain or loss line on
        /// the side that balances the voucher.
        /// </summary>
        public async Task HandleRateDifference()
        {
            if (voucherHeader.VoucherDetails.Count < 2)
            {
                throw new ApplicationException("the voucher must have atleast 2 lines");
            }
            // Nothing to do when debits already equal credits.
            var balance = voucherHeader.VoucherDetails.Sum(vd => vd.Debit - vd.Credit);
            if (balance == 0)
            {
                return;
            }
            var lines = voucherHeader.VoucherDetails.Where(v => v.FxAmount != 0).ToList();

            bool IsDebit = lines.All(v => v.Debit > 0);
            bool IsCredit = lines.All(v => v.Credit > 0);


            decimal sum =
                voucherHeader
                    .VoucherDetails
                        .Where(v => v.FxAmount == 0)
                        .Sum(v => IsDebit ? v.Credit : v.Debit)
                ;
            if (lines.Count() == 0 || (!IsDebit && !IsCredit))
            {
                return;
            }

            // A foreign debit of 351.61 against a main-currency credit of 350 gives diff 1.61 with
            // `IsDebit` set. That leads to the else branch: a 1.61 credit to exchange gain, giving
            // 351.61 on both sides.
            var diff = lines.Sum(v => IsCredit ? v.Credit : v.Debit) - sum;

            if (diff == 0)
            {
                return;
            }

            var rateAdjustmentLine = new VoucherDetail() { CurrencyId = comanySettings.MainCurrencyId, DecimalPlaces = comanySettings.DecimalPlaces, Rate = comanySettings.Rate, };
            // Foreign debits short of the other side (for example 340 against 350) need a debit of
            // 10 to exchange loss. Foreign credits above the other side also need a loss debit.
            if ((diff < 0 && IsDebit) || (diff > 0 && IsCredit))
            {
                rateAdjustmentLine.Debit = Math.Abs(diff);
                rateAdjustmentLine.AccountId = companyAccounts.ExchangeLossAccountId;
                rateAdjustmentLine.AccountCode = companyAccounts.ExchangeLossAccountCode;
                rateAdjustmentLine.AccountName = companyAccounts.ExchangeLossAccountName;
            }
            else
            {
                rateAdjustmentLine.Credit = Math.Abs(diff);
                rateAdjustmentLine.AccountId = companyAccounts.ExchangeGainAccountId;
                rateAdjustmentLine.AccountCode = companyAccounts.ExchangeGainAccountCode;
                rateAdjustmentLine.AccountName = companyAccounts.ExchangeGainAccountName;
            }
            voucherHeader.VoucherDetails.Add(rateAdjustmentLine);
            if (VoucherDetailsGrid is not null)
            {
                await VoucherDetailsGrid.Refresh();
            }
        }

        /// <summary>
        /// Keeps the selected grid row as the target for the pickers.
        /// </summary>
        public void RowSelectHandler(RowSelectEventArgs<VoucherDetail> args)
        {
            CurrVoucherDetails = args.Data;
        }
        /// <summary>
        /// Opens the first selected cell for editing, using its row index and its column's field
        /// name; at least one cell must be selected.
        /// </summary>
        public async Task CellSelectHandler(CellSelectEventArgs<VoucherDetail> args)
        {
            var GridInstance = VoucherDetailsGrid;

            var indexes = await GridInstance.GetSelectedRowCellIndexesAsync();
            var CurrentEditRowIndex = indexes[0].Item1;
            var CurrentEditCellIndex = indexes[0].Item2;

            var ColumnsFieldNames = await GridInstance.GetColumnFieldNamesAsync();
            await GridInstance.EditCellAsync(CurrentEditRowIndex, ColumnsFieldNames[CurrentEditCellIndex]);
        }

        public async Task Print()
        {
            // Fetches the header for `Id` again with the flag set and keeps its string form in
            // `PDF`.
            PDF = (await journalVoucherService.GetVoucherHeader(Id, true)).ToString();
        }



        public void GetDivisionLang()
        {
            // Right-to-left languages show the second division name field.
            if (languageHelper.IsRTL)
            {
                DevisionLang = "DivisionName2";
            }
            else
            {
                DevisionLang = "DivisionName";
            }
        }
        public void test()
        {
            // Writes a fixed line to the console.
            Console.WriteLine("= Clicked");
        }
    }
}
