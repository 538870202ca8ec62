/*
 * Backs a Blazor voucher page: it loads a voucher header or starts a draft, splits its items into
 * per-tab grid lists, recalculates amounts when discount or tax settings change, and saves, posts,
 * receives, reverses, returns, pays or deletes it through injected services and parent-supplied
 * delegates. OnInitializedAsync loads the dictionary, cost centers, company settings and list
 * count. OnParametersSetAsync then fetches the header and payments once per Id, snapshots it with
 * CloneVoucher and calls SplitVoucherItems. The four item lists and voucherHeader.VoucherItems
 * hold the same lines: EndEdit rebuilds VoucherItems from the lists, and SplitVoucherItems
 * rebuilds the lists from VoucherItems, so actions that read or change items call EndEdit first.
 * TempCopyOfHeader is the snapshot Discard restores, and TempStoreOfVoucherCostCenters is the
 * working copy edited in the cost-center modal.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EldeLin.Application.Shared.Helpers;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class AdvancedVouhcerBase : ComponentBase
    {
        [Inject] public SharedAuthService sharedAuthService { get; set; }
        [Inject] public CostCenterSevice CostCenterSevice { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public PaymentService PaymentService { get; set; }
        [Inject] public JournalVoucherService JournalVoucherService { get; set; }
        [Inject] public AdvancedVoucherService AdvancedVoucherService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Inject] public LanguageHelper LanguageHelper { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }

        [Parameter] public int Id { get; set; }
        [Parameter] public bool CheckpaymentTerms { get; set; } = true;
        [Parameter] public bool IsPurchase { get; set; } = true;
        [Parameter] public RenderFragment<int> text { get; set; }
        [Parameter] public RenderFragment<BillHeader> PartnerSelection { get; set; }

        /// <summary>
        /// Delegates supplied by the parent page; this base class calls them instead of a fixed
        /// service, so the same page logic serves several voucher kinds.
        /// </summary>
        [Parameter] public Func<int, Task<BillHeader>> GetVoucher { get; set; }
        [Parameter] public Func<int, Task<IEnumerable<VoucherCode>>> GetPayments { get; set; }
        [Parameter] public Func<Task<ListCount>> GetListCount { get; set; }
        [Parameter] public Func<BillHeader, Task<BillHeader>> UpdateHeader { get; set; }
        [Parameter] public Func<BillHeader, Task<BillHeader>> CreateHeader { get; set; }
        [Parameter] public EventCallback<BillHeader> DeleteHeader { get; set; }
        [Parameter] public Func<PaymentRequestDto, Task<BillHeader>> PayHeader { get; set; }
        [Parameter] public Func<BillHeader, List<VoucherDetail>> GetDetails { get; set; }
        [Parameter] public EventCallback<(BillHeader Header, ComanySettings company)> AfterFetching { get; set; }

        [Parameter] public bool IsEditPage { get; set; }
        [Parameter] public string VoucherName { get; set; }
        [Parameter] public string BackLink { get; set; }
        [Parameter] public string PaymentLink { get; set; }
        [Parameter] public bool AllowImporting { get; set; } = false;
        [Parameter] public string GetVouchersToImportRoute { get; set; }
        [Parameter] public byte DocumentTypeId { get; set; }
        [Parameter] public byte? DocumentBranchId { get; set; }
        [Parameter] public string PrintUrl { get; set; }
        [Parameter] public string PrintUrl2 { get; set; }
        [Parameter] public string ScreenCode { get; set; }

        /// <summary>
        /// A new voucher starts as a draft with status 1, branch 1 and a due date of now in UTC;
        /// OnParametersSetAsync overrides the branch when DocumentBranchId is given, and replaces
        /// the whole header on an edit page.
        /// </summary>
        public BillHeader voucherHeader { get; set; } = new BillHeader
        {
            DocumentBranchId = 1,
            StatusName = "Draft",
            StatusId = 1,
            DueDate = DateTime.UtcNow
        };

        public Voucher SelectedVoucher { get; set; }
        public bool ShowImportsModal { get; set; } = false;

        public ComanySettings company { get; set; }
        public ListCount listCount { get; set; }
        public IEnumerable<CostCenterView> costCenters { get; set; }

        public List<Voucher> SelectedVouchers { get; set; } = new List<Voucher>();

        public IEnumerable<VoucherCode> Payments { get; set; } = new List<VoucherCode>();

        /// <summary>
        /// Id seen by the last OnParametersSetAsync run; a repeat parameter set with the same Id
        /// returns early and keeps unsaved edits.
        /// </summary>
        public int? prevId { get; set; }

        public bool isEditing { get; set; }

        /// <summary>
        /// Snapshot taken by CloneVoucher after loading and before each save; ResetVoucher restores
        /// it, so Discard returns to the last loaded or saved state.
        /// </summary>
        public BillHeader TempCopyOfHeader { get; set; }

        public SfGrid<VoucherItem> VoucherItemsGrid { get; set; }
        public SfGrid<VoucherItem> AssetGrid { get; set; }
        public SfGrid<VoucherItem> ServiceGrid { get; set; }
        public SfGrid<VoucherDetail> DetailsGrid { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }
        public Dictionary<string, string> LangDictionary { get; set; }
        public int index { get; set; }
        public string ValidationMessage { get; set; }
        public bool ShowValidationMessage { get; set; }
        public bool ShowPaymentModal { get; set; } = false;
        public bool ShowCostCenterModal { get; set; }
        public CostCenterView SelectedCostCenter { get; set; }
        /// <summary>
        /// Working copy edited in the cost-center modal; it only reaches the header through
        /// HandleCostCenterByLineConfirmed, and HandleCostCenterByLineDiscarded reloads it from the
        /// header.
        /// </summary>
        public List<VoucherCostCenter> TempStoreOfVoucherCostCenters { get; set; } = new List<VoucherCostCenter>();

        public bool ShowPaymentConfirmationMessage { get; set; }
        public string PaymentConfirmationMessage { get; set; }

        public SfComboBox<int?, Voucher> ImportComboBox { get; set; }

        public string Rtl
        {
            get
            {
                if (LanguageHelper.IsRTL) return "rtl";
                return "";
            }
        }

        public string PaymentButtonText
        {
            get
            {
                // Document types 8 and 24 get "Pay"; every other type gets "Receive Payment".
                if (voucherHeader.DocumentTypeId == 8 || voucherHeader.DocumentTypeId == 24)
                    return "Pay";
                return "Receive Payment";
            }
        }

        public string activeTab { get; set; } = "Expense Lines";
        public List<string> Tabs { get; set; } = new List<string>
    {
        "Expense Lines",
        "Asset Lines",
        "Service Lines"
    };

        public List<VoucherItem> ExpenseLines { get; set; } = new List<VoucherItem>();
        public List<VoucherItem> AssetLines { get; set; } = new List<VoucherItem>();
        public List<VoucherItem> ServiceLines { get; set; } = new List<VoucherItem>();
        public List<VoucherItem> StockLines { get; set; } = new List<VoucherItem>();
        public bool Render { get; set; } = false;
        public bool IsVoucherCompVisible { get; set; }
        /// <summary>
        /// Read by ShouldRender; ReturnVoucher sets it to false while it rebuilds the header and
        /// sets it back afterwards.
        /// </summary>
        public bool shouldRender { get; set; } = true;
        public bool HoveringOverEye { get; set; }
        public int SelectedVoucherId { get; set; }

        /// <summary>
        /// Server-side counts shown by GetCount for non-native branches; they are only fetched on
        /// an edit page, so a new voucher shows zero.
        /// </summary>
        public int ServicesFromInventoryCount { get; set; }
        public int AdditionalCostFromInventoryCount { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // The four loads are started together and awaited at the end, so they run alongside
            // the two count requests. Blazor awaits this method before OnParametersSetAsync, so
            // company is already set when that method reads VATApplicable.
            var dc = dictionaryService.GetDictionary(222);
            var CC = CostCenterSevice.GetCostCenters();
            var CS = sharedAuthService.GetActiveCompanySettings();
            var LC = GetListCount();

            if (IsEditPage)
            {
                var res = await httpClientHelper.Get<int>($"api/AdvancedVoucher/{Id}/StockServiceDetails?Count=true", true);
                ServicesFromInventoryCount = res;
                res = await httpClientHelper.Get<int>($"api/AdvancedVoucher/{Id}/AdditionalCost?Count=true", true);
                AdditionalCostFromInventoryCount = res;
            }


            listCount = await LC;
            LangDictionary = await dc;
            costCenters = await CC;
            company = await CS;
        }

        protected override async Task OnParametersSetAsync()
        {

            // Runs only when Id changes, so a parent re-render that passes the same parameters
            // does not refetch and overwrite edits.
            if (prevId == Id)
                return;

            prevId = Id;

            // A new voucher opens in edit mode; an existing one opens read-only.
            isEditing = !IsEditPage;

            if (!IsEditPage)
            {
                voucherHeader.TaxApplicable = company.VATApplicable;
                voucherHeader.DocumentTypeId = DocumentTypeId;
                voucherHeader.DocumentBranchId = DocumentBranchId ?? voucherHeader.DocumentBranchId;
            }
            else
            {
                var bill = GetVoucher(Id);
                var PAYS = GetPayments(Id);
                // Position of this voucher in the listed ids, or -1 when the id is not in the
                // list.
                index = listCount.ints.FindIndex(x => x == Id);
                voucherHeader = await bill;
                Payments = await PAYS;
            }

            SetTabs();


            AfterFetching.InvokeAsync((voucherHeader, company));

            // The snapshot is taken after the header is fetched, so Discard restores the loaded
            // state; the lists are then split from the fetched items, and Render is set only after
            // all this.
            CloneVoucher();
            SplitVoucherItems();
            Render = true;
        }

        protected override bool ShouldRender()
        {
            // Returning false suppresses re-rendering; ReturnVoucher uses this while it rebuilds
            // the header.
            return shouldRender;
        }

        public void DuplicateVoucher()
        {
            // The clone keeps lines and amounts but resets the reference, status, amount paid and
            // payments, then the page moves to the new-voucher route.
            voucherHeader = voucherHeader.Clone();
            voucherHeader.VoucherReference = string.Empty;
            voucherHeader.StatusId = 1;
            voucherHeader.StatusName = "Draft";
            voucherHeader.AmountPaid = 0;
            Payments = new List<VoucherCode>();

            NavigationManager.NavigateTo($"{BackLink}/new");
        }


        public async Task ReturnVoucher()
        {
            try
            {
                shouldRender = false;

                // Snapshot first, so the catch branch's Discard can restore the header on an edit
                // page if the create call fails.
                CloneVoucher();
                var origCode = voucherHeader.VoucherCode;
                voucherHeader = voucherHeader.Clone();
                voucherHeader.VoucherReference = origCode;
                voucherHeader.StatusId = 1;
                voucherHeader.StatusName = "Draft";
                voucherHeader.AmountPaid = 0;
                // A return copies the lines, keeps the original code as its reference, and takes
                // type 23 when this page's DocumentTypeId is 8 and type 24 otherwise; the link
                // below follows the same choice.
                voucherHeader.DocumentTypeId = DocumentTypeId == 8 ? (byte)23 : (byte)24;
                voucherHeader.ReverseDetails();
                Payments = new List<VoucherCode>();

                var result = await AdvancedVoucherService.CreateBill(voucherHeader);

                var link = DocumentTypeId == 8 ? "BillReturns" : "InvoiceReturns";

                NavigationManager.NavigateTo($"{link}/{result.Id}");
            }
            catch (Exception)
            {
                await Discard();
            }

            shouldRender = true;
        }

        public void SetTabs()
        {
            // Branch 1 shows expense, asset and service tabs; 2 and 4 show stock, service and
            // additional-cost tabs; 3 and 5 show assets only; 6 shows additional cost only. Any
            // other branch keeps the current Tabs.
            switch (voucherHeader.DocumentBranchId)
            {
                case 1:
                    Tabs = new List<string>
                {
                    "Expense Lines",
                    "Asset Lines",
                    "Service Lines"
                };
                    break;
                case 2:
                case 4:
                    Tabs = new List<string>
                {
                    "Stock Lines",
                    "Service Lines",
                    "Additional Cost Lines"
                };
                    break;
                case 3:
                case 5:
                    Tabs = new List<string>
                {
                    "Asset Lines",
                };
                    break;
                case 6://Additional Cost
                    Tabs = new List<string>
                {
                    "Add.cost Lines",
                };
                    break;
                default:
                    break;
            }

            SetActiveTab();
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
        /// Copies the chosen currency's name, decimal places, id and rate onto the header, then
        /// refreshes the visible grid so its rows render again.
        /// </summary>
        public async Task CurrencyChanged(Currencies selectedCurrency)
        {
            voucherHeader.CurrencyName = selectedCurrency.CurrencyName;
            voucherHeader.DecimalPlaces = selectedCurrency.DecimalPlaces;
            voucherHeader.CurrencyId = selectedCurrency.Id;
            voucherHeader.Rate = selectedCurrency.Rate;

            var ActiveGrid = GetActiveGrid();

            if (ActiveGrid != null)
                await ActiveGrid.Refresh();
        }

        public bool PartnerUsesFxCurrency()
        {
            // True when the header currency differs from the company's main currency.
            return company.MainCurrencyId != voucherHeader.CurrencyId;
        }

        public async Task SetActiveTab(string selectedTab)
        {
            // Pending grid edits are committed into VoucherItems before the tab switches, because
            // GetActiveGrid returns a different grid afterwards.
            await EndEdit();
            activeTab = selectedTab;
        }

        public async Task Discard()
        {
            // On an edit page the header is reset to the snapshot and the lists are split again,
            // so grid rows match the restored items; on a new page there is nothing to restore, so
            // it navigates back.
            if (IsEditPage)
            {
                isEditing = false;
                ResetVoucher();
                SplitVoucherItems();
                await RefreshActiveGrid();
            }
            else
            {
                NavigationManager.NavigateTo($"{BackLink}");
            }

            StateHasChanged();
        }

        public async Task SaveWraper()
        {
            await Save();
        }

        public async Task Save(bool IsPosting = false)
        {
            // Commits grid edits and rebuilds VoucherItems before validating, so lines still being
            // edited are saved.
            await EndEdit();
            try
            {

                CloneVoucher();

                // Rebuilds VoucherDetails through the GetDetails delegate; details with no account
                // stop the save with a translated message.
                GetVoucherDetails();


                if (voucherHeader.VoucherDetails != null && voucherHeader.VoucherDetails.Any(v => v.AccountId == null))
                    throw new ApplicationException(LangDictionary.GetValueOrDefault("One or More Asset Accounts are Missing"));


                // A new voucher is created and takes the returned id; it navigates to the saved
                // voucher unless a posting call is in progress, in which case the caller
                // navigates.
                if (!IsEditPage)
                {
                    var bill = await CreateHeader(voucherHeader);
                    voucherHeader.Id = bill.Id;
                    if (!IsPosting)
                        NavigationManager.NavigateTo($"{BackLink}/{bill.Id}");
                }
                else
                {
                    await UpdateHeader(voucherHeader);
                }

                isEditing = false;

                StateHasChanged();

                shouldRender = true;
            }
            catch (ApplicationException e)
            {
                // When called from Post, Receive or UnPost, errors are rethrown so the caller can
                // stop; otherwise application errors become a toast and other errors are dropped
                // without a message.
                if (IsPosting) throw;
                // The exception message is used as a dictionary key. A message that is not a key
                // is shown as it is.
                toastService.ShowError(LangDictionary.GetValueOrDefault(e.Message, e.Message));
            }
            catch (Exception)
            {
                if (IsPosting) throw;
            }
        }

        public async Task Post()
        {
            try
            {
                // Unsaved edits are saved first so the server posts the current lines; a failed
                // save throws and skips posting.
                if (isEditing) await Save(true);

                // A partner is required unless ExtendedDocumentTypeId is 44.
                if (voucherHeader.PartnerId is null && voucherHeader.ExtendedDocumentTypeId != 44)
                    throw new ApplicationException("Please Select a Partner");

                // Only the server-computed total and voucher code are copied back; status is set
                // locally to 2, "Posted".
                var result = await AdvancedVoucherService.PostVoucher(voucherHeader.Id);
                voucherHeader.Total = result.Total;
                voucherHeader.StatusId = 2;
                voucherHeader.StatusName = "Posted";
                voucherHeader.VoucherCode = result.VoucherCode;
            }
            catch (ApplicationException e)
            {
                toastService.ShowError(LangDictionary.GetValueOrDefault(e.Message, e.Message));
            }
            catch (Exception e)
            {
                toastService.ShowError(e.Message);
            }

            // On a new-voucher page this navigates once the voucher has an id, whether or not
            // posting succeeded.
            if (!IsEditPage && voucherHeader.Id != 0)
                NavigationManager.NavigateTo($"/{BackLink}/{voucherHeader.Id}");
        }

        public async Task Receive()
        {
            try
            {
                if (isEditing) await Save(true);

                // Saves pending edits the same way Post does, then marks the header received and
                // takes the server's voucher reference.
                var result = await AdvancedVoucherService.ReceieveVoucher(voucherHeader.Id);
                voucherHeader.IsReceived = true;
                voucherHeader.VoucherReference = result.VoucherReference;
            }
            catch (ApplicationException e)
            {
                toastService.ShowError(LangDictionary.GetValueOrDefault(e.Message, e.Message));
            }
            catch (Exception e)
            {
                toastService.ShowError(e.Message);
            }

            if (!IsEditPage && voucherHeader.Id != 0)
                NavigationManager.NavigateTo($"/{BackLink}/{voucherHeader.Id}");
        }

        public async Task UnPost()
        {
            try
            {
                if (isEditing) await Save(true);
                // Any failure is caught with no message, leaving the header unchanged; on success
                // the server status is taken and the amount paid resets to zero.
                var result = await JournalVoucherService.UnPostVoucher(voucherHeader.Id);
                voucherHeader.StatusId = result.StatusId;
                voucherHeader.AmountPaid = 0;
            }
            catch (Exception)
            {

            }
        }


        public async Task Delete()
        {
            try
            {
                // On success the header is marked with status 0 and the name "Deleted"; a failed
                // call leaves it unchanged.
                await JournalVoucherService.DeleteVoucher(voucherHeader.Id, null);
                voucherHeader.StatusId = 0;
                voucherHeader.StatusName = "Deleted";
            }
            catch (Exception)
            {

            }
        }

        public async Task Reverse()
        {
            try
            {
                // Discard runs first, so unsaved edits are dropped on an edit page before the
                // reversal is requested; the page then opens the reversing voucher.
                await Discard();
                var result = await JournalVoucherService.ReverseVoucher(voucherHeader.Id);
                NavigationManager.NavigateTo($"/{BackLink}/{result.Id}");
            }
            catch (ApplicationException e)
            {
                toastService.ShowWarning(e.Message);
            }
            catch (HttpRequestException)
            {
            }
        }


        public void HandlePayClicked()
        {
            ShowPaymentModal = true;
        }

        public async Task Pay(PaymentRequestDto paymentRequestDto)
        {
            try
            {
                // The request is tied to this header before the delegate runs; afterwards status
                // and amount paid come from the result and the payment list is reloaded from
                // PaymentService.
                paymentRequestDto.VoucherHeaderId = voucherHeader.Id;

                var result = await PayHeader(paymentRequestDto);

                voucherHeader.StatusId = result.StatusId;
                voucherHeader.StatusName = result.StatusName;
                voucherHeader.AmountPaid = result.AmountPaid;

                Payments = await PaymentService.GetBillPayments(voucherHeader.Id);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void HandleCostCenterSelected(CostCenterView costCenter)
        {
            // Choosing a single cost center turns off per-line allocation and clears the per-line
            // list; a null choice leaves an empty name.
            voucherHeader.CostCentreName = costCenter?.CostCentreName ?? string.Empty;
            voucherHeader.CostCenterByLine = false;
            voucherHeader.VoucherCostCenters.Clear();
        }

        public void HandleShowCostCenterModal()
        {
            ShowCostCenterModal = true;
        }

        public void HandleCostCenterByLineSelected(CostCenterView costCenter)
        {
            SelectedCostCenter = costCenter;
        }

        public void HandleCostCenterByLineAdded()
        {
            // Each cost center appears at most once in the working list; a new entry starts at 0
            // percent.
            if (TempStoreOfVoucherCostCenters.Any(C => C.CostCenterId == SelectedCostCenter.Id))
                return;

            TempStoreOfVoucherCostCenters.Add(new VoucherCostCenter()
            {
                CostCenterId = SelectedCostCenter.Id,
                CostCenterName = SelectedCostCenter.CostCentreName,
                Percentage = 0m
            });

            SelectedCostCenter = null;
        }

        public void CostCenterPercentChanged(VoucherCostCenter costCenter)
        {
            // Keeps this entry within 0 to 100 and within what the other entries leave. Example:
            // if the others total 70 and 50 is entered, it becomes 30.
            var totalPercent = TempStoreOfVoucherCostCenters
                                    .Where(c => c.CostCenterId != costCenter.CostCenterId)
                                    .Sum(C => C.Percentage);

            if (costCenter.Percentage > 100)
                costCenter.Percentage = 100;

            if (costCenter.Percentage < 0)
                costCenter.Percentage = 0;

            if ((totalPercent + costCenter.Percentage) > 100)
                costCenter.Percentage = 100 - totalPercent;

        }

        public void RemoveCostCenter(VoucherCostCenter costCenter)
        {
            TempStoreOfVoucherCostCenters
                    .Remove(costCenter);
        }

        public void HandleCostCenterByLineConfirmed()
        {
            voucherHeader.CostCentreId = null;
            voucherHeader.CostCentreName = string.Empty;
            voucherHeader.CostCenterByLine = true;

            // Clones are stored, so later edits in the modal do not change the header until the
            // next confirm; an empty list turns per-line allocation back off.
            voucherHeader.VoucherCostCenters = TempStoreOfVoucherCostCenters.Select(VC => VC.Clone()).ToList();

            if (TempStoreOfVoucherCostCenters.Count == 0)
                voucherHeader.CostCenterByLine = false;

            ShowCostCenterModal = false;
        }

        public void RemoveCostCenterByLine(int Id)
        {
            var costcenter = voucherHeader.VoucherCostCenters.FirstOrDefault(V => V.CostCenterId == Id);

            if (costcenter == null)
                return;

            voucherHeader.VoucherCostCenters.Remove(costcenter);
            // The working copy is rebuilt from the header so the modal shows the removal; removing
            // the last entry turns per-line allocation off.
            TempStoreOfVoucherCostCenters = voucherHeader.VoucherCostCenters.Select(Vc => Vc.Clone()).ToList();

            if (voucherHeader.VoucherCostCenters.Count == 0)
                voucherHeader.CostCenterByLine = false;
        }


        public void HandleCostCenterByLineDiscarded()
        {
            TempStoreOfVoucherCostCenters = voucherHeader.VoucherCostCenters.Select(Vc => Vc.Clone()).ToList();
        }



        public void selectVoucher(Voucher voucher, SelectEventArgs<Voucher> e)
        {
            // While HoveringOverEye is set, the combo selection is cancelled; a voucher already in
            // SelectedVouchers is ignored and leaves SelectedVoucher as it was.
            if (HoveringOverEye)
            {
                e.Cancel = true;
                return;
            }

            if (SelectedVouchers.Any(v => v.Id == voucher.Id))
                return;

            SelectedVoucher = voucher;
        }

        public async Task AddVoucher()
        {
            SelectedVouchers.Add(SelectedVoucher);

            SelectedVoucher = null;

            // Clears the combo box so the next voucher can be picked.
            await ImportComboBox.ClearAsync();
        }

        public async Task ImportVouchers()
        {
            // The header reference becomes the comma-joined codes of the chosen vouchers.
            var refs = GetRefences();
            voucherHeader.VoucherReference = refs;

            var Ids = SelectedVouchers.Select(v => v.Id).ToList();

            var vouchers = await JournalVoucherService.GetItemsBatch(Ids);

            // Each imported item's Id is set to 0, so a save treats it as a new line on this
            // voucher rather than the source voucher's line. The imported items replace all
            // existing ones.
            foreach (var item in vouchers)
                item.Id = 0;

            voucherHeader.VoucherItems = vouchers.ToList();

            SplitVoucherItems();

            ShowImportsModal = false;
        }



        /// <summary>
        /// Joins codes with commas and no trailing comma: codes A, B and C give "A,B,C"; an empty
        /// selection gives "".
        /// </summary>
        public string GetRefences()
        {
            var refs = "";

            foreach (var (voucher, i) in SelectedVouchers.Select((voucher, i) => (voucher, i)))
            {
                if (i == (SelectedVouchers.Count - 1))
                    refs += voucher.VoucherCode;
                else
                    refs = refs + voucher.VoucherCode + ",";
            }

            return refs;
        }

        public void DiscardImportation()
        {
            SelectedVouchers = new List<Voucher>();
        }

        public async Task HandleDiscountTypeChanged()
        {
            // Switching discount mode resets the header percent to 0 and pushes that 0 to every
            // line, so no discount from the old mode remains.
            voucherHeader.DiscountByLine = !voucherHeader.DiscountByLine;
            voucherHeader.DiscountPercent = 0;
            await HandleDiscountByVoucherApplied(new Microsoft.AspNetCore.Components.ChangeEventArgs());
            var ActiveGrid = GetActiveGrid();
            if (ActiveGrid != null)
                await ActiveGrid.Refresh();
        }

        public async Task HandleDiscountByVoucherApplied(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {

            // Clamps the header percent to 0 to 100: 120 becomes 100 and -5 becomes 0.
            voucherHeader.DiscountPercent = voucherHeader.DiscountPercent <= 100 ? voucherHeader.DiscountPercent : 100;
            voucherHeader.DiscountPercent = voucherHeader.DiscountPercent > 0 ? voucherHeader.DiscountPercent : 0;

            // Grid edits are committed first so the loop covers every current line; each line
            // takes the header percent and is recalculated.
            await EndEdit();
            foreach (var item in voucherHeader.VoucherItems)
            {
                item.DiscountPercent = voucherHeader.DiscountPercent;
                CalculatePrice(item);
            }

            await RefreshActiveGrid();
        }

        /// <summary>
        /// Computes a line in order: gross, less discount, less tax when tax-inclusive, then cost
        /// per unit. Example: cost 50, qty 2, 10 percent discount gives 90; exclusive tax at 15
        /// percent gives tax 13.5, amount 90 and landing cost 45. Inclusive tax gives 90*15/115 ≈
        /// 11.74 tax, amount ≈ 78.26 and landing cost ≈ 39.13.
        /// </summary>
        public void CalculatePrice(VoucherItem item)
        {
            var defaultPercentage = IsPurchase ? company.PurchaseTax : company.SalesTax;

            item.Amount = item.UnitCost * item.Qty;

            item.DiscountAmount = item.DiscountPercent / 100 * item.Amount;
            item.Amount -= (double)item.DiscountAmount;

            if (voucherHeader.TaxApplicable)
            {

                // Type 3 lines use their own tax percentage; every other type uses the company
                // purchase tax on purchase pages and the sales tax otherwise.
                if (item.VouhcreItemTypeId == 3)
                    item.TaxAmount = voucherHeader.TaxInclusive ?
                    (item.Amount * (double)item.TaxPercentage / (double)(item.TaxPercentage + 100)) :
                    item.Amount * (double)(item.TaxPercentage / 100);
                else
                    item.TaxAmount = voucherHeader.TaxInclusive ?
                    (item.Amount * (double)defaultPercentage / (double)(defaultPercentage + 100)) :
                    item.Amount * (double)(defaultPercentage / 100);

            }

            // When tax does not apply, the last computed TaxAmount is not updated above, but the
            // amount is only reduced in inclusive mode.
            item.Amount = item.Amount - (voucherHeader.TaxInclusive ? item.TaxAmount : 0);

            item.LandingCost = item.Amount / item.Qty;
        }


        public bool ShowAssetChildModal { get; set; }


        public VoucherItem voucherItem { get; set; }
        public void AssetChildMoreOptionClickHandler(VoucherItem item)
        {
            ShowAssetChildModal = true;
            voucherItem = item;
        }

        public async Task AssetChildClickedHandler(AssetView asset)
        {
            // Fills the row that opened the modal from the chosen asset as type 6, which
            // SplitVoucherItems places on the asset tab. The line takes the header discount unless
            // discounts are set per line.
            if (voucherItem == null) return;

            voucherItem.ProductId = asset.Id;
            voucherItem.VouhcreItemTypeId = 6;
            voucherItem.ProductName = asset.AssetName;
            voucherItem.Description = asset.AssetName;
            voucherItem.AccountId = asset.AccountId;
            voucherItem.AccountCode = asset.AccountCode;
            voucherItem.AccountName = asset.AccountName;
            voucherItem.UnitCost = asset.PurchaseValue ?? 0;
            voucherItem.Qty = asset.Qty;
            voucherItem.TaxPercentage = asset.SalesTax;
            voucherItem.DiscountPercent = voucherHeader.DiscountByLine ? 0 : voucherHeader.DiscountPercent;

            CalculatePrice(voucherItem);

            // The recalculated row is pushed into the grid by TempKey, the edit is closed, and the
            // Qty cell is reopened so the user can adjust quantity next.
            await AssetGrid.SetRowDataAsync(voucherItem.TempKey, voucherItem);
            await AssetGrid.EndEditAsync();

            var rowId = await AssetGrid.GetRowIndexByPrimaryKeyAsync(voucherItem.TempKey);
            await AssetGrid.EditCellAsync(rowId, "Qty");
        }

        public async Task TaxApplicabilityChanged(bool value)
        {

            voucherHeader.TaxApplicable = value;
            await EndEdit();

            // Turning tax off in inclusive mode adds each line's tax back, so the amount becomes
            // the gross figure; turning it on recomputes every line through CalculatePrice.
            if (!value)
            {
                foreach (var item in voucherHeader.VoucherItems)
                {
                    if (voucherHeader.TaxInclusive)
                        item.Amount = item.Amount + item.TaxAmount;
                    item.TaxAmount = 0;
                }
            }
            else
            {
                foreach (var item in voucherHeader.VoucherItems)
                    CalculatePrice(item);
            }

            await RefreshActiveGrid();
        }

        public async Task TaxTypeChanged(bool value)
        {
            await EndEdit();
            // The flag is toggled rather than set from the argument, so this must run once per
            // user change.
            voucherHeader.TaxInclusive = !voucherHeader.TaxInclusive;
            var defaultPerecentage = IsPurchase ? company.PurchaseTax : company.SalesTax;

            if (voucherHeader.TaxInclusive)
            {
                foreach (var item in voucherHeader.VoucherItems)
                {
                    // Moving to inclusive splits tax out of the current amount: amount 100 at 15
                    // percent gives tax 100 - 10000/115 ≈ 13.04 and amount ≈ 86.96.
                    var originalAmount = (double)item.Amount;
                    var percentage = item.VouhcreItemTypeId == 3 ? item.TaxPercentage : defaultPerecentage;
                    item.TaxAmount = item.Amount - ((originalAmount * 100) / (double)(percentage + 100));
                    item.Amount = item.Amount - item.TaxAmount;
                }
            }
            else
            {
                foreach (var item in voucherHeader.VoucherItems)
                {
                    var percentage = item.VouhcreItemTypeId == 3 ? item.TaxPercentage : defaultPerecentage;
                    // Moving to exclusive adds the tax back and recomputes it on the gross: 86.96
                    // + 13.04 = 100, tax 15.
                    item.Amount = item.Amount + item.TaxAmount;
                    item.TaxAmount = item.Amount * (double)(percentage / 100);
                }
            }

            await RefreshActiveGrid();
        }

        public void ShowBill(Voucher voucher)
        {
            SelectedVoucherId = voucher.Id;
            IsVoucherCompVisible = true;
        }

        public async Task HideBill()
        {
            await ImportComboBox.FocusAsync();
        }

        public void GetVoucherDetails()
        {
            // Details are only rebuilt for an unposted voucher in edit mode that has items;
            // otherwise the existing details are kept.
            if (voucherHeader.IsPosted || !isEditing || voucherHeader.VoucherItems.Count == 0 || voucherHeader.VoucherItems == null) return;

            voucherHeader.VoucherDetails = new List<VoucherDetail>();

            var details = GetDetails(voucherHeader);

            voucherHeader.VoucherDetails.AddRange(details);

        }

        public async Task RefreshActiveGrid()
        {
            // Returns without work on tabs that have no grid.
            var ActiveGrid = GetActiveGrid();

            if (ActiveGrid == null) return;

            await ActiveGrid.Refresh();
            await ActiveGrid.Refresh();
        }

        public async Task EndEdit()
        {
            try
            {
                // Grid errors are ignored so the rebuild below still runs.
                var ActiveGrid = GetActiveGrid();

                if (ActiveGrid != null)
                {
                    await ActiveGrid.EndEditAsync();
                    await ActiveGrid.CloseEditAsync();
                }
            }
            catch (Exception)
            {

            }

            // Rebuilds the items from the four lists in the order expense, service, stock, asset.
            // Items of a type the split does not keep are in no list, so they drop out here.
            voucherHeader.VoucherItems = new List<VoucherItem>();
            voucherHeader.VoucherItems.AddRange(ExpenseLines);
            voucherHeader.VoucherItems.AddRange(ServiceLines);
            voucherHeader.VoucherItems.AddRange(StockLines);
            voucherHeader.VoucherItems.AddRange(AssetLines);
        }

        public SfGrid<VoucherItem> GetActiveGrid()
        {
            // Only the expense, asset and service tabs have grids; stock and additional-cost tabs
            // return null, and callers skip grid work.
            if (activeTab == "Expense Lines")
                return VoucherItemsGrid;

            if (activeTab == "Asset Lines")
                return AssetGrid;

            if (activeTab == "Service Lines")
                return ServiceGrid;

            return null;
        }


        public void SplitVoucherItems()
        {
            // Types 3 and 6 both go to the asset list; each call returns a new list, so adding
            // type 6 lines does not change the header's items.
            ExpenseLines = GetVoucherItemsByTypeId(1);
            StockLines = GetVoucherItemsByTypeId(2);
            AssetLines = GetVoucherItemsByTypeId(3);
            AssetLines.AddRange(GetVoucherItemsByTypeId(6));
            ServiceLines = GetVoucherItemsByTypeId(4);

        }


        public List<VoucherItem> GetVoucherItemsByTypeId(byte id)
        {
            return voucherHeader.VoucherItems.Where(V => V.VouhcreItemTypeId == id).ToList() ?? new List<VoucherItem>();
        }


        public int GetCount(string VoucherType)
        {

            // Non-native branches show counts that come from the server or the header, not from
            // the local lists.
            if (!DocumentBranchTypes.IsNative(voucherHeader.DocumentBranchId))
            {
                switch (VoucherType)
                {
                    case "Service Lines":
                        return ServicesFromInventoryCount;
                    case "Stock Lines":
                        return voucherHeader.ExternalDetailsCount;
                    case "Additional Cost Lines":
                        return AdditionalCostFromInventoryCount;
                    default:
                        return 0;
                }
            }

            switch (VoucherType)
            {
                case "Expense Lines":
                    return ExpenseLines.Count;

                case "Asset Lines":
                    return AssetLines.Count;

                case "Service Lines":
                    return ServiceLines.Count;

                case "Stock Lines":
                    return StockLines.Count;

                default:
                    return 0;
            }
        }

        public void SetActiveTab()
        {
            // Non-native tabs open on their first tab. Branch 1 opens the tab of the first line's
            // type and keeps the current tab when there are no lines.
            if (voucherHeader.DocumentBranchId != 1)
            {
                activeTab = Tabs?.FirstOrDefault() ?? string.Empty;
                return;
            }

            var line = voucherHeader.VoucherItems.FirstOrDefault();

            if (line is null) return;

            activeTab = GetVoucherTypeName(line.VouhcreItemTypeId);
        }

        /// <summary>
        /// Maps an item type to its tab name: 3 and 6 both map to the asset tab, and unknown types
        /// give an empty string, which selects no grid.
        /// </summary>
        public string GetVoucherTypeName(int Id)
        {
            switch (Id)
            {
                case 1:
                    return "Expense Lines";

                case 2:
                    return "Stock Lines";

                case 3:
                case 6:
                    return "Asset Lines";

                case 4:
                    return "Service Lines";

                default:
                    return string.Empty;
            }
        }

        public async Task DeleteRecord(VoucherItem item)
        {

            try
            {
                var TreeGrid = GetActiveGrid();

                // The row is found by its TempKey as text; errors, such as no grid on the current
                // tab, are ignored.
                await TreeGrid.DeleteRecordAsync(item.TempKey.ToString(), item);
                await TreeGrid.EndEditAsync();

            }
            catch (Exception)
            {

            }
        }

        public async Task CellSelectHandler(Syncfusion.Blazor.Grids.CellSelectEventArgs<VoucherItem> args)
        {
            try
            {
                var TreeGrid = GetActiveGrid();

                if (TreeGrid is null)
                    return;

                // Takes the first selected cell, turns its column index into a field name and
                // opens that cell for editing; errors such as an empty selection are ignored.
                var cellIndexes = await TreeGrid.GetSelectedRowCellIndexesAsync();
                var CurrentEditRowIndex = cellIndexes[0].Item1;
                var CurrentEditCellIndex = cellIndexes[0].Item2;
                var columns = await TreeGrid.GetColumnFieldNamesAsync();

                await TreeGrid.EditCellAsync(CurrentEditRowIndex, columns[CurrentEditCellIndex]);
            }
            catch (Exception)
            {

            }
        }
    }
}
