/*
 * Produces the current transaction's report as a memory stream in PDF, HTML or Excel. It can also
 * store a printing choice in local storage and open the document's page in a new tab.
 * GetStreamFile first lets the print modal choose a format when none is set. It then derives a
 * report type code from the document type and falls back to the last version when none is
 * selected. The format decides which canvas endpoint is called, and every URL carries the same
 * query values.
 */
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        private async Task<MemoryStream> GetStreamFile(PrintReport.Formats fileType)
        {
            // This empty stream is what comes back when PrintReportModal is null or fileType
            // matches none of the three cases.
            MemoryStream memoryStream = new();
            if (PrintReportModal != null)
            {
                // Print is awaited first so the modal's format and ReportId are settled before
                // they go into the URL.
                if (PrintReportModal.Format == PrintReport.Formats.None)
                    await PrintReportModal.Print();

                // The code starts as "PO" and only a delivery order switches it to "SO". Purchase
                // orders and any other type keep "PO".
                string reportType = "PO";
                switch (Header.DocumentTypeId)
                {
                    case (byte)DocumentTypes.PurchaseOrder:
                        break;
                    case (byte)DocumentTypes.DeliveryOrder:
                        reportType = "SO";
                        break;
                }
                // An unset version becomes LastVersion, so tabUser is never sent as the default
                // value.
                if (SelectedVersion == default)
                    SelectedVersion = LastVersion;

                switch (fileType)
                {
                    case PrintReport.Formats.Pdf:
                        // The pre parameter takes the current tick count, which makes each request
                        // URL distinct.
                        memoryStream = await Http.GetStreamAsMemoryStreamAsync($"TransactionsCanvas/GetDocList?DocumentTypeId={(byte)PrintReportModal.ReportId}&ReferenceNumber={Header.ReferenceNumber}&lang={CurrentCulture.TwoLetterISOLanguageName}&reportType={reportType}&tabUser={SelectedVersion}&pre={DateTime.Now.Ticks}");
                        break;
                    case PrintReport.Formats.Html:
                        memoryStream = await Http.GetStreamAsMemoryStreamAsync($"TransactionsCanvas/GetDocListHTML?DocumentTypeId={(byte)PrintReportModal.ReportId}&ReferenceNumber={Header.ReferenceNumber}&lang={CurrentCulture.TwoLetterISOLanguageName}&reportType={reportType}&tabUser={SelectedVersion}&pre={DateTime.Now.Ticks}");
                        break;
                    case PrintReport.Formats.Excel:
                        memoryStream = await Http.GetStreamAsMemoryStreamAsync($"TransactionsCanvas/GetDocListXLS?DocumentTypeId={(byte)PrintReportModal.ReportId}&ReferenceNumber={Header.ReferenceNumber}&lang={CurrentCulture.TwoLetterISOLanguageName}&reportType={reportType}&tabUser={SelectedVersion}&pre={DateTime.Now.Ticks}");
                        break;
                }
            }
            return memoryStream;
        }

        private async Task Save(byte DocumentType)
        {
            // The byte is stored as JSON under the key PrintingOption before the tab opens, so the
            // value is already in local storage when the new page loads.
            string json = JsonSerializer.Serialize<byte>(DocumentType);
            await JsRuntimeObj.InvokeVoidAsync("localStorage.setItem", "PrintingOption", json);
            // The new tab's route is built from the screen code and the header's reference number.
            await JsRuntimeObj.InvokeAsync<object>("open", $"/{ScreenCode}/{Header.ReferenceNumber}", "_blank");
        }
        private bool BarcodePrintDialogVisible { get; set; }
        private bool isServiceOpened = false;
    }
}
