/*
 * Opens the referenced-transaction dialog for the current document. It picks the details page to
 * link from the header's document type, then points the dialog at the last purchase order with the
 * header's document reference number. It also tells the dialog which property names hold the
 * header, the lines and the key. Show is called only after all these settings are assigned.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Utilities;
using System.Dynamic;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {

        private void OpenReferencedTransactionDialog()
        {
            // Any document type other than purchase order or delivery order leaves the link empty.
            string url = string.Empty;
            switch (Header.DocumentTypeId)
            {
                case (byte)DocumentTypes.PurchaseOrder:
                    url = "PurchaseOrdersDetailsBatch";
                    break;
                case (byte)DocumentTypes.DeliveryOrder:
                    url = "DeliveryOrderDetailsBatch";
                    break;
                default:
                    break;
            }
            TransactionDetailsModals.IdFetch = $"api/PurchaseOrder/getLastByRefNumber/{Header.DocumentRefNumber}";
            TransactionDetailsModals.Header = nameof(Header);
            TransactionDetailsModals.Details = nameof(TransactionLines);
            TransactionDetailsModals.KeyId = nameof(Header.Id);
            TransactionDetailsModals.Link = url;
            TransactionDetailsModals.Title = Header.DocumentRefNumber;

            TransactionDetailsModals.Show();
        }
    }
}
