using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    /// <summary>
    /// The single-unit fields of the create-product form: the base unit, its packing, barcode and
    /// sales price are kept in the first product unit, which the save sends.
    /// </summary>
    public partial class CreateProductDialog
    {
        /// <summary>The product being created; its id stays 0 until the product is saved.</summary>
        public class CatalogModel
        {
            public int ProductsQuavotoId { get; set; }
        }

        private CatalogModel _catalogModel { get; set; } = new CatalogModel();

        public string AttributesValidationMessage { get; set; } = string.Empty;
        public string PriceValidationmessage { get; set; } = string.Empty;
        public SfTooltip PacksTooltip { get; set; } = new SfTooltip();
        public SfNumericTextBox<decimal> SalesPrice { get; set; } = new SfNumericTextBox<decimal>();

        /// <summary>
        /// With no price group at the user's location the price can't be entered: it has no
        /// group to go to.
        /// </summary>
        public bool OneGroupPrice => !HasPricegroup;

        public List<ToolbarItemModel> WorkImageToolbar { get; set; } = new List<ToolbarItemModel>
        {
            new ToolbarItemModel { Command = ToolbarCommand.Bold },
            new ToolbarItemModel { Command = ToolbarCommand.Italic },
            new ToolbarItemModel { Command = ToolbarCommand.Underline },
            new ToolbarItemModel { Command = ToolbarCommand.UnorderedList },
            new ToolbarItemModel { Command = ToolbarCommand.Undo },
            new ToolbarItemModel { Command = ToolbarCommand.Redo },
        };

        /// <summary>The units of the chosen unit category.</summary>
        public List<UnitOfMeasureDto> UnitOfMeasurelist =>
            UnitsList?.Where(u => u.UnitCategoryId == CreatedProduct.UnitCategoryId).ToList() ?? new List<UnitOfMeasureDto>();

        /// <summary>The product's base unit, the first of ProductUnits (made when missing).</summary>
        private ProductUnitsDto BaseUnit()
        {
            ProductUnits ??= new List<ProductUnitsDto>();
            if (ProductUnits.Count == 0)
                ProductUnits.Add(new ProductUnitsDto { Id = 1, PackUnits = 1, AllowChanging = false });
            return ProductUnits[0];
        }

        /// <summary>
        /// Each render while the dialog is open copies the form's unit, barcode, packing and price
        /// into the base unit, so the save sends what the form shows.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (!DialogOpened || CreatedProduct == null)
                return;
            var unit = BaseUnit();
            if (CreatedProduct.UnitOfMeasureId != 0)
                unit.UnitOfMeasureId = CreatedProduct.UnitOfMeasureId;
            unit.Barcode = CreatedProduct.Barcode ?? string.Empty;
            if (CreatedProduct.PackSize >= 1)
                unit.PackUnits = CreatedProduct.PackSize;
            if (CreatedProduct.SalesPrice > 0)
                unit.price = CreatedProduct.SalesPrice;
        }

        /// <summary>
        /// Copies the form's unit, packing, barcode and price into the base unit. A packing below 1
        /// opens the packing tip and keeps the last valid packing.
        /// </summary>
        public async Task UnitValuesChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            var unit = BaseUnit();
            if (CreatedProduct.UnitOfMeasureId != 0)
                unit.UnitOfMeasureId = CreatedProduct.UnitOfMeasureId;
            unit.Barcode = CreatedProduct.Barcode ?? string.Empty;
            if (CreatedProduct.PackSize < 1)
            {
                await PacksTooltip.OpenAsync();
                return;
            }
            await PacksTooltip.CloseAsync();
            unit.PackUnits = CreatedProduct.PackSize;
        }

        /// <summary>
        /// A sales price must be above zero; a valid one becomes the base unit's price.
        /// </summary>
        public async Task ValidateAmount(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (CreatedProduct.SalesPrice <= 0)
            {
                PriceValidationmessage = PDictionary.GetValueOrDefault("Price must be greater than zero", "Price must be greater than zero");
                await UnitsTooltip.OpenAsync();
                return;
            }
            PriceValidationmessage = string.Empty;
            await UnitsTooltip.CloseAsync();
            await UnitValuesChange(args);
            BaseUnit().price = CreatedProduct.SalesPrice;
        }

        /// <summary>Opens the barcode printing screen for the saved product.</summary>
        public void BarCodeProdDailog()
        {
            NavigationManager.NavigateTo($"/BarcodePrinting?ProductId={_catalogModel.ProductsQuavotoId}");
        }
    }
}
