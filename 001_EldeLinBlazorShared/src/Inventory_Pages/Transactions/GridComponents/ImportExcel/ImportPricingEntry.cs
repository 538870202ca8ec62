using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>
    /// Excel import of pricing entry lines: product code and new price, with the product's name and
    /// the packing (the unit's name) the price is for.
    /// </summary>
    public class ImportPricingEntry : ImportGridBase<ImportPricingEntryVM, PricingEntryDetail>
    {
        protected override List<ExcelDataField> Columns() => new List<ExcelDataField>
        {
            Column(nameof(ImportPricingEntryVM.ProductCode), "Product Code", "كود المنتج", true),
            Column(nameof(ImportPricingEntryVM.ProductName), "Product Name", "اسم المنتج"),
            Column(nameof(ImportPricingEntryVM.Packing), "Packing", "التعبئة"),
            Column(nameof(ImportPricingEntryVM.Price), "Price", "السعر", true),
        };

        /// <summary>The packing is kept as the line's unit name until the product is found and its unit of that name chosen.</summary>
        protected override PricingEntryDetail ToDetail(ImportPricingEntryVM row) => new PricingEntryDetail
        {
            ProductCode = row.ProductCode?.Trim() ?? string.Empty,
            ProductName = row.ProductName,
            UnitName = row.Packing?.Trim(),
            Price = Number(row.Price) ?? 0,
        };
    }
}
