/*
 * Drives a stock adjustment page that also serves bills settlement, working on one GrnHeader and
 * its GrnDetail lines held in Header. OnInitializedAsync loads translations, currencies, user
 * locations, reason types and voucher policies. It then either builds defaults for a new document
 * (POId of 0) or loads an existing one, and locks editing by status and permission. The chosen
 * reason sets three flags that decide which column the user edits. ChangesHappend derives the
 * other quantity or cost from that column. Lines are filled by AutoFill through a SKU, then
 * reference, then barcode lookup plus a stock summary. SaveBatchHandler validates and creates or
 * updates the document, and Post posts it; a posted bills settlement also creates a negated copy.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System.Globalization;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Page logic built on the inherited transaction base, typed to GrnHeader and GrnDetail; most
    /// methods read and replace the shared Header, which is swapped for a fresh server copy after
    /// each create, update, post or discard.
    /// </summary>
    public class AdjustmentsDetailsBaseV2 : CommonTransactionFunctions<GrnHeader, GrnDetail>
    {
        [Inject] public ICurrencyService CurrencyService { get; set; }

        [Inject] public IGrnService GrnService { get; set; }

        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }

        [Inject] public HttpClientHelper httpClientHelper { get; set; }

        [Inject] private SharedAuthService SharedAuthService { get; set; }

        /// <summary>
        /// Zero means a new document is being created; any other value is the id of the header
        /// loaded in OnInitializedAsync, and Delete reloads this same id afterwards.
        /// </summary>
        [Parameter] public int POId { get; set; }

        /// <summary>
        /// When true, new documents get the BillsSettlement type, only cost stays editable, saving
        /// needs a GRN reference and supplier, and posting also creates a negative GRN.
        /// </summary>
        [Parameter] public bool IsBillSettelment { get; set; }

        /// <summary>
        /// Holds the document found by RetrieveData, or an empty header when the lookup returned
        /// null.
        /// </summary>
        public GrnHeader RetrievedGrn { get; set; } = new GrnHeader();

        /// <summary>
        /// Set by SetNewAdjDefaults and cleared after the first successful create; it chooses
        /// create over update on save and the ADD over the EDIT permission check on load.
        /// </summary>
        public bool isNew { get; set; }
        /// <summary>
        /// Raised by local edits (location, remarks, row delete, retrieve, product change) and
        /// cleared by save and discard; while true the post, unpost and delete buttons stay hidden.
        /// </summary>
        public bool IsChangesHappend { get; set; }

        /// <summary>
        /// True once the document is posted, or when the user lacks the needed permission; it is
        /// the read-only lock checked by the button rules.
        /// </summary>
        public bool IsApproved { get; set; }

        /// <summary>
        /// Physical-quantity mode: the user types the counted stock and Qty is derived from it in
        /// ChangesHappend.
        /// </summary>
        public bool StockQuantityChange { get; set; }

        /// <summary>
        /// Cost mode: the user edits UnitCost, and ChangesHappend copies it into LandingCost.
        /// </summary>
        public bool AllowCostChange { get; set; }

        public GrnHeader Header { get; set; } = new GrnHeader();

        public bool EnableDetailsEdit { get; set; }

        /// <summary>
        /// Every reason type returned by the service, including system-generated ones; used to
        /// resolve the reason of a loaded or posted document.
        /// </summary>
        public List<ReasonTypes> Reasons { get; set; }

        /// <summary>
        /// The subset offered in the reason dropdown, filtered in GetReasons; SetNewAdjDefaults
        /// takes its first entry as the default.
        /// </summary>
        public List<ReasonTypes> ReasonsToChoose { get; set; }

        public ReasonTypes ChosenReasonType { get; set; } = new ReasonTypes();

        /// <summary>
        /// Translation map loaded in OnInitializedAsync; every TranslateTxt call and the row error
        /// messages read from it.
        /// </summary>
        public Dictionary<string, string> PODictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The line that the search modal, barcode dialog and reference dialog write into; AutoFill
        /// also sets it to whichever line it is filling.
        /// </summary>
        public GrnDetail PODetailToEdit = new GrnDetail();

        public string RetrieveReferenceNumber { get; set; }

        public ProductExcel productExcelParameters { get; set; } = new ProductExcel();

        public AdjustmentDetailsGrid AdjustmentDetailsGrid { get; set; }

        /// <summary>
        /// Looks the text up in PODictionary; ExcelExport guards some results with ?? "", so
        /// callers do not rely on getting back a non-null string.
        /// </summary>
        public string TranslateTxt(string txt)
        {
            return DictionaryExtension.GetValueOrDefault(PODictionary, txt);
        }

        public Syncfusion.Blazor.Popups.SfTooltip ActionTooltip { get; set; } = new();

        /// <summary>
        /// Copied from the latest row select or deselect event; when true, ExcelExport exports the
        /// grid's whole data source instead of only the selected rows.
        /// </summary>
        public bool HeaderCheckboxClicked { get; set; }

        public ExpiryProductBarcodeSelect ExpiryProductBarcodeSelect { get; set; }

        public SearchProductComponent SearchModal { get; set; }

        public bool IsEditing { get; set; } = true;
        /// <summary>
        /// Quantity-difference mode, on by default: the user types Qty and StockQuantity is derived
        /// from the old stock.
        /// </summary>
        public bool QtyDiffChange { get; set; } = true;

        public bool EnableHeaderEdit { get; set; } = true;

        /// <summary>
        /// The load order matters: the dictionary comes first so later messages translate, and
        /// reasons and locations must exist before SetNewAdjDefaults reads them. Any exception
        /// lands in the outer catch, which shows its message and leaves render false.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            try
            {
                await base.OnInitializedAsync();

                PODictionary = await GrnService.GetDictionary(4);

                var resultCur = await CurrencyService.GetCurrencies();
                currencies = resultCur.ToList();

                // SetNewAdjDefaults picks the default location or the first one from this list; an
                // empty list makes First throw into the outer catch.
                UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();

                // GetReasons throws when no reason types exist at all, which stops initialisation
                // here with render still false.
                await GetReasons();
                await GetPolicies();

                if (POId == 0)
                {
                    SetNewAdjDefaults();
                    EnableDetailsEdit = true;
                }
                else
                {
                    Header = await GrnService.getSingleGrnHeader(POId);

                    try
                    {
                        // First throws when the stored ReasonTypeId matches no reason; the warning
                        // is shown and ChosenReasonType stays the empty instance created with the
                        // field.
                        ChosenReasonType = Reasons.First(x => x.Id == Header.ReasonTypeId);
                    }
                    catch (Exception)
                    {
                        _ToastService.ShowWarning("Unable to get the chosen reason type");
                    }

                    foreach (GrnDetail item in Header.StockDetails)
                    {
                        item.CurrencyRate = CurrencyRate;

                        // Rebuilds the stock before this adjustment from the stored result and the
                        // change, clamped at zero: stock 15 with Qty 5 gives 10, stock 3 with Qty
                        // 5 gives -2 and is stored as 0.
                        item.OldStockQuantity = item.StockQuantity - item.Qty;
                        if (item.OldStockQuantity < 0)
                        {
                            item.OldStockQuantity = 0;
                        }
                    }

                    IsEditing = false;
                    EnableDetailsEdit = false;
                }

                // A posted document is locked regardless of which branch loaded it.
                if (Header.DocumentStatusId == StandardDocumentStatus.Posted)
                {
                    IsApproved = true;
                    IsEditing = false;
                    EnableDetailsEdit = false;
                }
                else
                {
                    IsApproved = false;
                }

                // Writes the chosen reason back so a new document carries the default reason; if
                // the lookup above failed, the empty reason's Id is written instead.
                Header.ReasonTypeId = ChosenReasonType.Id;
                CheckChoosenReason(ChosenReasonType);

                UserCurrencyFormat = GetFormatString(SharedAuthService.ActiveCompany.DecimalPlaces);

                // Saved documents need the EDIT permission and new ones need ADD; without it
                // everything is locked, and IsApproved is set so the post button stays hidden.
                if(!isNew)
                {
                    if(!Perms.ContainsKey("EDIT"))
                    {
                        EnableHeaderEdit = false;
                        EnableDetailsEdit = false;
                        IsEditing = false;
                        IsApproved = true;
                        _ToastService.ShowWarning("note: you dont have edit privilege");
                    }
                }
                else
                if(!Perms.ContainsKey("ADD"))
                {
                    EnableHeaderEdit = false;
                    EnableDetailsEdit = false;
                    IsEditing = false;
                    IsApproved = true;
                    _ToastService.ShowWarning("note: you dont have edit privilege");
                }

                // Runs after CheckChoosenReason, so for bills settlement these values override
                // whatever the reason set: only cost stays editable.
                if (IsBillSettelment)
                {
                    StockQuantityChange = false;
                    AllowCostChange = true;
                    QtyDiffChange = false;
                }

                // Reached only when every step above succeeded; any exception or a failed default
                // setup leaves it false.
                render = true;
            }
            catch (Exception e)
            {
                _ToastService.ShowWarning(e.Message);
            }
        }


        /// <summary>
        /// Set true only at the end of a successful OnInitializedAsync; SetNewAdjDefaults sets it
        /// false when no selectable reason exists.
        /// </summary>
        public bool render;

        /// <summary>
        /// Returns the translated document name, switching to the bills settlement wording when the
        /// header has that type; the reference number is not included.
        /// </summary>
        public string GetFileExportName()
        {
            string fileName = string.Empty;
            fileName = TranslateTxt("Adjustments");
            if (Header.DocumentTypeId == DocumentType.BillsSettlement)
            {
                fileName = TranslateTxt("Bills Settlement");
            }
            return fileName;
        }

        public SfGrid<GrnDetail> GetActiveGrid()
        {
            // Prefers the grid of the inherited GridComp and falls back to the one nested inside
            // AdjustmentDetailsGrid when GridComp is null.
            return GridComp?.SfDetailsGrid ?? AdjustmentDetailsGrid.GridComp.SfDetailsGrid;
        }

        /// <summary>
        /// Re-renders, and for saved documents refreshes the product ids used by the product
        /// export.
        /// </summary>
        public void RefreshAfterRowSelection()
        {
            StateHasChanged();
            if (!isNew)
            {
                GetselectedProductsExport();
            }
        }

        /// <summary>
        /// Exports the lines to Excel under a ten-row header block built from the company and
        /// document fields; the row contents depend on the document type.
        /// </summary>
        internal async Task ExcelExport()
        {
            var CompanyDetails = SharedAuthService.ActiveCompany;
            string headertxt = string.Empty;
            string fileName = string.Empty;
            // The file name is the translated type, a dash, the reference and .xlsx, so a
            // reference ADJ-7 gives "Adjustments-ADJ-7.xlsx" when the translation is unchanged;
            // other types use only the reference.
            if (Header.DocumentTypeId == DocumentType.Adjustments)
            {
                fileName = TranslateTxt("Adjustments") + "-" + (Header.ReferenceNumber ?? "") + ".xlsx";
                headertxt = TranslateTxt("Adjustments") ?? "";
            }
            else if (Header.DocumentTypeId == DocumentType.BillsSettlement)
            {
                fileName = TranslateTxt("Bills Settlement") + "-" + (Header.ReferenceNumber ?? "") + ".xlsx";
                headertxt = TranslateTxt("Bills Settlement") ?? "";
            }
            else
            {
                headertxt = string.Empty;
                fileName = (Header.ReferenceNumber ?? "") + ".xlsx";

            }
            var ExcelExportProperties = new ExcelExportProperties
            {
                FileName = fileName,
            };

            // Ten header rows, matching the row indices 0 to 9 assigned in the rows list below.
            ExcelHeader Header1 = new ExcelHeader
            {
                HeaderRows = 10
            };

            List<ExcelCell> row1 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"{CompanyDetails.CompanyName ?? ""}",
                        Style = new ExcelStyle()
                    {

                            Bold = true,
                            FontSize = 16,
                            Italic=false,
                        }
                }
            };


            List<ExcelCell> row2 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"{headertxt}",
                        Style = new ExcelStyle()
                    {

                            Bold = true,
                            FontSize = 14,
                            Italic=false,
                        }
                }
            };
            List<ExcelCell> row3 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"{Header.ReferenceNumber ?? ""}",
                        Style = new ExcelStyle()
                    {

                            Bold = true,
                            FontSize = 14,
                            Italic=false,
                        }
                }
            };

            // The reason is looked up in ReasonsToChoose only, so a system-generated reason prints
            // as an empty value.
            var reason = ReasonsToChoose?.FirstOrDefault(x => x.Id == Header.ReasonTypeId)?.Reason;
            List<ExcelCell> row4 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = Header.DocumentTypeId == DocumentType.Adjustments? $"{TranslateTxt("Reason")} : {reason}": $"{TranslateTxt("GRN Reference")} : {Header.DocumentRefNumber}",
                        Style = new ExcelStyle()
                    {

                            Bold = true,
                            FontSize = 14,
                            Italic=false,
                        }
                }
            };

            List<ExcelCell> row5 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $" {TranslateTxt("Target Location")}: {Header.TargetLocationName}",
                        Style = new ExcelStyle()
                    {

                            Bold = true,
                            FontSize = 14,
                            Italic=false,
                        }
                }
            };

            List<ExcelCell> row6 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"",
                        Style = new ExcelStyle()
                    {

                            Bold = false,
                            FontSize = 14,
                            Italic=false,
                        }
                }
            };



            List<ExcelCell> row7 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $" {TranslateTxt("Status")} : {Header.DocumentStatusId}",
                        Style = new ExcelStyle()
                    {

                            Bold = false,
                            FontSize = 12,
                            Italic=false,
                        }
                }
            };
            string poDate = TranslateTxt("Date");
            List<ExcelCell> row8 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"{poDate} : {string.Format("{0:yyyy-MM-dd}", Header.DocumentDate.Value.Date)}",
                        Style = new ExcelStyle()
                    {

                            Bold = false,
                            FontSize = 12,
                            Italic=false,
                        }
                }
            };

            // Empty or null remarks print as the translated word "None".
            var terms = string.IsNullOrEmpty(Header.Remarks) ? TranslateTxt("None") : Header.Remarks;
            List<ExcelCell> row9 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"{TranslateTxt("Description")} : {terms}",
                        Style = new ExcelStyle()
                    {

                            Bold = false,
                            FontSize = 12,
                            Italic=false,
                        }
                }
            };



            // Blank grey-shaded row at index 9 that separates the header block from the column
            // headers.
            List<ExcelCell> row11 = new List<ExcelCell>()
            {
                    new ExcelCell()
                {
                        RowSpan = 1,
                        ColSpan = 5,
                        Value = $"",
                        Style = new ExcelStyle()
                    {

                            Bold = false,
                            FontSize = 14,
                            Italic=false,
                            BackColor="#e1e1e1"
                        }
                }
            };

            List<ExcelRow> rows = new List<ExcelRow>()
            {
                new ExcelRow
                {
                    Cells = row1,
                    Index = 0
                },
                new ExcelRow
                {
                    Cells = row2,
                    Index =1
                },
                new ExcelRow
                {
                    Cells = row3,
                    Index =2
                },
                new ExcelRow
                {
                    Cells = row4,
                    Index =3
                },
                new ExcelRow
                {
                    Cells = row5,
                    Index =4
                },
                 new ExcelRow
                {
                    Cells = row6,
                    Index =5
                },
                  new ExcelRow
                {
                    Cells = row7,
                    Index =6
                },
                  new ExcelRow
                {
                    Cells = row8,
                    Index =7
                },
                  new ExcelRow
                {
                    Cells = row9,
                    Index =8
                },
                new ExcelRow
                {
                    Cells = row11,
                    Index =9
                },
            };
            Header1.Rows = rows;
            ExcelExportProperties.IncludeTemplateColumn = true;
            ExcelExportProperties.IncludeHeaderRow = true;
            ExcelExportProperties.Header = Header1;

            List<GrnDetail> selectedItems = await GridComp.SfDetailsGrid.GetSelectedRecordsAsync();  // Gets the selected records
            // Selecting through the header checkbox exports the grid's full data source; otherwise
            // the selected rows are exported if there are any, and with no selection DataSource is
            // left unset.
            if (HeaderCheckboxClicked)
            {
                ExcelExportProperties.DataSource = GridComp.SfDetailsGrid.DataSource;
            }
            else if (selectedItems.Count() > 0)
            {
                ExcelExportProperties.DataSource = selectedItems;              // Sets selected records as data source
            }
            // The export uses the grid's current columns, so the sheet has the same columns as the
            // grid on screen.
            var columns = await GridComp.SfDetailsGrid.GetColumnsAsync();
            ExcelExportProperties.Columns = columns;

            await DetailsGrid.ExportToExcelAsync(ExcelExportProperties);
        }

        /// <summary>
        /// Row selection and deselection both record whether the header checkbox caused the change,
        /// which ExcelExport uses to pick between all rows and selected rows.
        /// </summary>
        public void RowSelectHandler(RowSelectEventArgs<GrnDetail> args)
        {
            HeaderCheckboxClicked = args.IsHeaderCheckboxClicked;
            RefreshAfterRowSelection();
        }

        public void RowDeselectingHandler(RowDeselectEventArgs<GrnDetail> args)
        {
            HeaderCheckboxClicked = args.IsHeaderCheckboxClicked;
            RefreshAfterRowSelection();
        }

        /// <summary>
        /// Fills each incoming line one after another through AutoFill before appending them all to
        /// the header, then refreshes the grid and closes the actions tooltip.
        /// </summary>
        public async Task FillList(IEnumerable<GrnDetail> NewDetails)
        {
            var NewGrnDetails = NewDetails.ToList();
            foreach (GrnDetail item in NewGrnDetails)
            {
                await AutoFill(item);
            }
            Header.StockDetails.AddRange(NewGrnDetails);
            await GridComp.SfDetailsGrid.Refresh();

            await ActionTooltip.CloseAsync();
        }

        /// <summary>
        /// Reads two policies by id: the first feeds AutoCreateVoucher, used by
        /// ValidateVoucherCreation; the second feeds AllowVoucherDeletion, used by CheckShowDelete
        /// and CheckShowCreateVoucher.
        /// </summary>
        public async Task GetPolicies()
        {
            var autoVoucher = await PolicyService.getSinglePolicyV2(21);
            AutoCreateVoucher = autoVoucher.PolicyValue;

            var deleteVoucher = await PolicyService.getSinglePolicyV2(17);
            AllowVoucherDeletion = deleteVoucher.PolicyValue;
        }

        public async Task GetReasons()
        {
            var reasons = await GrnService.GetReasonTypes();
            Reasons = reasons.ToList();
            // Selectable reasons must be user-made, be shown for transactions or both, and belong
            // to category 1; each filter narrows the list left by the one before.
            ReasonsToChoose = Reasons.Where(x => x.IsSystemGenerated == false).ToList();
            ReasonsToChoose = ReasonsToChoose.Where(b => b.AccountsShownId == AccountsShow.OnlyTransactions || b.AccountsShownId == AccountsShow.Both).ToList();
            ReasonsToChoose = ReasonsToChoose.Where(x => x.ReasonTypeCategoryId == 1).ToList();

            // Only an empty full list throws here; when reasons exist but none pass the filters,
            // SetNewAdjDefaults catches the failure instead.
            if (Reasons.IsNullOrEmpty())
                throw new Exception(TranslateTxt("Please add adjusment reason in reason types page"));
        }

        /// <summary>
        /// For a new document this resets to fresh defaults; for a saved one it reloads the header
        /// from the server, dropping unsaved edits, and closes editing.
        /// </summary>
        public async Task Discard()
        {
            if (isNew == true)
            {
                SetNewAdjDefaults();
                Header.ReasonTypeId = ChosenReasonType.Id;

                IsEditing = true;
                IsChangesHappend = false;
                return;
            }
            // Reloaded lines get the current CurrencyRate again, matching what OnInitializedAsync
            // does after loading.
            Header = await GrnService.getSingleGrnHeader(Header.Id);

            Header.StockDetails.ForEach(x =>
            {
                x.CurrencyRate = CurrencyRate;
            });
            IsChangesHappend = false;
            EnableDetailsEdit = false;
            IsEditing = false;
        }

        /// <summary>
        /// Starts a new blank document. If no selectable reason exists, it warns, clears render and
        /// returns before the type, supplier, currency and location are set.
        /// </summary>
        public void SetNewAdjDefaults()
        {
            isNew = true;
            Header = new GrnHeader();

            Header.DocumentDate = DateTime.Now;

            try
            {
                ChosenReasonType = ReasonsToChoose.First();
            }
            catch (Exception)
            {
                _ToastService.ShowWarning(TranslateTxt("Please add adjusment reason in reason types page"));
                render = false;
                return;
            }

            Header.DocumentTypeId = IsBillSettelment == true ? DocumentType.BillsSettlement : DocumentType.Adjustments;
            Header.SupplierId = 0;
            Header.CurrencyId = SharedAuthService.ActiveCompany.MainCurrencyId.GetValueOrDefault();
            // Uses the user's default location, or else the first accessible location; First
            // throws when the user has no locations.
            Header.TargetLocationId = UserLocations.FirstOrDefault(x => x.IsDefault)?.LocationId ?? UserLocations.First().LocationId;
        }

        /// <summary>
        /// Entry point for posting. It refuses when the grid has no rows, where a missing grid
        /// counts as zero rows, and returns silently when the document has no date.
        /// </summary>
        public async Task PostConfirmation()
        {
            if ((AdjustmentDetailsGrid?.DetailsGrid?.TotalItemCount ?? 0) == 0)
            {
                _ToastService.ShowWarning(TranslateTxt("Please add products"));
                return;
            }

            if (!Header.DocumentDate.HasValue)
                return;

            if (Header.DateCreated.HasValue)
            {
                // Posting a document dated on another day than it was created asks for
                // confirmation first, because entries between the two dates get updated; a
                // same-day document posts directly.
                if (Header.DocumentDate.Value.Date != Header.DateCreated.Value.Date)
                {
                    _ConfirmationService.ShowConfirmation(async () => await Post(), TranslateTxt("All entries in between the Posting date and the Adjustment date will be updated, continue with Posting process?"), "", TranslateTxt("Yes"), TranslateTxt("No"));
                    return;
                }
            }

            await Post();
        }

        /// <summary>
        /// Marks the header Posted, sends it, then reloads it from the server so the voucher
        /// reference and other server values are current before the button states are set.
        /// </summary>
        public async Task Post()
        {
            try
            {
                Header.Reason = Reasons.FirstOrDefault(b => b.Id == Header.ReasonTypeId)?.Reason;
                Header.DocumentStatusId = StandardDocumentStatus.Posted;
                var grn = await GrnService.UpdateGrnHeaderAndDetails(Header);

                var updatedGrn = await GrnService.getSingleGrnHeader(grn.Id);
                Header = updatedGrn;

                // Only shows a notice; its return value is not used here.
                ValidateVoucherCreation();

                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
                IsApproved = true;


                StateHasChanged();

                if (IsBillSettelment)
                {
                    await CreateNegativeGrn();
                }
            }
            catch (Exception e)
            {
                _ToastService.ShowWarning(e.Message ?? "");
                // IsApproved becomes true only after the reload succeeded, so the status is reset
                // to 1 only when the failure happened before that point.
                if (!IsApproved)
                {
                    Header.DocumentStatusId = 1;
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns false and informs the user when a posted document still has no voucher even
        /// though the auto-create policy is on; in every other case it returns true.
        /// </summary>
        public bool ValidateVoucherCreation()
        {
            if (Header.DocumentStatusId == StandardDocumentStatus.Posted && Header.VoucherRefId.IsNullOrDefault() && AutoCreateVoucher)
            {
                _ToastService.ShowInfo(TranslateTxt("Unable to Auto-Create voucher, please create it manually"));
                return false;
            }
            return true;
        }

        public async Task UnPost()
        {
            try
            {
                // Sets the header back to NotPosted locally after the service call; if anything
                // throws, the status is restored to Posted and the page re-renders.
                await GrnService.UnPostStockHeader(Header);
                Header.DocumentStatusId = StandardDocumentStatus.NotPosted;
                EnableHeaderEdit = true;

                IsApproved = false;
                await GetActiveGrid().Refresh();
            }
            catch (Exception)
            {
                Header.DocumentStatusId = StandardDocumentStatus.Posted;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Creates and posts a mirror document of type BillLandedCostSettlement whose lines hold
        /// negated quantities; for example, Qty 5 becomes -5.
        /// </summary>
        public async Task CreateNegativeGrn()
        {
            GrnHeader negative = new GrnHeader();
            negative.DocumentTypeId = DocumentType.BillLandedCostSettlement;
            negative.TargetLocationId = Header.TargetLocationId;
            await CopyPOToGrn(Header, negative);
            // Ids are zeroed on the header and on every line so CreateGrnHeader inserts new
            // records instead of pointing at the source rows.
            negative.Id = 0;
            // CopyPOToGrn sets DocumentRefNumber from RetrieveReferenceNumber, so this assignment
            // after it makes the mirror point at this document's own reference.
            negative.DocumentRefNumber = Header.ReferenceNumber;
            negative.StockDetails.ForEach(b => b.Id = 0);
            negative.StockDetails.ForEach(b => b.Qty = b.Qty * -1);
            negative.DocumentDate = DateTime.Now;
            negative.TargetLocationId = Header.TargetLocationId;
            // The document is created first and posted through a second update call, using the
            // header returned by the create.
            negative = await GrnService.CreateGrnHeader(negative);
            negative.DocumentStatusId = StandardDocumentStatus.Posted;
            await GrnService.UpdateGrnHeaderAndDetails(negative);
        }

        public async Task CreateBill()
        {
            try
            {
                // Picks the voucher call from the inherited DocumentTypeId, then reloads the
                // header so the new voucher reference shows.
                if (DocumentTypeId == DocumentType.BillsSettlement)
                {
                    await GrnService.BillToVoucher(Header);
                    Header = await GrnService.getSingleGrnHeader(Header.Id);
                }
                else
                {
                    await GrnService.CreateAdjustmentVoucher(Header);
                    Header = await GrnService.getSingleGrnHeader(Header.Id);
                }
                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }

        public async Task ShowProductSearchModel(GrnDetail PODetail)
        {
            // Remembers the target line so SaveSearchedProduct can write the chosen product into
            // it.
            PODetailToEdit = PODetail;
            await SearchModal.Open();
        }

        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {
            // The chosen SKU goes through the same AutoFill lookup as a typed code.
            PODetailToEdit.ProductCode = SelectedProduct.Sku;
            await AutoFill(PODetailToEdit);
            int index = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(PODetailToEdit.TempKey);
            // Opening, ending and reopening the Qty cell commits the filled row to the grid and
            // leaves Qty open for typing.
            await DetailsGrid.EditCellAsync(index, "Qty");
            await DetailsGrid.EndEditAsync();
            await DetailsGrid.EditCellAsync(index, "Qty");
        }

        /// <summary>
        /// Resolves ProductCode into a product and fills the line's product, unit, cost and stock
        /// fields from the server. The result is pushed back into the grid row by TempKey.
        /// </summary>
        public async Task AutoFill(GrnDetail PODetail)
        {
            try
            {
                PODetailToEdit = PODetail;
                // Tries the code as a SKU, then as a product reference, then as a barcode.
                // ProductCodeTypeId is set before each check's result is known, so after three
                // misses it stays Barcode.
                var products = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?PoductSku=" + PODetail.ProductCode, true);
                PODetail.ProductCodeTypeId = Application.Shared.Models.Enums.ProductCodeType.ProductSKUCode;
                if (products.Count() == 0)
                {
                    products = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?productRefrence=" + PODetail.ProductCode, true);
                    PODetail.ProductCodeTypeId = Application.Shared.Models.Enums.ProductCodeType.ProductReferenceCode;
                    if (products.Count() == 0)
                    {
                        products = await httpClientHelper.Get<IEnumerable<ProductForSearch>>("api/Helper/SearchProduct?barcode=" + PODetail.ProductCode, true);
                        PODetail.ProductCodeTypeId = Application.Shared.Models.Enums.ProductCodeType.Barcode;
                    }
                }
                if (products.Count() == 0)
                {
                    // No match: the line is cleared, a warning is shown and the user is offered
                    // the new-product dialog.
                    PODetail.ClearStockDetail();
                    if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en")
                        _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
                    else
                        _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));


                    _ConfirmationService.ShowConfirmation(async () => await OpenAddNewProductDialog(), TranslateTxt("Do you want to add a new product?"), "", TranslateTxt("Yes"), TranslateTxt("No"));
                }
                else
                {
                    // When several products match, the first is used.
                    var productbc = products.First();
                    // An InventoryDetailException thrown by this inherited check or by the expiry
                    // check below lands in the first catch, which clears the line.
                    ValidateProductIsActive(productbc);

                    if (productbc.Expires)
                    {
                        PODetail.ProductCode = CheckProductExpiryBarcode(productbc, PODetail.ProductCode ?? "");
                    }

                    PODetail.ProductId = productbc.Id;
                    PODetail.ProductName = productbc.ProductName;
                    PODetail.Products = productbc.ConvertToProductPO();
                    SetProductUnit(PODetail);
                    PODetail.CurrencyRate = CurrencyRate;
                    PODetail.ReasonTypeId = Header.ReasonTypeId;
                    PODetail.HasProduct = true;

                    // Stock figures are fetched for the header's target location and document
                    // date; DocumentDate.Value needs the header to have a date.
                    var stockSummary = await GrnService.GetProductStockSummary(PODetail.ProductId, Header.TargetLocationId, Header.DocumentDate.Value, Header.Id);
                    // UnitCost is the company average cost converted for the line's package unit
                    // and ratio, with null becoming 0; AvgCost keeps the unconverted value.
                    var cost = GrnService.ConvertFromUnitToBase(stockSummary.CompanyAvgCost, PODetail.PackageUnitTypeId, PODetail.PackageUnitRatio).GetValueOrDefault();
                    PODetail.UnitCost = cost;
                    PODetail.LandingCost = stockSummary.LatestLandingCost;
                    PODetail.AvgCost = stockSummary.CompanyAvgCost;
                    PODetail.StockQuantity = stockSummary.LocationStockQty;
                }

                // The row is written back and AfterAutoFill runs even when no product was found,
                // in which case the cleared line is pushed to the grid.
                await DetailsGrid.SetRowDataAsync(PODetail.TempKey, PODetail);
                await AfterAutoFill(PODetail);
            }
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
        /// Returns the code unchanged for products without expiry unless DocumentTypeId is 3.
        /// Otherwise the code must equal one of the product's unit barcodes, where units without
        /// barcodes count as having none.
        /// </summary>
        public string CheckProductExpiryBarcode(ProductForSearch productForSearch, string productBarcode)
        {
            if (!productForSearch.Expires && DocumentTypeId != 3)
            {
                return productBarcode;
            }
            if (productForSearch.ProductUnits.SelectMany(x => x?.ProductBarcodes ?? new List<ProductSearchBarcodeDto>()).FirstOrDefault(x => x.Barcode == productBarcode) == null)
            {
                // With no match, the expiry picker opens, the line is cleared, and the exception
                // stops AutoFill from filling it with the plain product code.
                ExpiryProductBarcodeSelect.Open(productForSearch, true);
                PODetailToEdit.ClearStockDetail();
                throw new InventoryDetailException("Please choose expiry date", "");
            }
            return productBarcode;
        }

        /// <summary>
        /// Derives the dependent value from the column the chosen reason makes editable, checked in
        /// order stock, cost, quantity difference; only the first flag that is true applies, then
        /// the edit is ended.
        /// </summary>
        public async Task ChangesHappend(GrnDetail args)
        {
            if (StockQuantityChange)
            {
                // In physical mode, Qty is the counted stock minus the old stock, with null old
                // stock taken as 0: counted 12 and old 10 gives 2, counted 7 and old 10 gives -3.
                args.Qty = args.StockQuantity - args.OldStockQuantity.GetValueOrDefault();
                args.Qty = args.Qty;
                args.StockQuantity = args.StockQuantity;
                await DetailsGrid.EndEditAsync();
            }
            else if (AllowCostChange)
            {
                args.Qty = args.Qty;
                args.UnitCost = args.UnitCost;
                // In cost mode, the landing cost always follows the edited unit cost.
                args.LandingCost = args.UnitCost;
                await DetailsGrid.EndEditAsync();
            }
            else if (QtyDiffChange)
            {
                // The stock quantity is the old quantity, with null treated as 0, minus Qty
                // (old 10, Qty 4 gives 6; old null, Qty 4 gives -4).
                args.StockQuantity = (args.OldStockQuantity ?? 0) - args.Qty;
                args.Qty = args.Qty;
                args.StockQuantity = args.StockQuantity;
                await DetailsGrid.EndEditAsync();
            }
        }

        /// <summary>
        /// Validates only when a grid exists: first duplicates (which also ends any open edit),
        /// then per-row field checks, then the reason rules; each failure shows its own message and
        /// returns false.
        /// </summary>
        public async Task<bool> SaveBatchHandler()
        {
            if (DetailsGrid != null)
            {


                if (await HasDuplicates())
                {
                    return false;
                }

                if(!await ValidateInsertedDetails())
                {
                    return false;
                }

                try
                {
                    ValidateDetails();
                }
                catch (InventoryDetailException e)
                {
                    _ToastService.ShowWarning(e.Message);
                    return false;
                }
            }

            // The date check and the bills settlement checks run even without a grid.
            if (!Header.DocumentDate.HasValue)
            {
                _ToastService.ShowWarning(TranslateTxt("Please choose date first"));
                return false;
            }

            if (IsBillSettelment)
            {
                if (Header.DocumentRefNumber.IsNullOrEmpty())
                {
                    _ToastService.ShowInfo(TranslateTxt("You must reference a GRN to save the bill settlement"));
                    return false;
                }
                if (Header.SupplierId == null || Header.SupplierId == 0)
                {
                    _ToastService.ShowInfo(TranslateTxt("Supplier is Required"));
                    return false;
                }
            }
            try
            {
                if (isNew)
                {
                    // On create, the id, reference and lines from the result are copied, then the
                    // full header is reloaded to replace them all.
                    GrnHeader g = await GrnService.CreateGrnHeader(Header);
                    Header.StockDetails = g.StockDetails;
                    Header.Id = g.Id;
                    Header.ReferenceNumber = g.ReferenceNumber;

                    var gg = await GrnService.getSingleGrnHeader(g.Id);
                    Header = gg;

                    // Adjustments rebuild the pre-adjustment stock for each line with the same
                    // clamp to zero used on load; bills settlement lines keep what the server
                    // returned.
                    if (!IsBillSettelment)
                    {
                        foreach (GrnDetail item in Header.StockDetails)
                        {
                            item.OldStockQuantity = item.StockQuantity - item.Qty;
                            if (item.OldStockQuantity < 0)
                            {
                                item.OldStockQuantity = 0;
                            }
                        }
                    }

                    isNew = false;

                    // The inherited hook receives the new id once isNew is cleared.
                    AfterAddNewEntry(Header.Id, false);
                    StateHasChanged();
                }
                else
                {
                    await GrnService.UpdateAdjustments(Header);
                    var update = await GrnService.getSingleGrnHeader(Header.Id);
                    Header = update;
                }
                if (DetailsGrid != null)
                {
                    await DetailsGrid.Refresh();
                }
                EnableDetailsEdit = false;
            }
            catch (Exception)
            {
                return false;
            }
            // English cultures get a fixed message; other cultures get the translated one.
            if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en")
            {
                _ToastService.ShowSuccess("Saved Successfully.");
            }
            else
            {
                _ToastService.ShowSuccess(TranslateTxt("Document Saved"));
            }

             IsChangesHappend = false;
            if (DetailsGrid != null)
            {
                await DetailsGrid.CloseEditAsync();
            }
            return true;
        }

        public void CheckHeaderFields(BeforeBatchAddArgs<GrnDetail> args)
        {
            // Adding a batch row switches the header out of editing mode.
            IsEditing = false;
        }

        public void SupplierChanged(bool arg)
        {
            // Only saved documents let the supplier choice turn line editing on or off.
            if (POId != 0)
            {
                EnableDetailsEdit = arg;
                StateHasChanged();
            }
        }

        public async Task RowDeleted(BeforeBatchDeleteArgs<GrnDetail> args)
        {
            // Removes the row from the header's list directly, so totals and validation see the
            // deletion before saving, and marks the document changed.
            Header.StockDetails.Remove(args.RowData);
            await ActionTooltip.CloseAsync();
            IsChangesHappend = true;
        }

        /// <summary>
        /// Copies the document found by RetrieveReferenceNumber into the current header as a new,
        /// unposted entry dated now. A null reference does nothing; the copied lines are added
        /// after any existing lines.
        /// </summary>
        public async Task RetrieveData()
        {
            if (RetrieveReferenceNumber == null)
            {
                return;
            }

            try
            {
                // IsBillSettelment is passed along with the reference; a null result is treated as
                // "not found".
                var find = await GrnService.getGrnByRefNumber(RetrieveReferenceNumber, IsBillSettelment);
                RetrievedGrn = find ?? new GrnHeader();

                if (find == null)
                {
                    _ToastService.ShowWarning("Cannot find document");
                    return;
                }

                await CopyPOToGrn(find, Header);

                //MakingNewEntry
                Header.Id = 0;
                Header.ReferenceNumber = string.Empty;
                Header.DocumentStatusId = StandardDocumentStatus.NotPosted;
                Header.DocumentDate = DateTime.Now;


                _ToastService.ShowSuccess("Document reterived successfully");
                IsChangesHappend = true;
                IsEditing = false;
                await DetailsGrid.Refresh();
            }
            catch (Exception ex)
            {
                // Failures go to the inherited error handler with the current right-to-left
                // setting.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Copies header totals and terms and builds a fresh line for each source line.
        /// DocumentRefNumber ends as RetrieveReferenceNumber, and each line's location ends as the
        /// target header's location.
        /// </summary>
        public async Task CopyPOToGrn(GrnHeader PO, GrnHeader grnHeader)
        {
            grnHeader.SupplierId = PO.SupplierId;
            grnHeader.CurrencyId = PO.CurrencyId;
            grnHeader.IsDiscountByInvoice = PO.IsDiscountByInvoice;
            grnHeader.TaxType = PO.TaxType;
            grnHeader.DocumentRefNumber = PO.ReferenceNumber;

            grnHeader.DocumentTerms = PO.DocumentTerms;
            grnHeader.PriceGroupId = PO.PriceGroupId;
            grnHeader.DiscountPercent = PO.DiscountPercent;
            grnHeader.DiscountAmount = PO.DiscountAmount;
            grnHeader.TaxAmount = PO.TaxAmount;
            grnHeader.TotalAmount = PO.TotalAmount;
            grnHeader.DocumentRefNumber = RetrieveReferenceNumber;

            foreach (GrnDetail detail in PO.StockDetails)
            {
                GrnDetail stockDetail = new GrnDetail();
                stockDetail.ProductId = detail.ProductId;
                stockDetail.UnitOfMeasuresId = detail.UnitOfMeasuresId;
                // OrderedQty and Qty both start at the source quantity, and Price takes the source
                // UnitCost.
                stockDetail.OrderedQty = detail.Qty;
                stockDetail.Qty = detail.Qty;
                stockDetail.Price = detail.UnitCost;

                stockDetail.UnitCost = detail.UnitCost;
                stockDetail.FreeOfCost = detail.FreeOfCost;
                stockDetail.ProductCode = detail.ProductCode;
                stockDetail.ProductCodeTypeId = detail.ProductCodeTypeId;
                stockDetail.ProductName = detail.ProductName;
                // One server call per line fetches the latest stock of the product at the source
                // line's location; both the old and current stock start at that value.
                var stock = await GrnService.GetLatestStockDetail(detail.ProductId, detail.LocationId);
                stockDetail.OldStockQuantity = stock.StockQuantity;
                stockDetail.StockQuantity = stock.StockQuantity;

                stockDetail.TaxAmount = detail.TaxAmount;
                stockDetail.TaxPercentage = detail.TaxPercentage;
                stockDetail.TaxId = detail.TaxId;
                stockDetail.DiscountAmount = detail.DiscountAmount;
                stockDetail.DiscountPercentage = detail.DiscountPercentage;
                stockDetail.Amount = detail.Amount;
                stockDetail.FxNet = detail.FxNet;
                stockDetail.AdditionalCost = detail.AdditionalCost;
                stockDetail.Net = detail.Net;
                stockDetail.CurrencyRate = detail.CurrencyRate;
                stockDetail.ExactQty = detail.ExactQty;
                stockDetail.LocationId = detail.LocationId;
                stockDetail.LocationId = grnHeader.TargetLocationId;
                stockDetail.Products = detail.Products;
                stockDetail.PackageUnitRatio = detail.PackageUnitRatio;
                stockDetail.PackageUnitTypeId = detail.PackageUnitTypeId;
                stockDetail.ProductUnitId = detail.ProductUnitId;
                grnHeader.StockDetails.Add(stockDetail);
            }
        }

        public void changesInLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, UserLocationAccessView> args)
        {
            // Any location change only marks the document as changed; the new location is not used
            // to refetch stock.
            IsChangesHappend = true;
        }

        public void changesInReason(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte?, ReasonTypes> args)
        {
            // Switching reasons updates ChosenReasonType and the three editing-mode flags; it does
            // not mark the document as changed.
            ChosenReasonType = args.ItemData;
            CheckChoosenReason(args.ItemData);
        }

        /// <summary>
        /// Converts a unit quantity to the base unit: type 1 is unchanged, type 2 multiplies and
        /// type 3 divides by the ratio. For example, 3 at ratio 12 gives 36 or 0.25. A zero ratio
        /// in type 3, or any other type, gives 0.
        /// </summary>
        private double GetBaseQty(double qty, byte unitTypeId = 1, decimal unitRatio = 1)
        {
            switch (unitTypeId)
            {
                case 1:
                    return qty;

                case 2:
                    return qty * (double)unitRatio;

                case 3:
                    if (unitRatio != 0)
                        return qty / (double)unitRatio;
                    else
                        return 0;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// The inverse rule for prices: type 2 divides and type 3 multiplies by the ratio, so price
        /// 24 at ratio 12 gives 2 or 288. A zero ratio in type 2, or an unknown type, gives 0.
        /// </summary>
        private double? GetBasePrice(double? qty, byte unitTypeId = 1, decimal unitRatio = 1)
        {
            switch (unitTypeId)
            {
                case 1:
                    return qty;

                case 2:
                    if (unitRatio != 0)
                        return qty / (double)unitRatio;
                    else
                        return 0;

                case 3:
                    return qty * (double)unitRatio;

                default:
                    return 0;
            }
        }




        public async Task<bool> ValidateInsertedDetails()
        {
            // Reads the grid's pending batch changes and casts the added and changed records to
            // List<GrnDetail>.
            var data = await DetailsGrid.GetBatchChangesAsync();
            var AddedGrnDetails = (List<GrnDetail>)data.AddedRecords;
            var UpdatedGridDetails = (List<GrnDetail>)data.ChangedRecords;

            // Checks pending additions, then the header's lines, then pending changes, and stops
            // at the first invalid line; IsDetailValid has already shown its message.
            foreach (var detail in AddedGrnDetails)
            {
                if (!IsDetailValid(detail))
                {
                    return false;
                }
            }
            foreach (var detail in Header.StockDetails)
            {
                if (!IsDetailValid(detail))
                {
                    return false;
                }
            }
            foreach (var detail in UpdatedGridDetails)
            {
                if (!IsDetailValid(detail))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks in order: an inactive product, an empty product code, then Qty at or below zero
        /// in quantity mode, then UnitCost at or below zero in cost mode. The first failure shows a
        /// message with the line number.
        /// </summary>
        public bool IsDetailValid(GrnDetail detail)
        {
            if (detail.Products?.Disabled ?? false)
            {
                // The bracketed parts are passed to ReplaceAndTranslateTxt2 together with the
                // dictionary to build the message.
                string disableMsg = PODictionary.ReplaceAndTranslateTxt2($"Product inactive at row: [{detail.LineNumber}]");
                _ToastService.ShowWarning(disableMsg);
                return false;
            }

            if (detail.ProductCode.IsNullOrEmpty())
            {
                var errormsg = PODictionary.ReplaceAndTranslateTxt2($"Please check ([{TranslateTxt("Product Code")}]) at row: [{detail.LineNumber}]");
                _ToastService.ShowWarning(errormsg);
                return false;
            }

            if(QtyDiffChange && detail.Qty <= 0)
            {
                var errorMsg = PODictionary.ReplaceAndTranslateTxt2($"Please check ([{GetColumnQtyName()}]) at row: [{detail.LineNumber}]");
                _ToastService.ShowWarning(errorMsg);
                return false;
            }

            if(AllowCostChange && detail.UnitCost <= 0)
            {
                var errorMsg = PODictionary.ReplaceAndTranslateTxt2($"Please check ([{TranslateTxt("Cost")}]) at row: [{detail.LineNumber}]");
                _ToastService.ShowWarning(errorMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the chosen reason's rules to every line. The first failure is rethrown as one
        /// message with the translated field name and line number, which SaveBatchHandler catches
        /// and shows.
        /// </summary>
        public void ValidateDetails()
        {
            foreach (var detail in Header.StockDetails)
            {
                try
                {
                    InventoryTransactionValidations.ValidateAdjustmentDetail(detail, ChosenReasonType);
                }
                catch (InventoryDetailException e)
                {
                    string errorMsg = TranslateTxt("Please check value");
                    string italic = TranslateTxt(e.Message);
                    string lineNum = TranslateTxt("At line");

                    string cost = $"{errorMsg} ({italic}) =. {lineNum} {detail.LineNumber}";
                    throw new InventoryDetailException(cost, "");
                }
            }
        }


        public async Task<bool> HasDuplicates()
        {
            if (DetailsGrid != null)
            {
                // Any open cell edit is ended before grouping the header's lines.
                await DetailsGrid.EndEditAsync();
            }
            var items = Header.StockDetails.GroupBy(c => (c.ProductId, c.UnitOfMeasuresId)).Where(g => g.Skip(1).Any()).SelectMany(c => c).ToList();
            if(items.Count() > 0)
            {
                string lineNumbers = string.Join(",", items.Select(x => x.LineNumber));
                _ToastService.ShowWarning(TranslateTxt("A product cannot have more than one entry with the same product unit. Please review lines") + " " + lineNumbers);
                return true;
            }
            return false;

        }

        public void ChangeInPOTerms(string input)
        {
            IsChangesHappend = true;
            Header.Remarks = input;
        }

        /// <summary>
        /// Converts a base quantity to the chosen unit: type 2 divides and type 3 multiplies by the
        /// ratio, so 24 at ratio 12 gives 2 or 288. A null quantity stays null, while a zero ratio
        /// in type 2 or an unknown type gives 0.
        /// </summary>
        public double? ConvertFromBaseToUnit(double? qty, byte unitTypeId, decimal unitRatio)
        {
            switch (unitTypeId)
            {
                case 1:
                    return qty;

                case 2:
                    if (unitRatio != 0)
                        return qty / (double)unitRatio;
                    else
                        return 0;

                case 3:
                    return qty * (double)unitRatio;

                default:
                    return 0;
            }
        }

        public bool AllowDeleteSelectedRows()
        {
            // Deletion needs at least one selected row and line editing switched on; a missing
            // grid gives false.
            return DetailsGrid?.SelectedRecords.Count > 0 && EnableDetailsEdit;
        }

        public bool CheckShowDelete()
        {
            // Only category 1 reasons can show Delete. The document also needs the DELETE
            // permission, no unsaved changes, status 1, to be already saved, and either voucher
            // deletion allowed or no voucher.
            if (ChosenReasonType.ReasonTypeCategoryId != 1)
                return false;

            if (Perms.ContainsKey("DELETE") && !IsChangesHappend && Header.DocumentStatusId == 1 && !isNew && (AllowVoucherDeletion || (Header.VoucherRefId ?? 0) == 0))
            {
                return true;
            }
            return false;
        }

        public async Task Delete()
        {
            try
            {
                // After deletion the header is reloaded by POId and the page is locked; a failure
                // is passed on to the caller.
                await GrnService.DeleteGrnHeader(Header.Id);
                Header = await GrnService.getSingleGrnHeader(POId);
                EnableDetailsEdit = false;
                EnableHeaderEdit = false;
                IsApproved = true;
                StateHasChanged();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool CheckShowCreateVoucher()
        {
            // Only posted documents whose reason allows vouchers qualify. With no voucher yet it
            // returns true; with a voucher it returns true only when voucher deletion is off and
            // the voucher status is 1.
            if (Header.DocumentStatusId == StandardDocumentStatus.Posted && ChosenReasonType.AllowVoucherCreation)
            {
                if (Header.VoucherRefId == default)
                {
                    return true;
                }
                else
                {
                    if (!AllowVoucherDeletion && Header.VoucherStatusId == 1)
                        return true;
                }
            }
            return false;
        }

        public async Task CloseActionSplit()
        {
            await ActionTooltip.CloseAsync();
        }

        public async Task ToolbarClickHandler(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            // The add icon runs this page's validated AddNewDetail, and cancelling stops the
            // grid's own add.
            if (args.Item.PrefixIcon == "e-add")
            {
                await AddNewDetail();
                args.Cancel = true;
            }
            // The Actions item is matched by its translated caption; the selection is captured
            // before the tooltip opens.
            if (args.Item.Text == TranslateTxt("Actions"))
            {
                GetselectedProductsExport();
                await ActionTooltip.OpenAsync();
                args.Cancel = true;
            }
        }

        public void GetselectedProductsExport()
        {
            // Collects the product ids of the selected rows; with no grid the list is empty.
            List<int> values = (GetActiveGrid()?.SelectedRecords ?? new List<GrnDetail>()).Select(p => p.ProductId).ToList();
            productExcelParameters.ProductsId = values;
        }

        public async Task AddNewDetail()
        {
            // The inherited preparation step runs first. Duplicates short-circuit the check so row
            // validation is skipped, and any failure stops the new line from being added.
            BeforeAddNewDetail();
            if (await HasDuplicates() || !await ValidateInsertedDetails())
            {
                return;
            }
            await AddNewDetailToGrid();
        }

        public bool CheckShowUnPost()
        {
            if (ChosenReasonType.ReasonTypeCategoryId != 1)
                return false;

            // Unposting needs a posted, approved, saved document without unsaved changes and the
            // UnPost permission, in addition to a category 1 reason.
            if (Header.DocumentStatusId == StandardDocumentStatus.Posted && IsApproved && !isNew && !IsChangesHappend && Perms.ContainsKey("UnPost"))
            {
                return true;
            }
            return false;
        }

        public bool ShowPostButton()
        {
            // Posting is offered only for a saved, unapproved document with no unsaved changes,
            // not in PreDoc status, and with line editing closed.
            if (!IsApproved && !isNew && !IsChangesHappend && Header.DocumentStatusId != StandardDocumentStatus.PreDoc && !EnableDetailsEdit)
            {
                return true;
            }
            return false;
        }
        public void CheckChoosenReason(ReasonTypes reason)
        {
            // Null flags on the reason count as false, so a reason with none set leaves no editing
            // mode active.
            StockQuantityChange = reason.Stock.GetValueOrDefault();

            QtyDiffChange = reason.Qty.GetValueOrDefault();

            AllowCostChange = reason.Cost.GetValueOrDefault();
        }

        public void ChangeUOMCalculatePrice(Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp.UOMChooseArgs args, GrnDetail detail)
        {
            // Converts UnitCost from the previously chosen unit to the new one; on the first
            // choice, when there is no previous unit, the cost is kept.
            if (args.PrevChosenUnit != null)
            {
                detail.UnitCost = detail.ConvertPriceFromChoosenUnitToOtherChosenUnit(detail.UnitCost, args.PrevChosenUnit.UnitOfMeasure.UnitTypeId, args.PrevChosenUnit.PackUnits);
            }
        }
        public string GetTotalCostSum()
        {
            double sum = 0;

            foreach (var item in Header.StockDetails)
            {
                sum += GetTotalCost(item);
            }
            // Sums every line's cost and formats it with the company's decimal format built on
            // load.
            return string.Format(UserCurrencyFormat, sum);
        }

        public double GetTotalCost(GrnDetail PODetail)
        {
            // Outside quantity mode, and when not a bill settlement, the cost is UnitCost times
            // QtyDifference, with a null product giving 0. Otherwise it is the absolute value of
            // UnitCost times Qty, so cost 2.5 and Qty -4 gives 10.
            if (!QtyDiffChange && !IsBillSettelment)
            {
                return PODetail.UnitCost * PODetail.QtyDifference ?? 0;
            }
            return Math.Abs(PODetail.UnitCost * PODetail.Qty);
        }

        public async Task NewBarcodeAdded(string barcode)
        {
            // The new barcode is written into the remembered line and resolved like a typed code
            // before the edit is closed.
            PODetailToEdit.ProductCode = barcode;

            await AutoFill(PODetailToEdit);
            await DetailsGrid.CloseEditAsync();
        }

        public async Task NameChosen(string sku, int? productId, GrnDetail grnDetail)
        {
            // Choosing the product the line already has does nothing; an empty SKU clears the line
            // instead of looking it up.
            if (productId == grnDetail.ProductId)
            {
                return;
            }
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

        public Inventory_Pages.Products.CreateProducts.CreateProductDialog CreateProductDialogRef { get; set; }
        public async Task OpenAddNewProductDialog()
        {
            // Opens the product-creation dialog, reached from AutoFill when the user agrees to add
            // a missing product.
            await CreateProductDialogRef.OpenDialogFromTransactions();
        }

        public async Task NewProRefAdded(string proRef)
        {
            // Same flow as NewBarcodeAdded, but for a new product reference.
            PODetailToEdit.ProductCode = proRef;
            await AutoFill(PODetailToEdit);
            await DetailsGrid.CloseEditAsync();
        }


        public async Task CommandClicked(CommandClickEventArgs<GrnDetail> args)
        {
            // The command column is matched by its untranslated title.
            if (args.CommandColumn.Title == "Product History")
                await ShowProductHistory(args.RowData.ProductId);
        }

        public async Task DeleteSelectedRecords()
        {
            // With DetailsGrid present, the selected rows are only removed from the header until
            // the next save; otherwise they are deleted on the server at once.
            List<GrnDetail> detailItems = await GetActiveGrid()?.GetSelectedRecordsAsync();
            if (DetailsGrid != null)
            {
                detailItems.ForEach(x =>
                {
                    Header.StockDetails.Remove(x);
                });
                await DetailsGrid.Refresh();
            }
            else
            {
                await GrnService.DeleteDetails(detailItems);
                await GetActiveGrid().Refresh();
            }
            await ActionTooltip.CloseAsync();
        }


        public async Task OnKeyDown(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args, GrnDetail PODetail)
        {
            // F9 opens product search only while line editing is enabled; Enter and ArrowDown move
            // down and ArrowUp moves up.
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
            // The neighbour is found by LineNumber plus or minus one; with no line below, moving
            // down adds a new line, and moving up past the first line does nothing.
            var getNext = Header.StockDetails.FirstOrDefault(x => x.LineNumber == prevDetail.LineNumber + (isDown ? 1 : -1))?.TempKey;
            if (!getNext.HasValue)
            {
                if (isDown)
                {
                    await AddNewDetail();
                }
            }
        }

        public string GetColumnQtyName()
        {
            // The quantity column header reads "Physical Qty" in stock mode and "Qty Difference"
            // otherwise, and row error messages reuse this name.
            if(!StockQuantityChange)
            {
               return TranslateTxt("Qty Difference");
            }
            return TranslateTxt("Physical Qty");
        }
    }
}
