/*
 * Records one points entry for a customer: the net amount, the points received, a description and
 * a date, with an optional invoice GUID kept as text. Three optional invoice references sit side
 * by side, and nothing here ties InvoiceHeaderGuid to any one of them.
 */
using EldeLin.Domain.ECommerce.Invoices;
using EldeLin.Domain.POSQuavoto.ArchivedInvoices;
using EldeLin.Domain.POSQuavoto.Invoices;
using System;

namespace EldeLin.Domain.POSQuavoto.PosCustomers;
public class PosCustomerPts
{
    public int Id { get; set; }
    public int PosCustomersId { get; set; }
    public double NetAmount { get; set; }
    public string Description { get; set; } = string.Empty;
    public double PtsReceived { get; set; }
    public string? InvoiceHeaderGuid { get; set; }
    public DateTime TransactionDate { get; set; }

    public virtual PosCustomer? PosCustomer { get; set; }
    public virtual InvoiceHeader? InvoiceHeader { get; set; }
    public virtual ArchivedInvoiceHeader? ArchivedInvoiceHeader { get; set; }
    public virtual EComInvoiceHeader? EComInvoiceHeader { get; set; }
}
