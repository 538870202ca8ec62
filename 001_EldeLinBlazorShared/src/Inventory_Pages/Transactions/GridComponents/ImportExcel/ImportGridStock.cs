/*
 * Turns Excel rows of goods lines into GrnDetail records for the base import dialog. The base
 * calls Columns to lay out the sheet, and the three required columns take its first three
 * positions. It then calls ToDetail once per row. A cell that is not a number throws
 * FormatException, which the base shows as a warning while the dialog stays open.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>
    /// Excel import of goods lines (receipts, returns, delivery notes): product code, quantity and
    /// price, with the discount column only when discounts are given per line.
    /// </summary>
    public class ImportGridStock : ImportGridBase<ImportGridStockViewModel, GrnDetail>
    {
        [Parameter] public byte DocumentTypeId { get; set; }
        [Parameter] public bool IsDiscountByInvoice { get; set; }

        /// <summary>
        /// Delivery notes and sales returns are priced at the selling price; the other documents at
        /// the unit cost.
        /// </summary>
        private bool IsSale => DocumentTypeId == (byte)EDocumentType.DeliveryNote || DocumentTypeId == (byte)EDocumentType.SalesReturn;

        protected override List<ExcelDataField> Columns()
        {
            var columns = new List<ExcelDataField>
            {
                Column(nameof(ImportGridStockViewModel.ProductCode), "Product Code", "كود المنتج", true),
                Column(nameof(ImportGridStockViewModel.RecievedQty), "Qty", "الكمية", true),
                Column(nameof(ImportGridStockViewModel.Price), "Price", "السعر", true),
                Column(nameof(ImportGridStockViewModel.FOC), "FOC", "مجاني"),
                Column(nameof(ImportGridStockViewModel.ExactQty), "Exact Qty", "كمية مطابقة"),
            };
            // When discounts are given by invoice, the Discount % column is left out, and ToDetail
            // sets DiscountPercentage to null even if the row has a value.
            if (!IsDiscountByInvoice)
            {
                columns.Add(Column(nameof(ImportGridStockViewModel.Discount), "Discount %", "الخصم %"));
            }
            return columns;
        }

        protected override GrnDetail ToDetail(ImportGridStockViewModel row)
        {
            // Price is a required column, so the base refuses a sheet with a blank price before
            // any row is converted.
            double price = Number(row.Price) ?? 0;
            // A blank FOC gives 0. ExactQty is true only for text such as "1", "true" or "yes"; a
            // blank cell or any other text gives false.
            var detail = new GrnDetail
            {
                ProductCode = row.ProductCode?.Trim(),
                Qty = Number(row.RecievedQty) ?? 0,
                FreeOfCost = Number(row.FOC) ?? 0,
                ExactQty = YesNo(row.ExactQty) ?? false,
                DiscountPercentage = IsDiscountByInvoice ? null : Number(row.Discount),
            };
            // The one parsed price fills either Price or UnitCost, and the other keeps its
            // default.
            if (IsSale)
            {
                detail.Price = price;
            }
            else
            {
                detail.UnitCost = price;
            }
            return detail;
        }
    }
}
