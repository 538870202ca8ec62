/*
 * Code-behind bases for Blazor list pages that show transaction document headers in Syncfusion
 * grids. DocumentListBase relies on TransactionHeadersParentComponentBase for loading, then
 * narrows the grid by passing WhereFilter queries to the inherited Filter, and it swaps the grid's
 * column filters for values held in HeaderFilter. Each class deletes in two steps: clicking the
 * delete icon cancels the grid's own action, stores the row and shows a confirmation modal, and
 * ConfirmDelete calls the service only when the modal reports a yes. DocumentListAssetsBase loads
 * its own permissions, dictionary, headers, locations, statuses and types, while
 * DocumentListPricingEntryBase loads extra data after the base initialization.
 */
using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using PricingEntryHeader = EldeLin.Domain.InventoryQuavoto.PricingEntryHeader;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// List page base for transaction headers; it adds filtering, row styling and delete
    /// confirmation on top of the inherited loading and services.
    /// </summary>
    public class DocumentListBase : TransactionHeadersParentComponentBase
    {
        [Inject]public LanguageHelper languageHelper { get; set; }   
        public string deleteMessage { get; set; } = string.Empty;
        /// <summary>
        /// Twenty rows per page unless the page changes it.
        /// </summary>
        public PaginationParams Params { get; set; } = new PaginationParams() { PageSize = 20 };
        /// <summary>
        /// Row picked for deletion in OnCommandClicked and read by ConfirmDelete; it stays null
        /// until a delete icon is clicked.
        /// </summary>
        public PurchaseOrderHeader POHtoDelete;
        public List<PurchaseOrderHeader> POHeaders { get; set; }
        public SfGrid<PurchaseOrderHeader> PurchaseOrderListGrid { get; set; }
        public MetaData metaData { get; set; } = new MetaData();
        [Inject]
        public IToastService ToastService { get; set; }
        public DeleteConfirmModal DeleteConfirmation { get; set; }

        /// <summary>
        /// The base initialization is awaited first so the filters below work with whatever state
        /// it has set up.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            await base.OnInitializedAsync();

            FilterIsApprovedOnly();
        }

        /// <summary>
        /// Three independent checks, each of which may call Filter with its own single-predicate
        /// query; when more than one matches, Filter is called more than once in this order.
        /// </summary>
        public void FilterIsApprovedOnly()
        {   
            // When the list is opened to pick a source document, only approved documents are
            // shown.
            if (CallerId == (byte)DocumentCallFlag.SourceDocument)
            {
                var whereFilterObject =new WhereFilter();

                whereFilterObject = WhereFilter.And(new List<WhereFilter>()
                {
                    new WhereFilter()
                    {
                        Condition = "or",
                        Field = "DocumentStatusId",
                        value=(int)StatusesEnum.Approved,
                        Operator ="equal"
                    }
                });
                Query query = new Query().Where(whereFilterObject);
                Filter(query);
            }

            // Delivery order lists are limited to rows whose SourceType equals 2.
            if (DocumentTypeId == (byte)DocTypesCode.DeliveryOrder)
            {
                var whereFilterObject = new WhereFilter();

                whereFilterObject = WhereFilter.And(new List<WhereFilter>()
                {
                    new WhereFilter()
                    {
                        Condition = "or",
                        Field = "SourceType",
                        value=2,
                        Operator ="equal"
                    }
                });
                Query query = new Query().Where(whereFilterObject);
                Filter(query);
            }

            // Only the first entry of FilteredDocStatusesId is used; for a list holding statuses 1
            // and 5, rows are filtered to status 1 alone.
            if (FilteredDocStatusesId.Count > 0)
            {
                byte id = (byte)FilteredDocStatusesId.First();
                var whereFilterObject = new WhereFilter();

                whereFilterObject = WhereFilter.And(new List<WhereFilter>()
                {
                    new WhereFilter()
                    {
                        Condition = "or",
                        Field = "DocumentStatusId",
                        value=Convert.ToByte(id),
                        Operator ="equal"
                    }
                });
                Query query = new Query().Where(whereFilterObject);
                Filter(query);
            }
        }

        public async Task ClearFiltering()
        {
            await PurchaseOrderListGrid.ClearFilteringAsync();
        }

        /// <summary>
        /// Called with the user's answer from the modal; false does nothing. On true it deletes the
        /// stored row, reloads POHeaders for the current document type, shows a localized toast,
        /// closes the modal and refreshes the grid.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                // Depends on OnCommandClicked having set POHtoDelete before the modal was shown.
                await PurchaseOrderService.DeleteDocument(POHtoDelete.Id);
                POHeaders = (await PurchaseOrderService.getDocumentsListById(DocumentTypeId)).ToList();
                this.ToastService.ShowSuccess(StockDictionary["Delivery order deleted successfully."]);
                DeleteConfirmation.close();
                await PurchaseOrderListGrid.Refresh();
            }

        }

        /// <summary>
        /// The delete button is recognized only by its exact IconCss string, so changing those
        /// classes in the markup stops this handler from reacting. Cancel stops the grid's built-in
        /// delete so that nothing is removed before confirmation.
        /// </summary>
        public void OnCommandClicked(CommandClickEventArgs<PurchaseOrderHeader> args)
        {
            if (args.CommandColumn.ButtonOption.IconCss == "e-icons e-delete colorRed")
            {
                args.Cancel = true;
                POHtoDelete = args.RowData;
                // The reference number is quoted inside the prompt, e.g. Ref#: "PO-12".
                deleteMessage = "Are you sure you want to delete Purchase Order with Ref#: " + "\"" + args.RowData.ReferenceNumber + "\"" + " ?";
                DeleteConfirmation.Show();
            }
        }
        /// <summary>
        /// Tags rows in status Deleted or Approved, or with raw status 8 or 3, with the class
        /// e-removeDeletecommand.
        /// </summary>
        public void RowBound(RowDataBoundEventArgs<PurchaseOrderHeader> args)
        {
            if (args.Data.DocumentStatusId == (byte)StatusesEnum.Deleted || args.Data.DocumentStatusId == (byte)StatusesEnum.Approved ||  args.Data.DocumentStatusId == 8 || args.Data.DocumentStatusId == 3)
            {
                args.Row.AddClass(new string[1] { "e-removeDeletecommand" });
            }
        }

      
        /// <summary>
        /// Cancels the grid's own filter action and sets one Equal filter on the current column
        /// with the given value, then refreshes the grid.
        /// </summary>
        private async Task CreateNewFilter(object value, ActionEventArgs<PurchaseOrderHeader> args)
        {
            args.Cancel = true;
            // FilterSettings.Columns can be null before any filtering, so an empty list is created
            // before it is used.
            if (PurchaseOrderListGrid.FilterSettings.Columns == null)
            {
                PurchaseOrderListGrid.FilterSettings.Columns = new List<GridFilterColumn>();
            }
            if (PurchaseOrderListGrid.FilterSettings.Columns.Count > 0)
            {
                // Removing earlier entries for the same field keeps at most one filter per column,
                // so filtering again replaces the old value instead of adding to it.
                PurchaseOrderListGrid.FilterSettings.Columns.RemoveAll(c => c.Field == args.CurrentFilteringColumn);
            }
            // The column's Uid is looked up so the new filter is tied to the grid column; if no
            // column matches, an empty Uid is used.
            var uid = (await PurchaseOrderListGrid.GetColumns()).FirstOrDefault(x => x.Field == args.CurrentFilteringColumn)?.Uid ?? "";
            PurchaseOrderListGrid.FilterSettings.Columns.Add(new GridFilterColumn()
            {
                Field = args.CurrentFilteringColumn,
                Operator = Syncfusion.Blazor.Operator.Equal,
                Predicate = "and",
                Value = value,
                Uid = uid
            });
            PurchaseOrderListGrid.Refresh();
        }
        /// <summary>
        /// Maps the column being filtered to the matching HeaderFilter value. Other columns match
        /// no case, so Cancel is never set and the grid applies its own filter.
        /// </summary>
        private async Task FilterGrid(ActionEventArgs<PurchaseOrderHeader> args)
        {
            switch (args.CurrentFilteringColumn)
            {
                case "SupplierId":
                    await CreateNewFilter(HeaderFilter.SupplierId, args);
                    break;
                case "TargetLocationId":
                    await CreateNewFilter(HeaderFilter.LocationId, args);
                    break;
                case "DocumentStatusId":
                    await CreateNewFilter(HeaderFilter.StatusId, args);
                    break;
                case "CurrencyId":
                    await CreateNewFilter(HeaderFilter.CurrencyId, args);
                    break;
            }
        }

        /// <summary>
        /// Grid action hook: before a filter menu opens on any column other than date, item count
        /// or list total, its operator choices are replaced; when a filter is applied, it goes to
        /// FilterGrid.
        /// </summary>
        public async Task OnActionBegin(ActionEventArgs<PurchaseOrderHeader> args)
        {
            if (args.RequestType is Syncfusion.Blazor.Grids.Action.FilterBeforeOpen && args.ColumnName != "DocumentDate" && args.ColumnName != "ItemCounts" && args.ColumnName != "TotalAmountForList")
            {
                args.FilterOperators = CustomIDOperator; 
            }


            if (args.RequestType is Syncfusion.Blazor.Grids.Action.Filtering)
            {
                await FilterGrid(args);
            }
        }

      
    }





    /// <summary>
    /// Assets list page base that loads all its own data instead of calling a base initialization.
    /// </summary>
    public class DocumentListAssetsBase : TransactionHeadersParent
    {

        public string deleteMessage { get; set; } = string.Empty;
        public PaginationParams Params { get; set; } = new PaginationParams() { PageSize = 20 };
        public bool TotalAmountVisibility;
        public Dictionary<string, string> StockDictionary { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        [Inject] public IAssetsDocumentsService AssetsPurchaseOrderService { get; set; }
        public List<AssetsDocumentHeaderView> POHeaders { get; set; }
        public List<DocumentTypeViewModel> DocumentsTypes { get; set; }
        public SfGrid<AssetsDocumentHeaderView> PurchaseOrderListGrid { get; set; }
        public MetaData metaData { get; set; } = new MetaData();
        /// <summary>
        /// Starts with one placeholder status so the list is not empty before OnInitializedAsync
        /// replaces it with the service's list.
        /// </summary>
        public List<DocumentStatus> DocumentStatuses = new List<DocumentStatus>() { new DocumentStatus(){ Id = 80, StatusName = "none" } };
        public List<UserLocationAccessView> UserLocations { get; set; }
        [Inject] public IGrnService GrnService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        /// <summary>
        /// Permissions are read for the screen that matches the document type; any type not in the
        /// switch keeps the empty Perms dictionary. The remaining loads run one after another, and
        /// the total column is shown for every type except purchase quotations.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            switch (DocumentTypeId)
            {
                case (byte)DocTypesCode.PurchaseQuotation: Perms = await authService.GetUserScreenPerms(ScreenCodes.PurchaseQuotationScreenCode); break;
                case (byte)DocTypesCode.PurchaseInvoice: Perms = await authService.GetUserScreenPerms(ScreenCodes.PurchaseInvoiceScreenCode); break;
                case (byte)DocTypesCode.DeliveryOrder: Perms = await authService.GetUserScreenPerms(ScreenCodes.DeliveryOrderScreenCode); break;
                case (byte)DocTypesCode.SalesQuotation: Perms = await authService.GetUserScreenPerms(ScreenCodes.SalesQuotationScreenCode); break;
                case (byte)DocTypesCode.DeliveryOrderAssets: Perms = await authService.GetUserScreenPerms(ScreenCodes.DeliveryOrderAssetsScreenCode); break;
                case (byte)DocTypesCode.PurchaseOrderService: Perms = await authService.GetUserScreenPerms(ScreenCodes.PurchaseOrderServiceScreenCode); break;
                case (byte)DocTypesCode.PurchaseRequisition: Perms = await authService.GetUserScreenPerms(ScreenCodes.PurchaseRequisitionScreenCode); break;
            }
            StockDictionary = await GrnService.GetDictionary(169);
            POHeaders = (await AssetsPurchaseOrderService.getDocumentsListById(DocumentTypeId)).ToList();
            UserLocations = (await UserLocationAccessService.GetUserLocations(false)).ToList();
            DocumentStatuses = (await AssetsPurchaseOrderService.getAllDocumentStatus()).ToList();
            DocumentsTypes = (await AssetsPurchaseOrderService.getDocumentTypes()).ToList();
            if (DocumentTypeId != (byte)DocTypesCode.PurchaseQuotation)
            {    
                TotalAmountVisibility = true;
            }
        }

        /// <summary>
        /// Runs a grid search on every input event using the typed text.
        /// </summary>
        public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            await PurchaseOrderListGrid.SearchAsync(args.Value);
        }

     
        public DeleteConfirmModal DeleteConfirmation { get; set; }

        /// <summary>
        /// Same confirmation flow as the main list, but deletion goes through DeletePOHeader and
        /// POHeaders is reloaded without an explicit grid refresh.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                await AssetsPurchaseOrderService.DeletePOHeader(POHtoDelete.Id);
                POHeaders = (await AssetsPurchaseOrderService.getDocumentsListById(DocumentTypeId)).ToList();
                DeleteConfirmation.close();
            }

        }
        public AssetsDocumentHeaderView POHtoDelete;
        public Syncfusion.Blazor.Notifications.SfToast? UnableToDelete;
        /// <summary>
        /// Approved rows show the toast with its current content and deleted rows set the content
        /// to "Already Deleted" first; only other rows reach the confirmation modal. In every
        /// branch the grid's own delete is cancelled.
        /// </summary>
        public void OnCommandClicked(CommandClickEventArgs<AssetsDocumentHeaderView> args)
        {
            if (args.CommandColumn.ButtonOption.IconCss == "e-icons e-delete colorRed")
            {
                if (args.RowData.DocumentStatusId == (byte)StatusesEnum.Approved)
                {
                    args.Cancel = true;
                    UnableToDelete.ShowAsync();
                    return;
                }
                else if (args.RowData.DocumentStatusId == (byte)StatusesEnum.Deleted)
                {
                    args.Cancel = true;
                    UnableToDelete.Content = "Already Deleted";
                    UnableToDelete.ShowAsync();
                    return;
                }
                else
                {
                    args.Cancel = true;
                    POHtoDelete = args.RowData;
                    deleteMessage = "Are you sure you want to delete Purchase Order with Ref#: " + "\"" + args.RowData.ReferenceNumber + "\"" + " ?";
                    DeleteConfirmation.Show();
                }
            }
        }
        /// <summary>
        /// Builds a grid id from the document type and screen code; for example, type 3 with screen
        /// code "PO" gives "Grn-3-PO".
        /// </summary>
        public string GetGridId()
        {
            return $"Grn-{DocumentTypeId}-{ScreenCode}";
        }

    
    }


    /// <summary>
    /// Pricing entry list page base that adds permissions, dictionary, statuses and locations on
    /// top of the inherited initialization.
    /// </summary>
    public class DocumentListPricingEntryBase : TransactionHeadersParentComponentBase
    {

        public List<PricingEntryHeader> POHeaders { get; set; } = new List<PricingEntryHeader>();

        /// <summary>
        /// Values loaded here replace any Perms, StockDictionary and DocumentStatuses set by the
        /// base. The switch has only a default case, so locations are always loaded with the flag
        /// true.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
           await base.OnInitializedAsync();
            
            Perms = await authService.GetUserScreenPerms(ScreenCodes.PricingEntryScreenCode);
            StockDictionary = await GrnService.GetDictionary(169);
            DocumentStatuses = (await PurchaseOrderService.getAllDocumentStatus()).ToList();
            //User Locations
            switch (CallerId)
            {
                default:
                    UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
                    break ;
            }
        }

        public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            await PurchaseOrderListGrid.SearchAsync(args.Value);
        }

        public string deleteMessage { get; set; } = string.Empty;
        public DeleteConfirmModal DeleteConfirmation { get; set; } = new DeleteConfirmModal();
        /// <summary>
        /// If no row was chosen, the modal is closed without calling the service; the list is not
        /// reloaded after a deletion.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                if (POHtoDelete != null)
                {
                    await PurchaseOrderService.DeleteDocument(POHtoDelete.Id);
                }
               
                DeleteConfirmation.close();
            }

        }
        public PricingEntryHeader POHtoDelete;

        /// <summary>
        /// Approved and deleted rows get a warning toast and are not offered for deletion; other
        /// rows go to the confirmation modal.
        /// </summary>
        public void OnCommandClicked(CommandClickEventArgs<PricingEntryHeader> args)
        {
            if (args.CommandColumn.ButtonOption.IconCss == "e-icons e-delete colorRed")
            {
                if (args.RowData.DocumentStatusId == (byte)StatusesEnum.Approved)
                {
                    args.Cancel = true;
                    _ToastService.ShowWarning("Cannot delete approved document");
                    return;
                }
                else if (args.RowData.DocumentStatusId == (byte)StatusesEnum.Deleted)
                {
                    args.Cancel = true;
                    _ToastService.ShowWarning("Already Deleted");
                    return;
                }
                else
                {
                    args.Cancel = true;
                    POHtoDelete = args.RowData;
                    deleteMessage = "Are you sure you want to delete Purchase Order with Ref#: " + "\"" + args.RowData.ReferenceNumber + "\"" + " ?";
                    DeleteConfirmation.Show();
                }
            }
        }
        public SfGrid<PricingEntryHeader> PurchaseOrderListGrid { get; set; } = new SfGrid<PricingEntryHeader>();
        public MetaData metaData { get; set; } = new MetaData();
        public PaginationParams Params { get; set; } = new PaginationParams() { PageSize = 20 };
        public bool SpinnerVisible { get; set; } = true;
        /// <summary>
        /// Unlike the other OnInput, this overload searches by putting the text into GridQuery as
        /// the searchString parameter. StateHasChanged makes the component render again so the grid
        /// receives the new query.
        /// </summary>
        public void OnInput(Syncfusion.Blazor.Inputs.ChangedEventArgs eventArgs)
        {
            GridQuery = new Query().AddParams("searchString", eventArgs.Value);
               
         StateHasChanged();
        }

    }

}
