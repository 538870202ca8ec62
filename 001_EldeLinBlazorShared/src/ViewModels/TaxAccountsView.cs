/*
 * Pairs a byte TaxId with a nullable AccountId, while AccountName starts as empty rather than
 * null.
 */
using EldeLin.Domain;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TaxAccountsView
    {
        public byte Id { get; set; }
        public byte TaxId { get; set; }
        public int? AccountId { get; set; }
        public string AccountName { get; set; } = string.Empty;
    }
}
