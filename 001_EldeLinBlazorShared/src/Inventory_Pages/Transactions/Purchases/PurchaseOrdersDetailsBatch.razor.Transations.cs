/*
 * Duplicates the current document through the SignalR hub, or starts a bill from it.
 * DuplicateStockHeader maps document type 2 or 31 to the purchase-order duplicate action and 25 or
 * 26 to the delivery-order one, then sends the header Id. CreateBill builds a new bill header that
 * refers to this document. If the server returns an existing bill with that reference, that bill
 * is used instead. The chosen header goes into local storage before navigating to the invoice
 * page.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        private async Task DuplicateStockHeader()
        {
            await DialogService?.ShowLoadingOverlay();
            // Headers with no document type skip the hub call, but the overlay is still hidden.
            if (Header.DocumentTypeId > 0)
            {
                byte documentTypeId = Header.DocumentTypeId;
                // Type ids outside the four cases leave action empty, and that empty value is what
                // gets sent.
                string action = string.Empty;

                switch (documentTypeId)
                {
                    case 2:
                        action = "CreatePODuplicate";
                        break;
                    case 31:
                        action = "CreatePODuplicate";
                        break;


                    case 25:
                        action = "CreateDODuplicate";
                        break;
                    case 26:
                        action = "CreateDODuplicate";
                        break;

                }

                await HubConnection.SendAsync(action, Header.Id);

            }


            DialogService?.HideLoadingOverlay();
        }

        private async Task CreateBill()
        {
            IsLoading = true;
            await DialogService?.ShowLoadingOverlay();

            // This local Header hides the page's Header field, so the page's values are read
            // through this.Header.
            AddEditBillHdViewModel Header = new()
            {
                ReferenceNumber = "New",
                DocumentRefNumber = this.Header.ReferenceNumber
            };

            var existedBill = await Http.GetFromJsonAsync<CustomResponse<ResultDataResponse<AddEditBillHdViewModel>>>($"api/Bills/getLastBillThatHasRef?DocumentRefNumber={this.Header.ReferenceNumber}");

            // Each level of the response is checked before the stored bill replaces the new
            // header.
            if (existedBill != null && existedBill.Success && existedBill.Data != null && existedBill.Data.Data != null)
            {
                Header = existedBill.Data.Data;
            }

            // nameof(Header) gives the key "Header". The header is written before navigation, so
            // it is in storage when the target page loads.
            await JsRuntimeObj.InvokeVoidAsync("localStorage.setItem", nameof(Header), Newtonsoft.Json.JsonConvert.SerializeObject(Header));
            DialogService?.HideLoadingOverlay();
            IsLoading = false;

            GoToReferencePage("New", ReferenceTypes.Invoice);
        }

    }
}
