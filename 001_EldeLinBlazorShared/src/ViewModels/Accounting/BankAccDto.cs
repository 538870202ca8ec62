/*
 * A bank account: the bank it belongs to, its short code, name, number and IBAN, its currency, its
 * linked ledger account, and its account type with two names.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankAccDto
    {
        public int Id { get; set; }
        public short BankId { get; set; }
        public string ShortCode { get; set; }
        public string BankAccName { get; set; }
        public string AccountNumber { get; set; }
        public string Iban { get; set; }
        public int CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        /// <summary>
        /// AccountId is nullable, so a bank account may have no ledger account linked to it.
        /// </summary>
        public int? AccountId { get; set; }
        public string AccountName { get; set; }
        public byte? BankAccTypeId { get; set; }
        public string BankAccType { get; set; }
        public string BankAccType2 { get; set; }
        /// <summary>
        /// HasTransaction is only set from outside; nothing in this class computes it.
        /// </summary>
        public bool HasTransaction { get; set; }
    }
}
