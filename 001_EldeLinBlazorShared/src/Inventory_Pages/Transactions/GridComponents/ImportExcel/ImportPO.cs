/*
 * Turns Excel rows of order lines into PurchaseOrderDetail records for the base import dialog,
 * which calls Columns for the sheet layout and ToDetail once per row. Only product code and
 * quantity are required, so they take the sheet's first two columns. The converted lines go out
 * through NewExcelDetail, because Deliver is overridden here.
 */
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>
    /// Excel import of order lines (purchase and sales orders, requests and quotations): product
    /// code, quantity and price, with the discount column only when discounts are given per line.
    /// </summary>
    public class ImportPO : ImportGridBase<ImportPOVM, PurchaseOrderDetail>
    {
        [Parameter] public byte DocumentTypeId { get; set; }
        [Parameter] public bool IsDiscountByInvoice { get; set; }
        /// <summary>
        /// Receives the converted lines. This component does not invoke the base class's
        /// NewExcelStockDetail, so a page must bind this callback to get the rows.
        /// </summary>
        [Parameter] public EventCallback<IEnumerable<PurchaseOrderDetail>> NewExcelDetail { get; set; }

        /// <summary>
        /// Sales quotations and sales orders are priced at the selling price; the other orders at
        /// the unit cost.
        /// </summary>
        private bool IsSale => DocumentTypeId == (byte)DocTypes.SaleQuotation || DocumentTypeId == (byte)DocTypes.SaleOrder;

        protected override Task Deliver(IEnumerable<PurchaseOrderDetail> details) => NewExcelDetail.InvokeAsync(details);

        protected override List<ExcelDataField> Columns()
        {
            // Unlike the goods import, Price is not required here, so a sheet may leave it blank
            // or leave the column out.
            var columns = new List<ExcelDataField>
            {
                Column(nameof(ImportPOVM.ProductCode), "Product Code", "كود المنتج", true),
                Column(nameof(ImportPOVM.Qty), "Qty", "الكمية", true),
                Column(nameof(ImportPOVM.Price), "Price", "السعر"),
                Column(nameof(ImportPOVM.FOC), "FOC", "مجاني"),
                Column(nameof(ImportPOVM.ExactQty), "Exact Qty", "كمية مطابقة"),
            };
            // Discount % is added only when discounts are given per line; otherwise
            // DiscountPercentage stays null.
            if (!IsDiscountByInvoice)
            {
                columns.Add(Column(nameof(ImportPOVM.Discount), "Discount %", "الخصم %"));
            }
            return columns;
        }

        protected override PurchaseOrderDetail ToDetail(ImportPOVM row)
        {
            // A blank Price cell gives 0. For example, a row with code "A1", Qty "5" and an empty
            // price becomes Qty 5 at price 0, while text such as "abc" throws and the whole sheet
            // is refused.
            double price = Number(row.Price) ?? 0;
            var detail = new PurchaseOrderDetail
            {
                ProductCode = row.ProductCode?.Trim(),
                Qty = Number(row.Qty) ?? 0,
                FreeOfCost = Number(row.FOC) ?? 0,
                ExactQty = YesNo(row.ExactQty) ?? false,
                DiscountPercentage = IsDiscountByInvoice ? null : Number(row.Discount),
            };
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
