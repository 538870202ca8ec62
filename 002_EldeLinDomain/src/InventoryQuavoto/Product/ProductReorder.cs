/*
 * A reorder rule for one product unit at one location, with a minimum quantity, an optional
 * maximum and supplier, and auto and active flags.
 */
namespace EldeLin.Domain.InventoryQuavoto.Product
{
    public class ProductReorder
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public short LocationId { get; set; }
        public int ProductUnitId { get; set; }
        public int? SupplierId { get; set; }
        /// <summary>
        /// MaxQty is nullable while MinQty is not, so a rule always has a minimum but may have no
        /// maximum.
        /// </summary>
        public int? MaxQty { get; set; }
        public int MinQty { get; set; }
        public bool IsAuto { get; set; }
        public bool IsActive { get; set; }
        public virtual Product Product { get; set; }
        public virtual ProductUnit ProductUnit { get; set; }
        public virtual EldeLin.Domain.Entities.Location Location { get; set; }
        public virtual Supplier Supplier { get; set; }
    }
}
