/*
 * A modal component, built in code rather than markup, that lists inventory documents and journal
 * vouchers for one financial month under a header saying the month cannot be closed while unposted
 * documents remain. openDialog must run first. It sets both grid data URLs from the month id,
 * loads the translation dictionary, document statuses and accounting document type names, and then
 * makes the dialog visible. Each grid pages its rows from its URL through a WebApiAdaptor.
 * Double-clicking a voucher opens a second dialog holding a JournalEntry, and double-clicking an
 * inventory row opens the captured TransactionDetailsModal. Closing either child dialog refreshes
 * the matching grid through its captured reference.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.AccountingPages.Journals;
using TransactionDetailsModal = EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.TransactionDetailsModal;
using InventoryStatus = EldeLin.Blazor.Shared.Components.Utilities.InventoryStatus;
using Status = EldeLin.Blazor.Shared.Components.Utilities.Status;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    public class DraftDocumentsModal : ComponentBase
    {

        [Inject] public IGrnService GrnService { get; set; } // Inventory Service
        [Inject] public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public DocumentTypeService DocTypeService { get; set; }
        [Inject]
        public NavigationManager navManager { get; set; }

        public int MonthId { get; set; }
        /// <summary>
        /// Bound to the main dialog's Visible attribute. openDialog sets it to true, and the
        /// VisibleChanged callback writes false back when the user closes the dialog.
        /// </summary>
        public bool Renderpage {get;set;}
        /// <summary>
        /// Looks the text up as a key in StockDictionary and returns null when the key is absent.
        /// Labels rendered before openDialog loads the dictionary, or with untranslated keys,
        /// therefore come out empty.
        /// </summary>
        public string TranslateTxt(string Txt) => StockDictionary.GetValueOrDefault(Txt);

        /// <summary>
        /// Stays empty until openDialog builds it from the month id, so the grid's data manager
        /// gets the month-specific URL only on renders after that call.
        /// </summary>
        public string InventoryDataUrl { get; set; } = string.Empty;
        public string JournalsDataUrl { get; set; } = string.Empty;
        /// <summary>
        /// Replaced wholesale by openDialog with the dictionary that GrnService.GetDictionary
        /// returns for 169.
        /// </summary>
        public Dictionary<string, string> StockDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Maps a voucher's byte DocumentTypeId to its display name for the ACC module. The voucher
        /// grid's Document Type column reads from it.
        /// </summary>
        public Dictionary<byte, string> DocTypesDic { get; set; } = new Dictionary<byte, string>();
        /// <summary>
        /// These starting instances are overwritten by AddComponentReferenceCapture once each grid
        /// renders, so VoucherClose and TransactionClose refresh the grid actually on screen.
        /// </summary>
        public SfGrid<VoucherHDto> VouchersGrid { get; set; } = new SfGrid<VoucherHDto>();
        public SfGrid<TransactionHeaderParentView> TransactionsGrid { get; set; } = new SfGrid<TransactionHeaderParentView>();

        public List<DocumentStatus> DocumentStatuses { get; set; }

        /// <summary>
        /// Passed as Id to the JournalEntry inside the voucher dialog, so it must be set before
        /// ShowVoucherDialog turns true.
        /// </summary>
        public int SelectedDocId { get; set; }
        public bool ShowVoucherDialog { get; set; }
        public byte SelectedDocTypeId { get; set; }
        

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree and null until the first render.
        /// ViewInventoryDocument depends on that render having happened.
        /// </summary>
        public TransactionDetailsModal TransactionDetailsModal { get; set; }
        /// <summary>
        /// Loads everything the dialog needs for the given month and then shows it. A month id of 0
        /// counts as no selection: it shows a warning, loads nothing and leaves the dialog hidden.
        /// Any failing service call is rethrown unchanged before Renderpage is set, so the dialog
        /// stays closed. For example, MonthId 7 gives the URLs
        /// api/Grn/GetDocumentsByFinacialMonth?MonthId=7 and
        /// api/Voucher/GetVouchersByFinancialMonth?MonthId=7.
        /// </summary>
        public async Task openDialog(int MonthId) {
            try
            {
                if (MonthId == 0)
                {
                    this.ToastService.ShowWarning("No Month Selected");
                    return;
                }

                InventoryDataUrl = $"api/Grn/GetDocumentsByFinacialMonth?MonthId={MonthId}";
                JournalsDataUrl = $"api/Voucher/GetVouchersByFinancialMonth?MonthId={MonthId}";
                // All three loads are awaited one after another before Renderpage is set, so
                // translated headers and document type names are already present on the first
                // visible render.
                StockDictionary = await GrnService.GetDictionary(169);
                DocumentStatuses = (await PurchaseOrderService.getAllDocumentStatus()).ToList();
                DocTypesDic = await DocTypeService.GetModuleDocTypes("ACC");
                Renderpage = true;
                // Blazor re-renders on its own only after this component's event callbacks. This
                // explicit request makes the dialog appear with the new URLs when openDialog is
                // called from elsewhere.
                StateHasChanged();
            }
            catch (Exception) { throw; }            
        }

        /// <summary>
        /// Records the id and type of the double-clicked voucher and opens the second dialog. The
        /// re-render then passes SelectedDocId to JournalEntry.
        /// </summary>
        public void ViewVoucher(RecordDoubleClickEventArgs<VoucherHDto> args) {

            SelectedDocId = args.RowData.Id;
            SelectedDocTypeId = args.RowData.DocumentTypeId;
            ShowVoucherDialog = true;
            StateHasChanged();
        }
        /// <summary>
        /// DocumentPageUrl is used only as a check. A null result means the row's document type has
        /// no page, so a warning is shown and no modal opens. Otherwise the modal opens with the
        /// row's id and type.
        /// </summary>
        public void ViewInventoryDocument(RecordDoubleClickEventArgs<TransactionHeaderParentView> args) {

            var url = DocumentTypes.DocumentPageUrl(args.RowData.DocumentTypeId);

            if (url == null)
            {
                this.ToastService.ShowWarning("No Page to Navigate To");
                return;
            }

            TransactionDetailsModal.OpenModal(args.RowData.Id, args.RowData.DocumentTypeId);
        }

        /// <summary>
        /// Refresh makes the grid query its Url again, so changes made while viewing a voucher
        /// appear without reopening the month dialog.
        /// </summary>
        public async Task VoucherClose()
        {
            await VouchersGrid.Refresh();
        }
        public async Task TransactionClose()
        {
            await TransactionsGrid.Refresh();
        }

        /// <summary>
        /// Renders three sibling components: the month dialog with two tabs, the voucher detail
        /// dialog, and the transaction details modal. Sequence numbers are fixed literals at each
        /// call site so Blazor's diff can match frames between renders. Each separately built
        /// RenderFragment, such as BuildGridSettings, starts its own numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "IsModal", true);
            builder.AddAttribute(2, "ShowCloseIcon", true);
            builder.AddAttribute(3, "Width", "80%");
            builder.AddAttribute(4, "Visible", Renderpage);
            // Two-way binding for Visible. Without it, closing the dialog with the icon would
            // leave Renderpage true, and a later openDialog setting true again would not count as
            // a change, so the dialog would not reopen.
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => Renderpage = value));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(7);
                dialog.AddAttribute(8, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(9, "h3");
                    header.OpenElement(10, "b");
                    // Goes through TranslateTxt, so the header is empty if the dictionary lacks
                    // this exact sentence as a key.
                    header.AddContent(11, TranslateTxt("Cannot Close month Because there are Documents that have not been posted"));
                    header.CloseElement();
                    header.CloseElement();
                }));
                dialog.AddAttribute(12, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfTab>(13);
                    content.AddAttribute(14, "ChildContent", (RenderFragment)(tab =>
                    {
                        tab.OpenComponent<TabItems>(15);
                        tab.AddAttribute(16, "ChildContent", (RenderFragment)(items =>
                        {
                            items.OpenComponent<TabItem>(17);
                            items.AddAttribute(18, "HeaderTemplate", (RenderFragment)(itemHeader => itemHeader.AddContent(19, TranslateTxt("Inventory Documents"))));
                            // The method group becomes a RenderFragment, so the grid is built only
                            // when the tab renders its content and reads InventoryDataUrl at that
                            // moment.
                            items.AddAttribute(20, "ContentTemplate", (RenderFragment)BuildTransactionsGrid);
                            items.CloseComponent();

                            items.OpenComponent<TabItem>(21);
                            items.AddAttribute(22, "HeaderTemplate", (RenderFragment)(itemHeader => itemHeader.AddContent(23, TranslateTxt("Journal Entries"))));
                            items.AddAttribute(24, "ContentTemplate", (RenderFragment)BuildVouchersGrid);
                            items.CloseComponent();
                        }));
                        tab.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(25);
            builder.AddAttribute(26, "IsModal", true);
            builder.AddAttribute(27, "ShowCloseIcon", true);
            builder.AddAttribute(28, "Visible", ShowVoucherDialog);
            builder.AddAttribute(29, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => ShowVoucherDialog = value));
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogEvents>(31);
                // When the voucher dialog closes, VoucherClose refreshes the voucher grid. The
                // callback ignores the BeforeCloseEventArgs.
                dialog.AddAttribute(32, "OnClose", EventCallback.Factory.Create<BeforeCloseEventArgs>(this, VoucherClose));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogTemplates>(33);
                dialog.AddAttribute(34, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<JournalEntry>(35);
                    content.AddAttribute(36, "Id", SelectedDocId);
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // Rendered on every pass rather than only when needed, so the reference captured below
            // exists whenever a grid row is double-clicked. Its DialogClosed callback refreshes
            // the inventory grid.
            builder.OpenComponent<TransactionDetailsModal>(37);
            builder.AddAttribute(38, "DialogClosed", EventCallback.Factory.Create(this, TransactionClose));
            builder.AddComponentReferenceCapture(39, value => TransactionDetailsModal = (TransactionDetailsModal)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shared by both grids, which nest it inside GridEditSettings. It turns on content text
        /// wrapping and menu-style filters, and pages 10 rows at a time with 5 page links and size
        /// choices of 5, 10, 20 or 50.
        /// </summary>
        private void BuildGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridTextWrapSettings>(0);
            builder.AddAttribute(1, "WrapMode", Syncfusion.Blazor.Grids.WrapMode.Content);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(2);
            builder.AddAttribute(3, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(4);
            builder.AddAttribute(5, "PageCount", 5);
            builder.AddAttribute(6, "PageSize", 10);
            builder.AddAttribute(7, "PageSizes", new string[] { "5", "10", "20", "50" });
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the inventory grid. Offline false with WebApiAdaptor sends each paging and
        /// filtering request to InventoryDataUrl instead of loading every row once.
        /// </summary>
        private void BuildTransactionsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<TransactionHeaderParentView>>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEditSettings>(2);
                grid.AddAttribute(3, "ChildContent", (RenderFragment)BuildGridSettings);
                grid.CloseComponent();

                grid.OpenComponent<SfDataManager>(4);
                grid.AddAttribute(5, "Offline", false);
                grid.AddAttribute(6, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                grid.AddAttribute(7, "Url", InventoryDataUrl);
                grid.CloseComponent();

                grid.OpenComponent<GridEvents<TransactionHeaderParentView>>(8);
                grid.AddAttribute(9, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<TransactionHeaderParentView>>(this, ViewInventoryDocument));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(10);
                grid.AddAttribute(11, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(12);
                    columns.AddAttribute(13, "Field", "ReferenceNumber");
                    columns.AddAttribute(14, "HeaderText", TranslateTxt("Reference Number"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(15);
                    columns.AddAttribute(16, "Field", "TargetLocationName");
                    columns.AddAttribute(17, "HeaderText", TranslateTxt("Location"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(18);
                    columns.AddAttribute(19, "Field", "DocumentDate");
                    columns.AddAttribute(20, "HeaderText", TranslateTxt("Date"));
                    columns.AddAttribute(21, "AllowSearching", false);
                    columns.AddAttribute(22, "Format", "d");
                    // Typed as Date with the short date format "d", so values display and filter
                    // as dates rather than text.
                    columns.AddAttribute(23, "Type", Syncfusion.Blazor.Grids.ColumnType.Date);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(24);
                    columns.AddAttribute(25, "Field", "ItemCounts");
                    columns.AddAttribute(26, "HeaderText", TranslateTxt("Item Count"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(27);
                    columns.AddAttribute(28, "HeaderText", TranslateTxt("Status"));
                    columns.AddAttribute(29, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    // The column has no Field and shows an InventoryStatus badge instead. If the
                    // context is not a TransactionHeaderParentView, a new empty instance is used,
                    // so the badge gets that type's default DocumentStatusId.
                    columns.AddAttribute(30, "Template", (RenderFragment<object>)(context => status =>
                    {
                        var document = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                        status.OpenComponent<InventoryStatus>(31);
                        status.AddAttribute(32, "StatusId", document.DocumentStatusId);
                        status.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // Keeps TransactionsGrid pointing at the live grid so TransactionClose can refresh it.
            builder.AddComponentReferenceCapture(33, value => TransactionsGrid = (SfGrid<TransactionHeaderParentView>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the voucher grid the same way as the inventory grid but reads JournalsDataUrl.
        /// Double-clicking a row opens the voucher dialog through ViewVoucher.
        /// </summary>
        private void BuildVouchersGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<VoucherHDto>>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEditSettings>(2);
                grid.AddAttribute(3, "ChildContent", (RenderFragment)BuildGridSettings);
                grid.CloseComponent();

                grid.OpenComponent<SfDataManager>(4);
                grid.AddAttribute(5, "Offline", false);
                grid.AddAttribute(6, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                grid.AddAttribute(7, "Url", JournalsDataUrl);
                grid.CloseComponent();

                grid.OpenComponent<GridEvents<VoucherHDto>>(8);
                grid.AddAttribute(9, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<VoucherHDto>>(this, ViewVoucher));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(10);
                grid.AddAttribute(11, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(12);
                    columns.AddAttribute(13, "Field", "VoucherCode");
                    columns.AddAttribute(14, "HeaderText", TranslateTxt("Code"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(15);
                    columns.AddAttribute(16, "Field", "VoucherDescription");
                    columns.AddAttribute(17, "HeaderText", TranslateTxt("Description"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(18);
                    columns.AddAttribute(19, "Field", "DocumentTypeId");
                    columns.AddAttribute(20, "HeaderText", TranslateTxt("Document Type"));
                    // Replaces the raw type id with its name from DocTypesDic. A type id missing
                    // from the dictionary renders an empty span.
                    columns.AddAttribute(21, "Template", (RenderFragment<object>)(context => docType =>
                    {
                        var voucher = context as VoucherHDto;
                        docType.OpenElement(22, "span");
                        docType.AddContent(23, DocTypesDic.GetValueOrDefault(voucher.DocumentTypeId));
                        docType.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(24);
                    columns.AddAttribute(25, "Field", "StatusId");
                    columns.AddAttribute(26, "HeaderText", TranslateTxt("Status"));
                    // Renders the shared Status component with the voucher's status name and id,
                    // marked with module code ACC.
                    columns.AddAttribute(27, "Template", (RenderFragment<object>)(context => status =>
                    {
                        var voucher = context as VoucherHDto;
                        status.OpenComponent<Status>(28);
                        status.AddAttribute(29, "StatusName", voucher.StatusName);
                        status.AddAttribute(30, "StatusId", voucher.StatusId);
                        status.AddAttribute(31, "ModuleCode", "ACC");
                        status.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // Keeps VouchersGrid pointing at the live grid so VoucherClose can refresh it.
            builder.AddComponentReferenceCapture(32, value => VouchersGrid = (SfGrid<VoucherHDto>)value);
            builder.CloseComponent();
        }
    }
}
