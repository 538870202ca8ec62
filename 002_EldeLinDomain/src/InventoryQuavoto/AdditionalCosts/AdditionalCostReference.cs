/*
 * Links an additional-cost header to another document by DocumentHeaderId and tags the link with a
 * reference type. It has no Id property of its own.
 */
namespace EldeLin.Domain.InventoryQuavoto.AdditionalCosts
{
    public class AdditionalCostReference
    {
        public int AdditionalCostHeaderId { get; set; }
        public int DocumentHeaderId { get; set; }
        public byte ReferenceTypeId { get; set; }
        public StockHeader StockHeader { get; set; }
        public DocumentHeader DocumentHeader { get; set; }
        public virtual AdditionalCostHeader AdditionalCostHeader { get; set; }
    }
}
