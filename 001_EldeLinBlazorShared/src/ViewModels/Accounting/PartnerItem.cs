/*
 * One line of a voucher charged to an account: the account with its names and type, the amount in
 * a currency with its decimal places, the cost centre, the partner's name, an optional product, a
 * tax flag and a text. It can tell which partner type the line's account type calls for.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PartnerItem
    {
        public string AccountCode { get; set; }
        public int? AccountId { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public byte? AccountTypeId { get; set; }
        public double Amount { get; set; }
        public int? CostCenterId { get; set; }
        public string CostCenterName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public string Description { get; set; }
        public string PartnerName { get; set; }
        public int? ProductId { get; set; }
        public bool TaxApplicable { get; set; }
        /// <summary>
        /// Each instance gets its own Guid string, giving the line a distinct key even though the
        /// class has no Id.
        /// </summary>
        public string TempKey { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// The kind of partner the line's account belongs to: customers for trade receivables,
        /// suppliers for supplier accounts; none for other accounts.
        /// </summary>
        public byte? GetLinkedPartnerTypeId()
        {
            // The nullable byte is compared with each enum value cast to byte. AccountType.Trade
            // gives Customer and AccountType.Advances gives Supplier; a null AccountTypeId or any
            // other type falls through to null.
            return AccountTypeId switch
            {
                (byte)AccountType.Trade => (byte)Pages.PartnerTypes.Customer,
                (byte)AccountType.Advances => (byte)Pages.PartnerTypes.Supplier,
                _ => null
            };
        }
    }
}
