namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    /// <summary>
    /// One product read from an Excel row: the fields the products import offers for mapping (an
    /// empty cell leaves a number unset), and the key its grid finds the row by.
    /// </summary>
    public class ProductFromExcelVM2
    {
        public Guid TempKey { get; set; } = Guid.NewGuid();
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public string ProductReference { get; set; }
        public string UnitName { get; set; }
        public decimal? PackUnit { get; set; }
        public string barcode { get; set; }
        public string CategoryName { get; set; }
        public string Supplier { get; set; }
        public double? Stock { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Price { get; set; }
        public string ImagePath { get; set; }
    }
}
