/*
 * Holds one invoice from a shift: user, shift, status, date, code, barcode, quantity and its
 * grouped payments.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ShiftBillView
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public int ShiftId { get; set; }

        public byte StatusId { get; set; }

        public string StatusName { get; set; }

        public DateTime InvoiceDate { get; set; }
        
        public string InvoiceCode { get; set; }

        public string InvoiceBarcode { get; set; }=string.Empty;

        public int Quantity { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until set.
        /// </summary>
        public IEnumerable<GroupedInvoicePaymentDto> InvoicePayments { get; set; }
    }
}
