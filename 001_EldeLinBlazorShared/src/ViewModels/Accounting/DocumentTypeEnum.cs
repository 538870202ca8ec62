namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// Document types (DocumentTypeId) of the vouchers and stock documents the screens tell apart.
    /// </summary>
    public enum DocumentTypeEnum : byte
    {
        PurchaseOrder_3 = 3,
        JournalEntry = 7,
        /// <summary>Bill: the supplier is paid against it.</summary>
        PaymentVoucher = 8,
        SupplierPayment = 10,
        SalesInvoice = 17,
        ClientReceipt = 18,
        PurchaseInvoice_19 = 19,
        /// <summary>Bill return: the supplier's refund settles it.</summary>
        PurchaseInvoice = 23,
        /// <summary>Invoice return: the client is paid back against it.</summary>
        CashPayment = 24,
        SupplierPaymentReturn = 26,
        DeliveryNote_27 = 27,
        ClientReceiptReturn = 29,
        SalesInvoice_30 = 30,
        ManualDisburesment = 32,
        SaleDisburesment = 33,
        OpeningBalance = 41,
        PackingList_53 = 53,
        ReleaseOrder_54 = 54
    }
}
