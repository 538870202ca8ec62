/*
 * A currency with its labels, symbol, rate, rounding, decimal places and cash denominations.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class CurrencyView
    {
        public UnitOfMeasureDto? BaseUnit { get; set; }
        /// <summary>
        /// Clone is shallow, so the copy shares the same PosCurrencyDenominations list. Adding or
        /// removing denominations through one copy changes the other.
        /// </summary>
        public CurrencyView Clone() => (CurrencyView)MemberwiseClone();
        public string CurrencyFullName { get; set; }
        public string CurrencyName { get; set; }
        public int DecimalPlaces { get; set; }
        public byte Id { get; set; }
        public bool IsRight { get; set; }
        public string Label { get; set; }
        public string LabelSubUnit { get; set; }
        public List<PosCurrencyDenominationView> PosCurrencyDenominations { get; set; }
        public decimal Rate { get; set; }
        public string Rounding { get; set; }
        public bool ShowInProfiles { get; set; }
        public string Symbol { get; set; }
    }
}
