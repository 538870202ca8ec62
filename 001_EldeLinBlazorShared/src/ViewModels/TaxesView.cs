/*
 * Holds one tax entry with the names of its type, scope and account carried beside their ids. It
 * has no logic of its own.
 */
using EldeLin.Domain;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TaxesView
    {
        public byte Id { get; set; }
        public string TaxName { get; set; } = string.Empty;
        public int TaxTypeId { get; set; }
        public string TypeName { get; set; } = string.Empty;
        /// <summary>
        /// Unlike TypeName, this can be null and starts as null; ScopeName2 below follows the same
        /// rule.
        /// </summary>
        public string? TypeName2 { get; set; }
        public int TaxScopeId { get; set; }
        public string ScopeName { get; set; } = string.Empty;
        public string? ScopeName2 { get; set; }
        /// <summary>
        /// The three percentages are independent values with no computation linking them here.
        /// </summary>
        public decimal TaxPercentage { get; set; }
        public decimal SaleTaxPercentage { get; set; }
        public decimal PurchaseTaxPercentage { get; set; }
        public string TaxLabel { get; set; } = string.Empty;
        public string Remarks { get; set; } = string.Empty;
        public bool IsActive { get; set; }
        /// <summary>
        /// AccountId can be null while AccountName still defaults to empty.
        /// </summary>
        public int? AccountId { get; set; }
        public string AccountName { get; set; } = string.Empty;
    }
}
