/*
 * Code-behind for a Blazor component that lets the user pick a source document whose reference
 * number is handed back to the parent. Each time parameters are set, it works out which document
 * types may serve as sources for DocumentTypeId, using a smaller asset mapping when IsAssets is
 * set, and reloads the document type names from the purchase order service. OpenVoucherComp runs
 * the parent's validation before showing the picker. OnRefSeleceted passes the chosen reference to
 * the parent and hides the picker. OnClose clears filtering on whichever list references are set.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Services.Components;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public partial class TransactionListBrowse
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }
        [Inject]
        public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject]
        private LoadingService LoadingService { get; set; }


        [Parameter]
        public byte DocumentTypeId { get; set; }
        [Parameter]
        public List<DocumentTypeViewModel> DocumentsTypes { get; set; } = new List<DocumentTypeViewModel>();

        [Parameter]
        public bool IsAssets { get; set; }

        /// <summary>
        /// Source type ids, replaced on every parameter set by OnParametersSetAsync; ShowDocType
        /// tests membership here.
        /// </summary>
        public List<byte> DocumentTypesToRetrieveFrom { get; set; } = new List<byte>();

        /// <summary>
        /// Filled only as a side effect of GetDocTypesIds for the pricing cases; the asset mapping
        /// adds nothing to it.
        /// </summary>
        public List<DocStatuses> DocumentStatusIdToFilter { get; set; } = new List<DocStatuses>();
        [Parameter]
        public int? PartnerId { get; set; }


        [Parameter]
        public EventCallback ValidateBeforeOpen { get; set; }
        [Parameter]
        public EventCallback<string> ReferenceNumberChoosen { get; set; }


        public bool IsVoucherCompVisible { get; set; } = false;


        public DocumentsList List { get; set; }
        public DocumentsList List2 { get; set; }
        public DocumentsList List3 { get; set; }
        public DocumentsList List4 { get; set; }
        public InvStockHeaders List5 { get; set; }
        public AssetDocHeaders AssetList1 { get; set; }

        /// <summary>
        /// Null means no filter when there is no partner, whether PartnerId is null or 0. For
        /// PartnerId 5 the result is a single filter, SupplierId equal 5.
        /// </summary>
        private List<WhereFilter> FilterList
        {
            get
            {
                if (PartnerId is null || PartnerId == 0)
                {
                    return null;
                }
                WhereFilter firstProperty = new WhereFilter() { Condition = "or", Field = "SupplierId", value = PartnerId, Operator = "equal" };

                return new List<WhereFilter>() { firstProperty };
            }
        }



        public string GetDocumentTypeName(byte docTypeId)
        {

            // Falls back to an empty string for an id with no match, including before
            // OnParametersSetAsync has loaded the list.
            return DocumentsTypes.FirstOrDefault(x => x.Id == docTypeId)?.DocumentName ?? string.Empty;

        }

        protected override async Task OnParametersSetAsync()
        {
            // Built from the current DocumentTypeId before the await, so the set matches the
            // parameters just received.
            DocumentTypesToRetrieveFrom = IsAssets ? GetAssetsDocTypesIds(DocumentTypeId) : GetDocTypesIds(DocumentTypeId);

            // Overwrites the DocumentsTypes parameter with service data, so a list passed in by
            // the parent is replaced once this call completes.
            DocumentsTypes = (await PurchaseOrderService.getDocumentTypes()).ToList();


        }

        public async void OpenVoucherComp()
        {
            try
            {
                // The parent reports a failed check by throwing. The exception message is then
                // shown as a warning and the picker stays hidden.
                await ValidateBeforeOpen.InvokeAsync();
            }
            catch (Exception ex)
            {
                ToastService.ShowWarning(ex.Message);
                return;
            }
            IsVoucherCompVisible = true;
            StateHasChanged();


        }

        public async Task OnRefSeleceted(string refNo)
        {
            try
            {


                // The loading indicator stays up while the parent handles the reference. The
                // picker closes only if that handler returns without throwing.
                LoadingService.ShowLoading();
                await ReferenceNumberChoosen.InvokeAsync(refNo);
                IsVoucherCompVisible = false;
                LoadingService.HideLoading();
            }
            catch (Exception ex)
            {
                // On failure only the indicator is hidden; the picker stays open.
                LoadingService.HideLoading();

            }
        }

        public async Task OnClose()
        {
            // Each list reference may be null, so each one is checked before its filtering is
            // cleared.
            if(List is not null)
                await List.ClearFiltering();
            if (List2 is not null)
                await List2.ClearFiltering();
            if(List5 is not null)
                await List5.ClearFiltering();
            if(AssetList1 is not null)
                await AssetList1.ClearFiltering();

        }

        public bool ShowDocType(byte docTypeId)
        {

            if (DocumentTypesToRetrieveFrom.Contains(docTypeId))
                return true;

            return false;

        }



        /// <summary>
        /// Maps the document being created to the types it can draw from. A type not listed gives
        /// an empty list, so ShowDocType returns false for every id. For example, SaleInvoice
        /// yields only SaleDeliveryNote.
        /// </summary>
        public List<byte> GetDocTypesIds(byte typeId)
        {
            List<byte> ids = new List<byte>();

            switch (typeId)
            {
                case DocumentTypes.DeliveryNote:
                    ids.Add(DocumentTypes.PurchaseOrder);
                    ids.Add(DocumentTypes.PlannedPurchaseOrder);
                    break;

                case DocumentTypes.SaleDeliveryNote:
                    ids.Add(DocumentTypes.SaleOrder);
                    break;

                case DocumentTypes.PurchaseInvoice:
                    ids.Add(DocumentTypes.DeliveryNote);
                    break;

                case DocumentTypes.SaleInvoice:
                    ids.Add(DocumentTypes.SaleDeliveryNote);
                    break;
                case DocumentTypes.PurchaseOrder:
                    ids.Add(DocumentTypes.PurchaseQuotation);
                    ids.Add(DocumentTypes.PlannedPurchaseQoutation);

                    break;

                case DocumentTypes.SaleOrder:
                    ids.Add(DocumentTypes.SaleQoutation);

                    break;
                //Pricing Entries
                case DocumentTypes.PricingEntries:
                // Both pricing entry types share this branch. Sources are also limited to Approved
                // status through DocumentStatusIdToFilter.
                case DocumentTypes.PricingEntriesEdit:
                    ids.Add(DocumentTypes.DeliveryNote);
                    ids.Add(DocumentTypes.CW_InventoryReceive);
                    ids.Add(DocumentTypes.CW_InventoryReceive);
                    DocumentStatusIdToFilter.Add(DocStatuses.Approved);
                    ids.Add(DocumentTypes.PurchaseOrder);
                    ids.Add(DocumentTypes.PlannedPurchaseOrder);
                    break;
                // An inventory issue can draw on other inventory issues as well as receipts and
                // delivery notes.
                case DocumentTypes.InventoryIssue:
                    ids.Add(DocumentTypes.InventoryIssue);
                    ids.Add(DocumentTypes.DeliveryNote);
                    ids.Add(DocumentTypes.CW_InventoryReceive);
                    ids.Add(DocumentTypes.Pr_SendProcurmentQuotation);
                    break;
                case DocumentTypes.InventoryReceive:
                    ids.Add(DocumentTypes.InventoryIssue);
                    break;
                case DocumentTypes.CW_InventoryIssue:
                    ids.Add(DocumentTypes.InventoryReceive);
                    break;
                case DocumentTypes.MC_InventoryIssue:
                    ids.Add(DocumentTypes.CW_InventoryIssue);
                    break;
                case DocumentTypes.PurchaseReturn:
                    ids.Add(DocumentTypes.DeliveryNote);
                    break;
                // Unlike the pricing entry case, sources here are limited to Posted status.
                case DocumentTypes.PrincingPO:
                    DocumentStatusIdToFilter.Add(DocStatuses.Posted);
                    ids.Add(DocumentTypes.DeliveryNote);
                    ids.Add(DocumentTypes.InventoryReceive);
                    ids.Add(DocumentTypes.PricingEntries);
                    break;
                case DocumentTypes.PlannedPurchaseOrder:
                    ids.Add(DocumentTypes.PurchaseQuotation);
                    break;
                default:
                    break;
            }

            return ids;
        }


        /// <summary>
        /// Asset counterpart covering only four target types; any other id gives an empty list. For
        /// DeliveryNote it returns only PurchaseOrder, while GetDocTypesIds also adds
        /// PlannedPurchaseOrder.
        /// </summary>
        public List<byte> GetAssetsDocTypesIds(byte typeId)
        {
            List<byte> ids = new List<byte>();

            switch (typeId)
            {

                case DocumentTypes.DeliveryNote:
                    ids.Add(DocumentTypes.PurchaseOrder);

                    break;

                case DocumentTypes.SaleDeliveryNote:
                    ids.Add(DocumentTypes.SaleOrder);

                    break;
                case DocumentTypes.PurchaseOrder:
                    ids.Add(DocumentTypes.PurchaseQuotation);
                    ids.Add(DocumentTypes.PlannedPurchaseQoutation);

                    break;

                case DocumentTypes.SaleOrder:
                    ids.Add(DocumentTypes.SaleQoutation);

                    break;
                default:
                    break;
            }

            return ids;
        }
    }
}
