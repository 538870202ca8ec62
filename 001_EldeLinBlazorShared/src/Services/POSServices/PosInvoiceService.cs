/*
 * Wraps the point-of-sale invoice routes under api/PosInvoices, turning each call into a Get, Add
 * or Update on the injected HttpClientHelper and returning the view model that the helper gives
 * back. Invoice actions (create, discount, hold, cancel), line actions (add, update, void),
 * delivery status and payments each map to one route. Hold, cancel and void calls also pass the
 * escaped user name and password from a userAuth, built by Credentials, as an extra argument. The
 * Invoices list is filled only by AddInvoiceToList, and no HTTP call here reads or changes it.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Text.Json;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosInvoiceService
    {
        /// <summary>
        /// An in-memory list that nothing in this class reads or clears, so callers own its
        /// contents. Duplicates are kept.
        /// </summary>
        public List<InvoiceHeaderView> Invoices { get; set; } = new List<InvoiceHeaderView>();

        private readonly HttpClientHelper httpClientHelper;

        public PosInvoiceService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
       
        public async Task<InvoiceHeaderView> GetInvoice(int InvoiceId)
        {
            // Uses the same base route as GetRecentInvoice with the id appended. For example, id
            // 42 requests api/PosInvoices/42.
            return await httpClientHelper.Get<InvoiceHeaderView>($"api/PosInvoices/{InvoiceId}", true);
        }
        public async Task<InvoiceDeliveryDetailView> UpdatedeliveryLine(InvoiceDeliveryDetailView DeliveryLine)
        {
            return await httpClientHelper.Update<InvoiceDeliveryDetailView, InvoiceDeliveryDetailView>("api/PosInvoices/UpdateDeliveryStatus", DeliveryLine, true);
        }

        public async Task<InvoiceHeaderView> GetRecentInvoice()
        {
            return await httpClientHelper.Get<InvoiceHeaderView>("api/PosInvoices", true);
        }

        public async Task<InvoiceHeaderView> CreateInvoice(InvoiceHeaderView invoice)
        {
            return await httpClientHelper.Add<InvoiceHeaderView, InvoiceHeaderView>($"api/PosInvoices", invoice, true);
        }

        /// <summary>
        /// Each value is percent-encoded with Uri.EscapeDataString, so "a b" becomes "a%20b". A
        /// null user name or password becomes an empty string rather than throwing.
        /// </summary>
        private static Dictionary<string, string> Credentials(userAuth userAuth) => new() { ["UserName"] = Uri.EscapeDataString(userAuth.Username ?? ""), ["Password"] = Uri.EscapeDataString(userAuth.Password ?? "") };

        public async Task<InvoiceHeaderView> CancelInvoice(InvoiceHeaderView invoice, userAuth userAuth)
        {
            return await httpClientHelper.Update<InvoiceHeaderView, InvoiceHeaderView>("api/PosInvoices/Cancel", invoice, true, Credentials(userAuth));
        }

        /// <summary>
        /// This overload sends no body and no credentials; only the user id in the route selects
        /// what to cancel. For example, UserId 7 targets api/PosInvoices/CancelPendingInvoices/7.
        /// </summary>
        public async Task CancelInvoice(int UserId)
        {
            await httpClientHelper.Update($"api/PosInvoices/CancelPendingInvoices/{UserId}", true);
        }
        public async Task<InvoiceHeaderView> DiscountInvoice(InvoiceDiscountView invoiceDiscount)
        {
            // The request body is the discount view, but the result is read back as the whole
            // InvoiceHeaderView, so the caller gets the updated invoice.
            return await httpClientHelper.Update<InvoiceHeaderView, InvoiceDiscountView>("api/PosInvoices/Discount", invoiceDiscount, true);
        }
        public async Task<InvoiceHeaderView> HoldInvoice(InvoiceHeaderView invoice, userAuth userAuth)
        {
            return await httpClientHelper.Update<InvoiceHeaderView, InvoiceHeaderView>("api/PosInvoices/Hold", invoice, true, Credentials(userAuth));
        }

        public async Task<InvoiceDetailView> CreateDetail(InvoiceDetailView invoiceDetail)
        {
            return await httpClientHelper.Add<InvoiceDetailView, InvoiceDetailView>("api/PosInvoices/AddDetail", invoiceDetail, true);
        }

        public async Task<InvoiceDetailView> UpdateDetail(InvoiceDetailView invoiceDetail)
        {
            return await httpClientHelper.Update<InvoiceDetailView, InvoiceDetailView>("api/PosInvoices/UpdateDetail", invoiceDetail, true);
        }
        public async Task<InvoiceDetailView> VoidDetail(InvoiceDetailView invoiceDetail, userAuth userAuth)
        {
            return await httpClientHelper.Update<InvoiceDetailView, InvoiceDetailView>("api/PosInvoices/VoidDetail", invoiceDetail, true, Credentials(userAuth));
        }

        public async Task<InvoicePaymentView> AddPayment(InvoicePaymentView invoiceDetail)
        {
            return await httpClientHelper.Add<InvoicePaymentView, InvoicePaymentView>("api/PosInvoices/AddPayment", invoiceDetail, true);
        }

        public void AddInvoiceToList(InvoiceHeaderView invoiceHeader)
        {
            // Appends without any check, so the same header can be added twice.
            Invoices.Add(invoiceHeader);
        }

    }
}
