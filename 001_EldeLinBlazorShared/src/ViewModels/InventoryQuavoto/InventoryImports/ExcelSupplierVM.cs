namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    /// <summary>
    /// One supplier read from an Excel row; its fields are those IInventoryImportsService
    /// offers for mapping, and the sheet gives them all as text.
    /// </summary>
    public class ExcelSupplierVM
    {
        public int Id { get; set; }
        public string SupplierName { get; set; }
        public string SupplierName2 { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string TaxNumber { get; set; }
    }
}
