/*
 * Filter criteria for transaction headers: supplier, location, status and currency, with Date
 * defaulting to the local time of creation.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class TransactionHeaderFilter
    {
        public int? SupplierId { get; set; }

        public DateTime Date { get; set; } = DateTime.Now;

        public short LocationId { get; set; }

        public byte StatusId { get; set; }

        public byte CurrencyId { get; set; }
    }
}
