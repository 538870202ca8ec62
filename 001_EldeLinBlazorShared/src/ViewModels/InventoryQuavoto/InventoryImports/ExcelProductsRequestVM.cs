/*
 * Bundles products read from a spreadsheet with a map from string keys to unit ids, plus a
 * DefaultUnit id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class ExcelProductsRequestVM
    {
        public List<ProductFromExcelVM2> Products { get; set; }
        public Dictionary<string, byte> UnitsMapping { get; set; }
        public byte DefaultUnit { get; set; }
    }
}
