/*
 * Holds the supplier record edited on screen, with Clone producing an editable copy.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A supplier with its contact, bank, currency, group, payment template and payable account.
    /// </summary>
    public class SupplierDto
    {
        public int Id { get; set; }
        public string SupplierName { get; set; }
        public string SupplierCode { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string WebSite { get; set; }
        public string Trn { get; set; }
        public string BankName { get; set; }
        public string BankAccNumber { get; set; }
        public int? CountryId { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        /// <summary>
        /// A new supplier starts active.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int? PartnerGroupId { get; set; }
        public byte? PaymentTemplateId { get; set; }
        public int? PayablesAccountId { get; set; }
        public List<PartnerContactsView> PartnerContacts { get; set; } = new();
        public List<PaymentTermView> PaymentTerms { get; set; } = new();

        /// <summary>
        /// MemberwiseClone copies the scalar fields; PartnerContacts is then copied into a new
        /// list, so adding to or removing from the copy's contacts leaves the original's list
        /// intact, while the contact objects themselves stay shared. A null PartnerContacts becomes
        /// an empty list. PaymentTerms is not copied, so both suppliers hold the same list.
        /// </summary>
        public SupplierDto Clone()
        {
            var copy = (SupplierDto)MemberwiseClone();
            copy.PartnerContacts = PartnerContacts?.ToList() ?? new();
            return copy;
        }
    }
}
