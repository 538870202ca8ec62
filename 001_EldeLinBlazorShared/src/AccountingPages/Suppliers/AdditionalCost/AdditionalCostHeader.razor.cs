/*
 * Runs a routed Blazor page that creates, edits, saves, posts, deletes and pays a batch
 * additional-cost document whose detail rows are edited in a Syncfusion grid. OnInitializedAsync
 * loads company settings, the translation dictionary and the cost setups, then
 * OnParametersSetAsync loads or resets Header from the route Id. Edit snapshots Header into
 * TempHeader so Discard can restore it. Save ends grid edits, validates and then updates or
 * creates. Post runs Save(true) so that validation or save failures propagate and stop the posting
 * call. References mirrors the reference numbers in Header.AdditionalCostReferences for the
 * multiselect.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Transaction;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers.AdditionalCost
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/BatchAdditionalCost/new")]
    [Route("/BatchAdditionalCost/{Id:int}")]
    public partial class AdditionalCostHeader : ComponentBase
    {
        [Inject] public IToastService toastService { get; set; }
        [Inject] public SharedAuthService authService { get; set; }
        [Inject] public NavigationManager navigationManager { get; set; }
        [Inject] public IAdditionalCostService additionalCostService { get; set; }
        [Inject] public AdditionalCostHeaderService AdditionalCostHeaderService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public BillService billService { get; set; }
        [Inject] public PaymentService paymentService { get; set; }

        /// <summary>
        /// Stays 0 on the /new route, which has no Id segment, so IsEditPage is false there.
        /// </summary>
        [Parameter] public int Id { get; set; }

        public AdditionalCostHeaderDto Header { get; set; } = new AdditionalCostHeaderDto();
        public AdditionalCostHeaderDto TempHeader { get; set; } = new AdditionalCostHeaderDto();
        public IEnumerable<AdditionalCostsViewModel> AdditionalCosts { get; set; }
            = new List<AdditionalCostsViewModel>();

        /// <summary>
        /// Holds the Id last loaded, so a parameter pass with an unchanged Id keeps the in-memory
        /// Header. Save sets it to a newly created Id so the navigation that follows does not
        /// refetch the document.
        /// </summary>
        private int? PrevId { get; set; }
        public bool IsEditPage => Id != 0;
        public bool IsEditing { get; set; } = false;
        public List<string> References { get; set; } = new();
        public SfGrid<AdditionalCostDetailDto> Grid { get; set; }
        public bool Render { get; set; }
        public SfMultiSelect<List<string>, AdditionalCostReferenceDto> RefSelector { get; set; }
        /// <summary>
        /// Limits the reference list to its first 20 items.
        /// </summary>
        Query ReferencesQuery = new Query().Take(20);
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        public BillHeader voucherHeader { get; set; }
        public PayLandingCostsDto PayLandingCostsDto { get; set; } = new PayLandingCostsDto();
        public bool ShowPaymentModal { get; set; }
        public List<string> Tabs
        {
            // The second tab appears only once the document is posted, when a voucher can exist to
            // show.
            get
            {
                if (Header.IsPosted)
                {
                    return new List<string>() { langDictionary.GetValueOrDefault("Details"), langDictionary.GetValueOrDefault("Voucher Details") };
                }
                return new List<string>() { langDictionary.GetValueOrDefault("Details") };
            }
        }

        public ComanySettings ComanySettings { get; set; } = new ComanySettings();
        protected override async Task OnInitializedAsync()
        {
            ComanySettings = await authService.GetActiveCompanySettings();
            // Both requests are started before either is awaited, so they run at the same time.
            var DictTask = dictionaryService.GetDictionary(322);
            var AdditionalcostTask = additionalCostService.GetAllSetups();
            langDictionary = await DictTask;
            AdditionalCosts = await AdditionalcostTask;
        }


        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Refetches only when the route Id differs from the one last loaded.
                if (IsEditPage && PrevId != Id)
                {
                    Header = await AdditionalCostHeaderService.GetDocument(Id);
                }
                // A new document is always in edit mode; Header is reset only when arriving from
                // another Id, for example moving from an edit route to /new.
                if (!IsEditPage)
                {
                    if (PrevId != Id)
                    {
                        Header = new AdditionalCostHeaderDto();
                    }
                    IsEditing = true;
                }
                // Rebuilt on every parameter pass so the selector matches whatever Header now
                // holds.
                References = Header.AdditionalCostReferences.Select(v => v.DocReferenceNumber).ToList();
                if (Header.IsPosted)
                {
                    // Takes the first voucher code whose lowercased Code contains "bil"; if none
                    // matches, voucherHeader keeps its previous value.
                    var BillId = Header.VoucherCodes.FirstOrDefault(v => v.Code.ToLower().Contains("bil"))?.Id;
                    if (BillId != null)
                    {
                        voucherHeader = await billService.GetBill(BillId.Value);
                    }
                }
                PrevId = Id;
                Render = true;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        public void CloneData()
        {
            // Snapshot used by Discard; for a new document it remains the initial empty header
            // unless Edit was called.
            TempHeader = Header.Clone();
        }
        public void Edit()
        {
            CloneData();
            IsEditing = true;
        }
        public void Discard()
        {
            // On a new document Discard leaves the page, but the restore below still runs.
            if (!IsEditPage)
            {
                navigationManager.NavigateTo("BatchAdditionalCost");
            }
            // Clones again so Header and TempHeader are not the same object and further edits
            // leave the snapshot intact.
            Header = TempHeader.Clone();
            References = Header.AdditionalCostReferences.Select(v => v.DocReferenceNumber).ToList();
            IsEditing = false;
        }

        public void Validate()
        {
            // Rules are checked in order and only the first failure is thrown; its message is also
            // the key used to translate it in Save. An empty detail list passes all three checks.
            if (Header.AdditionalCostDetails.Any(d => d.AdditionalCostSetupId is null))
                throw new System.ApplicationException("Please select add.cost for all details");

            if (Header.AdditionalCostDetails.Any(d => d.CurrencyId == 0))
                throw new System.ApplicationException("Please select currency for all details");

            if (Header.AdditionalCostDetails.Any(d => d.NetAmount == 0))
                throw new System.ApplicationException("Amount can't be zero");
        }

        public async Task PayBill(PaymentRequestDto paymentRequestDto)
        {
            voucherHeader = await paymentService.PayBill(paymentRequestDto);
        }

        public async Task Save(bool IsPosting = false)
        {
            try
            {
                // Commits any in-cell edit so typed values reach Header before validation;
                // failures here, such as when no row is being edited, are ignored.
                await Grid.EndEditAsync();
                await Grid.CloseEditAsync();
            }
            catch (System.Exception)
            {

            }

            try
            {
                Validate();
                // The Header.Id check makes a repeated save on the /new route update the document
                // created earlier instead of creating a second one.
                if (IsEditPage || Header.Id != 0)
                {
                    await AdditionalCostHeaderService.UpdateDocument(Header);
                }
                else
                {
                    var NewHeade = await AdditionalCostHeaderService.CreateDocument(Header);
                    Header.Id = NewHeade.Id;
                    PrevId = NewHeade.Id;
                    Header.ReferenceNumber = NewHeade.ReferenceNumber;

                    // When posting, navigation is left to Post so it happens after the document is
                    // posted.
                    if (!IsPosting)
                    {
                        navigationManager.NavigateTo($"BatchAdditionalCost/{NewHeade.Id}");
                    }
                }

                IsEditing = false;
            }
            catch (System.ApplicationException e)
            {
                // Rethrowing while posting stops Post before PostDocument is called.
                if (IsPosting)
                    throw;

                toastService.ShowWarning(langDictionary.GetValueOrDefault(e.Message));
            }
            catch (System.Exception)
            {
                // Other failures are silent outside posting, and IsEditing stays true so the user
                // can retry.
                if (IsPosting)
                    throw;
            }
        }
        public async Task Delete()
        {
            try
            {
                if (IsEditing)
                {
                    // Leaves edit mode and restores the snapshot before the delete request.
                    Discard();
                }
                // Deletes by route Id, and status fields change only after the request succeeds;
                // any exception leaves them as they were.
                await AdditionalCostHeaderService.DeleteDocument(Id);
                Header.StatusId = 21;
                Header.StatusName = "Deleted";
            }
            catch (System.Exception)
            {
            }
        }
        public async Task Post()
        {
            try
            {
                await Save(true);
                // The status is set locally from the returned voucher codes rather than reloaded.
                Header.VoucherCodes = await AdditionalCostHeaderService.PostDocument(Header.Id);
                Header.StatusId = 8;
                Header.StatusName = "Posted";
                if (!IsEditPage)
                {
                    // PrevId already equals Header.Id after Save, so this navigation keeps the
                    // current Header instead of refetching it.
                    navigationManager.NavigateTo($"BatchAdditionalCost/{Header.Id}");
                }
                StateHasChanged();
            }
            catch (System.ApplicationException e)
            {
                // Validation messages are shown here untranslated, whereas Save itself looks them
                // up in langDictionary.
                toastService.ShowWarning(e.Message);
            }
            catch (System.Net.Http.HttpRequestException)
            {
            }
            catch (System.Exception)
            {
            }
        }

        public void OnReferenceRemoved(AdditionalCostReferenceDto Reference)
        {
            // Matches by DocReferenceNumber and removes only the first match; an unknown reference
            // changes nothing.
            var Ref = Header.AdditionalCostReferences.FirstOrDefault(a => a.DocReferenceNumber.Equals(Reference.DocReferenceNumber));
            if (Ref is null) return;
            Header.AdditionalCostReferences.Remove(Ref);
        }
        public void OnReferenceAdded(AdditionalCostReferenceDto Reference)
        {
            Header.AdditionalCostReferences.Add(Reference);
        }

        public async Task OnFilter(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
        {
            // Stops the control's built-in filtering; the query instead keeps at most 20
            // references whose number contains the typed text, ignoring case.
            args.PreventDefaultAction = true;
            Query Query = new Query().Where(new WhereFilter() { Field = "DocReferenceNumber", value = args.Text, Operator = "contains", IgnoreCase = true }).Take(20);
            if (RefSelector is not null)
                await RefSelector.FilterAsync(RefSelector.DataSource, Query);

        }

        public async Task CurrencySelected(Currencies currency, AdditionalCostDetailDto detailDto)
        {
            detailDto.CurrencyId = currency.Id;
            detailDto.CurrencyName = currency.CurrencyName;
            detailDto.CurrencyRate = (double)currency.Rate;
            // Pushes the changed row back into the grid by TempKey so the edit shows without a
            // full refresh.
            await Grid.SetRowDataAsync(detailDto.TempKey, detailDto);
        }

        public async Task AdditionalCostSelected(AdditionalCostsViewModel AddCost, AdditionalCostDetailDto detailDto)
        {
            detailDto.AdditionalCostHeaderName = AddCost.CostsName;
            detailDto.AdditionalCostSetupId = AddCost.Id;

            await Grid.SetRowDataAsync(detailDto.TempKey, detailDto);
        }

        public async Task SupplierChosenHandler(SearchSuppliers.SupplierDTO Supplier, AdditionalCostDetailDto detailDto)
        {
            detailDto.PartnerName = Supplier.SupplierName;
            // The supplier's currency overwrites any currency chosen earlier on the row, then the
            // row edit is committed.
            detailDto.CurrencyName = Supplier.CurrencyName;
            detailDto.CurrencyRate = (double)Supplier.CurrencyRate;
            detailDto.DecimalPlaces = Supplier.DecimalPlaces;
            detailDto.CurrencyId = Supplier.CurrencyId;
            await Grid.SetRowDataAsync(detailDto.TempKey, detailDto);
            await Grid.EndEditAsync();
        }

        public void PayClickedHandler()
        {
            ShowPaymentModal = true;
            // Sums, over details without a PartnerId, the base-currency amount minus what is paid.
            // Example: NetAmount 100 at rate 1.5 with 50 paid adds 100.
            PayLandingCostsDto.Amount = Header.AdditionalCostDetails.Where(v => !v.PartnerId.HasValue).Sum(v => (v.NetAmount * v.CurrencyRate) - v.AmountPaid);
        }

        public void FundAccountChosen(BankAndCash bankAndCash)
        {
            // A null choice counts as a bank account.
            PayLandingCostsDto.IsBank = bankAndCash?.IsBank ?? true;
        }

        public async Task Pay()
        {
            try
            {
                PayLandingCostsDto.HeaderId = Header.Id;
                // Header is replaced by the server's result; the modal closes only on success, and
                // an HttpRequestException leaves it open.
                Header = await AdditionalCostHeaderService.PayDocument(PayLandingCostsDto);
                ShowPaymentModal = false;
            }
            catch (System.Net.Http.HttpRequestException)
            {
            }
        }

        public async Task CellSelectHandler(CellSelectEventArgs<AdditionalCostDetailDto> args)
        {
            var GridInstance = Grid;
            // Uses the first selected cell's row and column indexes, maps the column index to its
            // field name, and opens that single cell for editing.
            var Rows = await GridInstance.GetSelectedRowCellIndexesAsync();
            var CurrentEditRowIndex = Rows[0].Item1;
            int CurrentEditCellIndex = Rows[0].Item2;
            var FieldNames = await GridInstance.GetColumnFieldNamesAsync();

            await GridInstance.EditCellAsync(CurrentEditRowIndex, FieldNames[CurrentEditCellIndex]); // Invoke EditCellAsync method with row index and column field name
        }
    }
}
