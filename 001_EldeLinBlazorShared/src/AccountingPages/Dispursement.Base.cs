/*
 * Drives a Blazor disbursement-voucher page. OnInitializedAsync starts the permission, dictionary,
 * cost-center, company-settings and list-count loads together; OnParametersSetAsync then loads the
 * voucher for a nonzero Id or prepares a new one. voucherHeader is the working copy and
 * TempCopyOfHeader the snapshot that Discard restores, refreshed through CloneVoucher by Save and
 * by the approve, post, unpost, delete and pay actions. Approve, Post, UnPost and Pay call Save
 * with IsPosting set, so a failed save stops them.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using static EldeLin.Blazor.Shared.Components.SearchSuppliers;
using Syncfusion.Blazor.Grids;
namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class DispursementBase : ComponentBase
    {

        [Inject] public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.Contracts.IAuthService authService { get; set; }
        [Inject] public EldeLin.Blazor.Shared.AuthProvider.SharedAuthService sharedAuthService { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.AccountingServices.CostCenterSevice CostCenterSevice { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.AccountingServices.JournalVoucherService JournalVoucherService { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.AccountingServices.DisbursementService DisbursementService { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.Contracts.IDictionaryService dictionaryService { get; set; }
        [Inject] public  EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }
        [Inject] public EldeLin.Blazor.Shared.Services.AccountingServices.PaymentService PaymentService { get; set; }
        /// <summary>
        /// Route id of the voucher; 0 means a new voucher, which is what IsEditPage tests.
        /// </summary>
        [Parameter]
        public int Id { get; set; }
        [Parameter]
        public byte DocumentType { get; set; }
        [Parameter]
        public bool PartnerIsVendor { get; set; } = true;
        /// <summary>
        /// Supplied by the hosting page; Post replaces voucherHeader with the voucher this returns.
        /// </summary>
        [Parameter]
        public Func<DisburesmentVoucher, Task<DisburesmentVoucher>> PostFunc { get; set; }
        /// <summary>
        /// Creates a new voucher; Save copies the returned Id back into voucherHeader.
        /// </summary>
        [Parameter]
        public Func<DisburesmentVoucher, Task<DisburesmentVoucher>> OnSave { get; set; }
        /// <summary>
        /// Called once in OnInitializedAsync; its ints list is searched for Id to set index.
        /// </summary>
        [Parameter]
        public Func<Task<ViewModels.ResponseDtos.ListCount>> GetListCount { get; set; }
        [Parameter]
        public string VoucherName { get; set; } = "Disburesment Voucher";
        [Parameter]
        public string BackLink { get; set; } = string.Empty;
        [Parameter]
        public string ScreenCode { get; set; } = string.Empty;
        [Parameter]
        public bool IsPurchase { get; set; }
        public bool IsEditPage => Id != 0;
        /// <summary>
        /// Id handled by the last run of OnParametersSetAsync, used to skip reloading when
        /// parameters are set again for the same voucher.
        /// </summary>
        public int? prevId { get; set; }

        /// <summary>
        /// True while the user edits: new vouchers start in edit mode, and a successful Save or
        /// Discard on an edit page clears it. Approve, Post and UnPost save first only while it is
        /// true.
        /// </summary>
        public bool isEditing { get; set; }
        public decimal DebitSum { get; set; }
        public decimal CreditSum { get; set; }
        /// <summary>
        /// Position of Id in listCount.ints; FindIndex gives -1 when Id is not listed.
        /// </summary>
        public int index { get; set; }
        public Dictionary<string,string> Perms{ get; set; } = new ();
        public PartnerAccount PartnerAccount { get; set; } = new();
        public DisburesmentVoucher voucherHeader { get; set; } = new() { StatusName = "Draft", StatusId = 1 };
        public ViewModels.ComanySettings company { get; set; } = new();
        public ViewModels.ResponseDtos.ListCount listCount { get; set; } = new();
        public IEnumerable<CostCenterView> costCenters { get; set; } = new List<CostCenterView>();
        /// <summary>
        /// Snapshot copy restored by ResetVoucher; kept as a separate clone so edits to
        /// voucherHeader leave it unchanged.
        /// </summary>
        public DisburesmentVoucher TempCopyOfHeader { get; set; } = new();
        public SfGrid<PartnerItem> LineGrid { get; set; }
        public SfGrid<VoucherDetail> Grid { get; set; }
        public string activeTab { get; set; } = "Lines";
        public AddPartnerDialog AddPartnerDialog { get; set; }
        /// <summary>
        /// Stays false until OnParametersSetAsync has loaded or prepared the voucher.
        /// </summary>
        public bool Render { get; set; }
        public List<string> Tabs { get; set; } =  new()
        {
                "Lines"
            };
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public string PDF { get; set; } = string.Empty;
        public string Division { get; set; } = string.Empty;

        protected override async Task OnInitializedAsync()
        {
            // All requests are started before any is awaited so they run at the same time.
            var permsTask = authService.GetUserScreenPerms(ScreenCode);
            var dictionaryTask = dictionaryService.GetDictionary(222);
            var costCentersTask = CostCenterSevice.GetCostCenters(null);
            var companyTask = sharedAuthService.GetActiveCompanySettings();
            var listCountTask = GetListCount();
            SetDivBasedOnLang();
            Perms = await permsTask;
            langDictionary = await dictionaryTask;
            costCenters = await costCentersTask;
            company = await companyTask;
            listCount = await listCountTask;
        }

        protected override async Task OnParametersSetAsync()
        {
            // On the first run prevId is null, which differs from any Id, even 0 on a new page, so
            // setup always runs once.
            if (prevId == Id)
                return;

            if (IsEditPage)
            {
                index = listCount.ints.FindIndex(x => x == Id);
                // Blazor finishes OnInitializedAsync before this runs, so listCount and company
                // are already loaded here.
                voucherHeader = await DisbursementService.GetDisbursment(Id);
            }
            else
            {
                // A new voucher keeps the existing voucherHeader, by default Draft with status 1,
                // and only gets its document type and the company's main currency.
                isEditing = true;
                voucherHeader.DocumentTypeId = DocumentType;
                voucherHeader.CurrencyId = company.MainCurrencyId;
            }
            CloneVoucher();
            prevId = voucherHeader.Id;
            // When the loaded voucher's document type differs from the page's DocumentType
            // parameter, the page opens on the Voucher Details tab instead of Lines.
            if (voucherHeader.DocumentTypeId != DocumentType)
                activeTab = "Voucher Details";
            Render = true;
        }

        public void CloneVoucher()
        {
            TempCopyOfHeader = voucherHeader.Clone();
        }

        /// <summary>
        /// Copies the voucher, resets it to Draft, clears the reference and paid flag, and goes to
        /// the new route. The new-voucher branch of OnParametersSetAsync does not replace
        /// voucherHeader, so the copied fields stay when it runs for Id 0.
        /// </summary>
        public void DuplicateVoucher()
        {
            voucherHeader = voucherHeader.Clone();
            voucherHeader.StatusId = 1;
            voucherHeader.StatusName = "Draft";
            voucherHeader.VoucherReference = string.Empty;
            voucherHeader.IsPaid = false;
            NavigationManager.NavigateTo(BackLink + "/new");
        }

        public void ResetVoucher()
        {
            voucherHeader = TempCopyOfHeader.Clone();
        }

        /// <summary>
        /// Copies the chosen currency onto the line, then pushes the row back into LineGrid by its
        /// TempKey so the grid shows the change.
        /// </summary>
        public async Task CurrencyChanged(Currencies selectedCurrency, PartnerItem partnerItem)
        {
            partnerItem.CurrencyName = selectedCurrency.CurrencyName;
            partnerItem.DecimalPlaces = selectedCurrency.DecimalPlaces;
            partnerItem.CurrencyId = selectedCurrency.Id;
            await LineGrid.SetRowDataAsync(partnerItem.TempKey, partnerItem);
        }

        /// <summary>
        /// A null account clears the name, marks the voucher as bank and falls back to the
        /// company's main currency.
        /// </summary>
        public void AccountChanged(BankAndCash account)
        {
            voucherHeader.AccountName = account?.BankAccName ?? string.Empty;
            voucherHeader.IsBank = account?.IsBank ?? true;
            voucherHeader.CurrencyId = account?.CurrencyId ?? company.MainCurrencyId;
            voucherHeader.CurrencyName = account?.CurrencyName ?? string.Empty;
            // With no account, DecimalPlaces takes the company's own decimal places.
            voucherHeader.DecimalPlaces = account?.DecimalPlaces ?? (byte)company.DecimalPlaces;
        }

        public void SupplierChosen(SupplierDTO supplierDto)
        {
            voucherHeader.PartnerName = supplierDto.SupplierName;
        }

        public bool PartnerUsesFxCurrency()
        {
            // True when the voucher's currency differs from the company's main currency.
            return company.MainCurrencyId != voucherHeader.CurrencyId;
        }

        public void SetActiveTab(string selectedTab)
        {
            activeTab = selectedTab;
        }

        /// <summary>
        /// On an edit page this leaves edit mode and restores the snapshot; on a new page it
        /// navigates back, using an empty path when BackLink is null.
        /// </summary>
        public void Discard()
        {
            if (IsEditPage)
            {
                isEditing = false;
                ResetVoucher();
                return;
            }
            NavigationManager.NavigateTo(BackLink ?? "");
        }

        public async Task SaveWraper()
        {
            await Save();
        }

        /// <summary>
        /// With IsPosting false, errors become toasts and are swallowed; with IsPosting true they
        /// are rethrown so the calling action stops.
        /// </summary>
        public async Task Save(bool IsPosting = false)
        {
            try
            {
                // Commits any open grid cell edit before the snapshot and the checks.
                await EndEdit();
                // The snapshot is taken before validation, so after a rejected save Discard
                // restores these edited values.
                CloneVoucher();
                if (voucherHeader.AccountId == null)
                    throw new ApplicationException("Please select an account");
                if (string.IsNullOrEmpty(voucherHeader.VoucherDescription))
                    throw new ApplicationException("Please add a description");

                if (!IsEditPage)
                {
                    var created = await OnSave(voucherHeader);
                    voucherHeader.Id = created.Id;
                    // When posting, the caller handles navigation: Approve and Pay navigate to the
                    // new voucher's page themselves.
                    if (!IsPosting)
                        NavigationManager.NavigateTo($"{BackLink}/{created.Id}");
                }
                else
                {
                    await DisbursementService.UpdateDisbursment(voucherHeader);
                }
                isEditing = false;
            }
            catch (ApplicationException ex)
            {
                if (IsPosting)
                    throw;
                // The exception message is used as a dictionary key to show a translated warning.
                toastService.ShowWarning(DictionaryExtension.GetValueOrDefault(langDictionary, ex.Message));
            }
            catch (HttpRequestException)
            {
                if (IsPosting)
                    throw;
            }
            catch (Exception)
            {
                if (IsPosting)
                    throw;
            }
        }

        public async Task Reverse()
        {
            try
            {
                // Leaves edit mode first; on a new page this call navigates back.
                Discard();
                // The reversal returns a new voucher, whose Id becomes the navigation target after
                // the payment is undone for the route Id.
                var response = await JournalVoucherService.ReverseVoucher(voucherHeader.Id);
                await PaymentService.UndoPayment(Id);
                NavigationManager.NavigateTo($"/{BackLink}/{response.Id}");
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(ex.Message);
            }
            catch (HttpRequestException)
            {
            }
        }

        public async Task Approve()
        {
            try
            {
                // Unsaved edits are saved first; a failed save throws and skips approval.
                if (isEditing)
                    await Save(true);
                if (voucherHeader.AccountId == null)
                    throw new ApplicationException("Please select an account");
                // For example, an Amount of 0 is rejected here before the server is called.
                if (voucherHeader.Amount <= 0)
                    throw new ApplicationException("Amount has to be greater than zero");

                await DisbursementService.ApproveDisbursment(voucherHeader.Id);
                // After the server approves, the status is set locally to 5, named Approved, and
                // the snapshot is refreshed.
                voucherHeader.StatusId = 5;
                voucherHeader.StatusName = "Approved";
                CloneVoucher();
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(DictionaryExtension.GetValueOrDefault(langDictionary, ex.Message));
            }
            catch (HttpRequestException)
            {
            }
            // Runs even after a caught error, so a new voucher that Save already created still
            // moves to its own page.
            if (!IsEditPage && voucherHeader.Id != 0)
                NavigationManager.NavigateTo($"/{BackLink}/{voucherHeader.Id}");
        }

        public async Task Post()
        {
            try
            {
                if (isEditing)
                    await Save(true);
                // PostFunc returns the voucher, which replaces the working copy; only StatusName
                // is then set locally.
                voucherHeader = await PostFunc(voucherHeader);
                voucherHeader.StatusName = "Posted";
                CloneVoucher();
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(DictionaryExtension.GetValueOrDefault(langDictionary, ex.Message));
            }
            catch (HttpRequestException)
            {
            }
        }

        public async Task UnPost()
        {
            try
            {
                if (isEditing)
                    await Save(true);
                // The status id comes from the server's result, while the name is set to Approved
                // and the view returns to the Lines tab.
                var result = await JournalVoucherService.UnPostVoucher(voucherHeader.Id);
                voucherHeader.StatusId = result.StatusId;
                voucherHeader.StatusName = "Approved";
                activeTab = "Lines";
                CloneVoucher();
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(ex.Message);
            }
            catch (HttpRequestException)
            {
            }
        }

        public async Task Delete()
        {
            try
            {
                // Deletes by the route Id, not voucherHeader.Id, then marks the voucher locally
                // with status 0, named Deleted.
                await JournalVoucherService.DeleteVoucher(Id, null);
                voucherHeader.StatusId = 0;
                voucherHeader.StatusName = "Deleted";
                CloneVoucher();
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
        /// Unlike Approve, Post and UnPost, Pay saves whether or not the user is editing.
        /// </summary>
        public async Task Pay()
        {
            try
            {
                // Save is called with IsPosting, so a failed save ends the payment here.
                await Save(true);
                await DisbursementService.PayDisbursment(voucherHeader.Id);
                voucherHeader.IsPaid = true;
                CloneVoucher();
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(DictionaryExtension.GetValueOrDefault(langDictionary, ex.Message));
            }
            catch (HttpRequestException)
            {
            }
            catch (Exception ex)
            {
                // Any other failure, including one rethrown by Save, is shown as an error toast
                // with its raw message.
                toastService.ShowError(ex.Message);
            }
            if (!IsEditPage && voucherHeader.Id != 0)
                NavigationManager.NavigateTo($"{BackLink}/{voucherHeader.Id}");
        }

        /// <summary>
        /// Sends the items to the server and appends only the items it returns to VoucherItems; on
        /// failure nothing is added.
        /// </summary>
        public async Task ValidateDetails(IEnumerable<PartnerItem> partnerItems)
        {
            try
            {
                var validItems = await DisbursementService.ValidateItems(partnerItems);
                voucherHeader.VoucherItems.AddRange(validItems);
            }
            catch (ApplicationException ex)
            {
                toastService.ShowWarning(ex.Message);
            }
            catch (HttpRequestException)
            {
            }
        }

        public void HandleCostCenterSelected(CostCenterView costCenter)
        {
            voucherHeader.CostCentreName = costCenter?.CostCentreName ?? string.Empty;
        }

        /// <summary>
        /// Any exception from the grid is ignored, so Save goes on even when ending the edit fails.
        /// </summary>
        public async Task EndEdit()
        {
            try
            {
                await LineGrid.EndEditAsync();
            }
            catch (Exception)
            {
            }
        }

        public void AddPartnerClickedHandler(byte? PartnerTypeId)
        {
            if (AddPartnerDialog != null)
                AddPartnerDialog.Show(PartnerTypeId);
        }

        /// <summary>
        /// Puts the first selected cell straight into edit mode: its column index is turned into a
        /// field name, which EditCellAsync needs.
        /// </summary>
        public async Task CellSelectHandler(CellSelectEventArgs<PartnerItem> args)
        {
            var TreeGrid = LineGrid;
            if (TreeGrid == null)
                return;
            var selectedCells = await TreeGrid.GetSelectedRowCellIndexesAsync();
            int CurrentEditRowIndex = selectedCells[0].Item1;
            int CurrentEditCellIndex = selectedCells[0].Item2;
            var fields = await TreeGrid.GetColumnFieldNamesAsync();
            await TreeGrid.EditCellAsync(CurrentEditRowIndex, fields[CurrentEditCellIndex]);
        }

        /// <summary>
        /// Division holds the name of the division field to show: DivisionName2 for right-to-left
        /// languages, DivisionName otherwise.
        /// </summary>
        public void SetDivBasedOnLang()
        {
            if (_languageHelper.IsRTL)
            {
                Division = "DivisionName2";
                return;
            }
            Division = "DivisionName";
        }
    }
}  
