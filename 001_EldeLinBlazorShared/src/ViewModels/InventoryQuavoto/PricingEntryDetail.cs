namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// A pricing entry line as the details grid edits it: the product with its units, the unit
    /// chosen for the price, its cost, the price before this entry and the new price. TempKey, a
    /// text, is the grid's key of the line, so lines not saved yet (all with Id 0) stay apart.
    /// </summary>
    public class PricingEntryDetail
    {
        public PricingEntryDetail() { }

        /// <summary>A line for a product picked in the product search, in the unit it was found in.</summary>
        public PricingEntryDetail(ProductForSearch product)
        {
            ProductId = product.Id;
            ProductCode = product.Sku;
            ProductName = product.ProductName;
            UnitCost = product.Cost;
            Products = product.ConvertToProductPO();
            Products.Disabled = product.Disabled;
        }

        /// <summary>A copy of the line, sharing its product.</summary>
        public PricingEntryDetail(PricingEntryDetail line)
        {
            Id = line.Id;
            TempKey = line.TempKey;
            LineNumber = line.LineNumber;
            ProductId = line.ProductId;
            ProductCode = line.ProductCode;
            ProductName = line.ProductName;
            ProductUnitId = line.ProductUnitId;
            UnitOfMeasuresId = line.UnitOfMeasuresId;
            Products = line.Products;
            UnitCost = line.UnitCost;
            PrevPrice = line.PrevPrice;
            Price = line.Price;
            DiscountPercentage = line.DiscountPercentage;
            DiscountAmount = line.DiscountAmount;
        }

        public int Id { get; set; }
        public string TempKey { get; set; } = Guid.NewGuid().ToString();
        public double? LineNumber { get; set; }
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public int? ProductUnitId { get; set; }
        public byte UnitOfMeasuresId { get; set; }
        /// <summary>The name of the unit the price is for, as an imported line gives it.</summary>
        public string UnitName { get; set; }
        public ProductPO Products { get; set; }
        public double UnitCost { get; set; }
        /// <summary>The unit's price in the entry's price group before this entry.</summary>
        public double? PrevPrice { get; set; }
        public double Price { get; set; }
        public double? DiscountPercentage { get; set; }
        public double? DiscountAmount { get; set; }

        public bool HasProduct => ProductId != 0;

        /// <summary>The new price's profit on the cost, in percent: a cost of 8 priced at 10 gives 25; no cost gives null.</summary>
        public double? ProfitPercent => UnitCost == 0 ? null : Math.Round((Price - UnitCost) / UnitCost * 100, 2);

        /// <summary>Builds a per-line element id such as "Price_2"; a null LineNumber leaves "Price_".</summary>
        public string GetElementId(string feildName)
        {
            return feildName + "_" + LineNumber;
        }
    }
}
