/*
 * A payment voucher as listed: its codes, description, partner, fund account and cost centre
 * names, currency, document and payment types, status, total, deleted flag and journal lines.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PaymentHeader
    {
        public string CostCentreName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DocumentTypeId { get; set; }
        public string ExternalCode { get; set; }
        public string FundAccName { get; set; }
        public bool IsDeleted { get; set; }
        public string PartnerName { get; set; }
        public byte? PaymentTypeId { get; set; }
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
        public double Total { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherDescription { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null until something sets it.
        /// </summary>
        public List<Accounting.VoucherDetail> VoucherDetails { get; set; }
    }
}
