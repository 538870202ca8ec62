/*
 * Holds one customer's record and can produce a copy whose contact list is separate from the
 * original's.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A customer with its contact, currency, group, payment template and receivable account.
    /// </summary>
    public class CustomerDto
    {
        public int Id { get; set; }
        public string CustomerName { get; set; }
        public string CustomerCode { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string WebSite { get; set; }
        public string Trn { get; set; }
        public int? CountryId { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public decimal? CreditLimit { get; set; }
        /// <summary>
        /// A new customer starts out active.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int? PartnerGroupId { get; set; }
        public byte? PaymentTemplateId { get; set; }
        public int? ReceivablesAccountId { get; set; }
        public List<PartnerContactsView> PartnerContacts { get; set; } = new();
        public List<PaymentTermView> PaymentTerms { get; set; } = new();

        public CustomerDto Clone()
        {
            // MemberwiseClone copies references, so PaymentTerms still shares one list with the
            // original; only PartnerContacts is replaced below.
            var copy = (CustomerDto)MemberwiseClone();
            // ToList builds a new list that holds the same contact objects, so adding or removing
            // a contact stays on one side while changing a contact's fields shows in both. A null
            // list becomes an empty one.
            copy.PartnerContacts = PartnerContacts?.ToList() ?? new();
            return copy;
        }
    }
}
