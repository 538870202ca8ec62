using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using PricingEntryHeader = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PricingEntryHeaderView;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    /// <summary>
    /// The pricing entry's lines: a product found by its code, its price in the entry's price group
    /// before the entry, the discount of a discount pricing type, lines taken from another entry or
    /// a spreadsheet, and the header's discount type.
    /// </summary>
    public partial class PricingEntryV3
    {
        private bool IsDiscountPricing => Header.PricingTypeId is PricingTypesIds.GeneralDiscount or PricingTypesIds.SpecialCampaign;

        private string PriceColumnName() => IsDiscountPricing ? "Price After Discount" : "New Price";

        private string PrevPriceColumnName() => "Previous Price";

        /// <summary>The price of the line's unit in the entry's price group; null when it has none.</summary>
        private double? GetProductRetail(PricingEntryDetail detail)
        {
            var unit = detail.Products?.ProductUnits?.FirstOrDefault(u => u.Id == detail.ProductUnitId);
            return (double?)unit?.Retails?.FirstOrDefault(r => r.PriceGroupId == Header.PriceGroupId)?.Retail;
        }

        /// <summary>The discount amount from the discount percent: 10 % of a previous price of 12.50 is 1.25.</summary>
        private void CalculateDiscountAmount(PricingEntryDetail detail)
        {
            detail.DiscountAmount = Round(detail.PrevPrice.GetValueOrDefault() * detail.DiscountPercentage.GetValueOrDefault() / 100);
        }

        /// <summary>
        /// A discount by invoice takes the header's percent on every line; a discount by item gives the
        /// percent of the amount entered.
        /// </summary>
        private void CalculateValues(PricingEntryDetail detail)
        {
            if (Header.IsDiscountByInvoice == true)
            {
                detail.DiscountPercentage = Header.DiscountPercent;
                CalculateDiscountAmount(detail);
            }
            else if (detail.DiscountAmount != null)
            {
                detail.DiscountPercentage = detail.PrevPrice > 0 ? Round(detail.DiscountAmount.Value / detail.PrevPrice.Value * 100) : 0;
            }
        }

        /// <summary>A discount pricing type prices the line at its previous price less the discount.</summary>
        private void CalculateDiscountPriceForPriceEntry(PricingEntryDetail detail)
        {
            if (IsDiscountPricing)
            {
                CalculateValues(detail);
                detail.Price = Round((detail.PrevPrice - detail.DiscountAmount).GetValueOrDefault());
            }
        }

        private void UOMChanged(PricingEntryDetail detail)
        {
            detail.PrevPrice = GetProductRetail(detail);
            IsChangesHappend = true;
        }

        /// <summary>
        /// Fills the line from the product its code names (SKU, then supplier reference, then
        /// barcode) and commits it: several matches open the search with them, none clears the line.
        /// </summary>
        private async Task AutoFill(PricingEntryDetail detail)
        {
            var products = await FindProducts(detail.ProductCode);
            if (products.Count > 1)
            {
                await SearchModal.ShowModal();
                SearchModal.ChangeProduct(products);
                _ToastService.ShowWarning(TranslateTxt("More than one product found"));
                return;
            }
            if (products.Count == 0)
                _ToastService.ShowWarning(TranslateTxt("Cannot find Product"));
            Fill(detail, products.FirstOrDefault());
            // The filled line is committed to the entry's lines, as the lines the grid adds next
            // count on.
            await DetailsGrid!.SetRowDataAsync(detail.TempKey, detail);
            await DetailsGrid.EndEditAsync();
            await AfterAutoFill(detail);
        }

        private async Task<List<ProductForSearch>> FindProducts(string code)
        {
            foreach (var field in new[] { "PoductSku", "productRefrence", "barcode" })
            {
                var found = (await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?{field}={Uri.EscapeDataString(code ?? "")}"))?.ToList();
                if (found?.Count > 0)
                    return found;
            }
            return new List<ProductForSearch>();
        }

        /// <summary>
        /// Puts the product on the line in its smallest unit, or the unit the line names; an inactive
        /// product is refused with a warning. False, with the line's product cleared, when it has none.
        /// </summary>
        private bool Fill(PricingEntryDetail detail, ProductForSearch product)
        {
            try
            {
                if (product != null)
                {
                    ValidateProductIsActive(product);
                    var line = new PricingEntryDetail(product);
                    var unit = SetProductUnit(line.Products, detail.ProductUnitId, true, detail.UnitName);
                    detail.ProductId = line.ProductId;
                    detail.ProductName = line.ProductName;
                    detail.UnitCost = line.UnitCost;
                    detail.Products = line.Products;
                    detail.ProductUnitId = unit.Id;
                    detail.UnitOfMeasuresId = unit.UnitOfMeasureId;
                    detail.PrevPrice = GetProductRetail(detail);
                    return true;
                }
            }
            catch (Exception exception)
            {
                _ToastService.ShowWarning(TranslateTxt(exception.Message));
            }
            detail.ProductId = 0;
            detail.ProductName = null;
            detail.Products = null;
            return false;
        }

        /// <summary>Lines read from a spreadsheet: each with its product, keeping the price read; lines whose product is not found are left out.</summary>
        private async Task FillList(IEnumerable<PricingEntryDetail> lines)
        {
            foreach (var line in lines)
            {
                if (Fill(line, (await FindProducts(line.ProductCode)).FirstOrDefault()))
                    Header.DocumentDetails.Add(line);
                else
                    _ToastService.ShowWarning(TranslateTxt("Cannot find Product") + ": " + line.ProductCode);
            }
            await DetailsGrid!.Refresh();
            await ActionTooltip.CloseAsync();
            IsChangesHappend = true;
        }

        private async Task ReRetrieveData(string referenceNumber)
        {
            RetreiveReference = referenceNumber;
            await RetreiveData();
        }

        /// <summary>
        /// Copies the lines of the entry with the reference number given, as new lines; with "new
        /// products only", only those whose products have no price yet.
        /// </summary>
        private async Task RetreiveData()
        {
            if (string.IsNullOrWhiteSpace(RetreiveReference))
                return;
            var found = await _Service.Get<PricingEntryHeader>($"api/PricingEntry/Header?referenceNumber={Uri.EscapeDataString(RetreiveReference.Trim())}",
                EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Get));
            if (!found.Status || found.Data?.DocumentDetails == null || found.Data.Id == 0)
            {
                _ToastService.ShowWarning(TranslateTxt("Document not found"));
                return;
            }
            var lines = found.Data.DocumentDetails.AsEnumerable();
            if (GetNewProductOnly)
            {
                var unpriced = (await _Service.Get<List<ProductForSearch>>("api/PricingEntry/GetUnpricedProducts",
                    EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Get))).Data ?? new();
                lines = lines.Where(l => unpriced.Any(p => p.Id == l.ProductId));
            }
            Header.DocumentDetails.AddRange(lines.Select(l => new PricingEntryDetail(l) { Id = 0, TempKey = Guid.NewGuid().ToString() }));
            Header.DocumentRefNumber = found.Data.ReferenceNumber;
            ShowSave();
        }

        /// <summary>Counts the selected lines and keeps their products for the Excel export.</summary>
        private void RefreshAfterRowSelection()
        {
            productExcelParameters.ProductsId = GridComp.SelectedRecords.Select(r => r.Data.ProductId).ToList();
            StateHasChanged();
        }

        /// <summary>The discount given on the whole entry (one percent for every line) or on each line.</summary>
        private void RenderDiscountType(RenderTreeBuilder builder)
        {
            builder.OpenElement(189, "div");
            builder.AddAttribute(190, "class", "d-flex gap-3 align-items-center");
            builder.OpenComponent<SfRadioButton<bool?>>(191);
            builder.AddAttribute(192, "Label", TranslateTxt("By Invoice"));
            builder.AddAttribute(193, "Name", "DiscountType");
            builder.AddAttribute(194, "Value", "true");
            builder.AddAttribute(195, "Disabled", IsApproved);
            builder.AddAttribute(196, "Checked", Header.IsDiscountByInvoice);
            builder.AddAttribute(197, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => { SetDiscountByInvoice(value); ShowSave(); }));
            builder.CloseComponent();
            builder.OpenComponent<SfRadioButton<bool?>>(199);
            builder.AddAttribute(200, "Label", TranslateTxt("By Item"));
            builder.AddAttribute(201, "Name", "DiscountType");
            builder.AddAttribute(202, "Value", "false");
            builder.AddAttribute(203, "Disabled", IsApproved);
            builder.AddAttribute(204, "Checked", Header.IsDiscountByInvoice);
            builder.AddAttribute(205, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => { SetDiscountByInvoiceOption(value); ShowSave(); }));
            builder.CloseComponent();
            if (Header.IsDiscountByInvoice == true)
            {
                builder.OpenComponent<MdNumericTextBox<double?>>(207);
                builder.AddAttribute(208, "ID", "DiscountPercent");
                builder.AddAttribute(209, "Max", (double?)99.99);
                builder.AddAttribute(210, "Min", (double?)0d);
                builder.AddAttribute(211, "Enabled", !IsApproved);
                builder.AddAttribute(212, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ShowSave));
                builder.AddAttribute(213, "Value", Header.DiscountPercent);
                builder.AddAttribute(214, "ValueChanged", EventCallback.Factory.Create<double?>(this, SetDiscountPercent));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
    }
}
