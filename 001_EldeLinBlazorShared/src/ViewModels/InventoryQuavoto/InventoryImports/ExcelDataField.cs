namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    /// <summary>
    /// A data field an Excel import can fill: the property it maps to, its English and Arabic
    /// headers, whether the sheet must have it, and the sheet column it was given.
    /// </summary>
    public class ExcelDataField
    {
        public string Field { get; set; }
        public string HeaderText { get; set; }
        public string HeaderTextAR { get; set; }
        public bool IsRequired { get; set; }
        public int? Index { get; set; }
    }
}
