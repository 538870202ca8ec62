/*
 * Describes one field of an import: its name, its Arabic label, an optional index, and whether it
 * is required.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class DataField
    {
        public string Field { get; set; }
        public string FieldAR { get; set; }
        public int? index { get; set; }
        public bool isrequired { get; set; }
    }
}
