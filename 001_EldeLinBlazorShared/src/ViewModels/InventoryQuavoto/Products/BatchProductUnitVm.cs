/*
 * One unit of a product in a batch: its unit of measure and name, barcode, PackUnits count as a
 * decimal, and whether it may be changed.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class BatchProductUnitVm
    {
        public bool AllowChanging { get; set; }
        public string Barcode { get; set; }
        public int Id { get; set; }
        public decimal PackUnits { get; set; }
        public byte UnitOfMeasureId { get; set; }
        public string UoMName { get; set; }
    }
}
