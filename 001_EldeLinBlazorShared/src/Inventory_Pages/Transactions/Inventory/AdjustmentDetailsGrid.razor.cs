/*
 * Supports a Blazor grid of stock adjustment detail rows, handling grid save and edit events and
 * filling each row from a product code. When a code is chosen, NameChosen calls AutoFill. AutoFill
 * searches the product by SKU, then by reference, then by barcode, and rejects disabled products.
 * It then picks a pack unit and loads cost and stock figures from the GRN service. Saving a row is
 * refused when its unit cost is not positive, and a new row is linked to the Header. The Header
 * parameter, CurrencyRate and the langDict translations are shared by all rows.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp;
using EldeLin.Blazor.Shared.Services.Components;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory

{
    public partial class AdjustmentDetailsGrid : ComponentBase
    {
        [Inject] public ConfirmationService _ConfirmationService { get; set; }
        [Inject] public IGrnService GrnService { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject] public IToastService _ToastService { get; set; }
        [Inject] public LanguageHelper languageHelper { get; set; }

        /// <summary>
        /// Supplies the Id, TargetLocationId, ReasonTypeId and DocumentDate that saving and
        /// auto-filling copy into or use for each row.
        /// </summary>
        [Parameter] public GrnHeader Header { get; set; } = new();

        [Parameter] public bool EnableDetailsEdit { get; set; }

        /// <summary>
        /// Together with IsBillSettelment, chooses which quantity GetTotalCost multiplies by.
        /// </summary>
        [Parameter] public bool QtyDiffChange { get; set; }
        [Parameter] public bool StockQuantityChange { get; set; }
        [Parameter] public bool AllowCostChange { get; set; }
        [Parameter] public EventCallback OnProductNotFound { get; set; }
        /// <summary>
        /// Copied onto every row that AutoFill fills from a found product.
        /// </summary>
        [Parameter] public decimal CurrencyRate { get; set; }

        [Parameter] public string UserCurrencyFormat { get; set; } = string.Empty;
        /// <summary>
        /// TranslateTxt looks text up here, and a missing key yields null rather than the original
        /// text.
        /// </summary>
        [Parameter] public Dictionary<string, string> langDict { get; set; } = new Dictionary<string, string>();
        [Parameter] public bool IsBillSettelment { get; set; } = false;

        public bool IsRtl { get => languageHelper.IsRTL; }
        public DetailsGrid<GrnDetail> GridComp { get; set; }

        /// <summary>
        /// Stays null until GridComp is assigned, and GetRowCounterPaging returns 0 in that case.
        /// </summary>
        public SfGrid<GrnDetail> DetailsGrid => GridComp?.SfDetailsGrid;

        public string TranslateTxt(string value)
        {
            return langDict.GetValueOrDefault(value);
        }

        public void OnActionBeginHandler(ActionEventArgs<GrnDetail> args)
        {
            // Only Save requests are checked; every other action passes through untouched.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                try
                {
                    // A zero or negative cost cancels the save and warns with the row's line
                    // number, for example "row [3] : Cost must be greater than zero" when
                    // translations are missing.
                    if (args.Data.UnitCost <= 0d)
                    {
                        args.Cancel = true;
                        var msg =
                            $"{TranslateTxt("row")} [{args.RowData.LineNumber}] : {TranslateTxt("Cost must be greater than zero")}";
                        _ToastService.ShowWarning(msg);
                        return;
                    }

                    // Id 0 marks a row not yet stored, so it is tied to the current adjustment
                    // header before saving.
                    if (args.Data.Id == 0)
                    {
                        args.Data.StockHeaderId = Header.Id;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during the check cancels the save instead of letting the
                    // exception reach the grid.
                    Console.WriteLine(ex);
                    args.Cancel = true;
                }
            }
        }



        public void OnActionCompleteHandler(ActionEventArgs<GrnDetail> args)
        {
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.BeginEdit) ||
                args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Add))
            {
                // Each row being edited or added is forced to the header's target location, so all
                // lines share that location.
                args.RowData.LocationId = Header.TargetLocationId;
                args.PreventRender = false;
            }

            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                // Completed save actions are marked cancelled on the event args.
                args.Cancel = true;
            }
        }


        /// <summary>
        /// Enables or disables the context menu items with ids "Delete2" and "Add" from the two
        /// flags; if an item is not in the menu, nothing is changed for it.
        /// </summary>
        public void ContextMenuOpen<T>(ContextMenuOpenEventArgs<T> args,bool allowAdding, bool allowDelete)
        {
           
                var deleteMenu = args.ContextMenu.Items.FirstOrDefault(x => x.Id == "Delete2");
                var addMenu = args.ContextMenu.Items.FirstOrDefault(x => x.Id == "Add");

                if (deleteMenu != null)
                {
                    if (allowDelete)
                    {
                        deleteMenu.Disabled = false;
                        
                    }
                    else
                    {
                        deleteMenu.Disabled = true;

                    }
                };
                if(addMenu != null)
                {
                    if (allowAdding)
                    {
                        addMenu.Disabled = false;
                    }
                    else
                    {
                        addMenu.Disabled= true;
                    }
                }
            
           
        }

        /// <summary>
        /// Turns a row's position on the current page into a running line number: offset = (page −
        /// 1) × pageSize. For example, page 3 with size 20 and row index 4 gives 5 + 40 = 45.
        /// Missing page settings leave the offset null, which counts as 0.
        /// </summary>
        public async Task<double> GetRowCounterPaging(int Id)
        {
            var skip = (DetailsGrid?.PageSettings?.CurrentPage - 1);
            var loadedDataSize = DetailsGrid?.PageSettings?.PageSize;
            var offset = skip * loadedDataSize;
            int? lineNumber = null;
            if(DetailsGrid is null)
            {
                return lineNumber ?? 0;
            }
            var rowIndex = await DetailsGrid.GetRowIndexByPrimaryKeyAsync(Id);
            lineNumber = (rowIndex + 1) + (offset ?? 0);
            return lineNumber??0;
        }

        public string ValidateProductCode(string productCode)
        {
            // Only null is reported as invalid; an empty string passes.
            if (productCode == null) return "invalid-product-code";
            return string.Empty;
        }
        public async Task AutoFill(GrnDetail PODetail)
        {
            try
            {
                var sto = await httpClientHelper
                    .Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?PoductSku={PODetail.ProductCode}");
                // ProductCodeTypeId records which search was used: 1 for SKU, 2 for reference, 3
                // for barcode. It keeps the last value tried even when nothing matched.
                PODetail.ProductCodeTypeId = 1;
                if (sto.Count() == 0)
                {

                    sto = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?productRefrence={PODetail.ProductCode}");
                    PODetail.ProductCodeTypeId = 2;
                    if (sto.Count() == 0)
                    {
                        sto = await httpClientHelper
                           .Get<IEnumerable<ProductForSearch>>($"api/Helper/SearchProduct?barcode={PODetail.ProductCode}");

                        PODetail.ProductCodeTypeId = 3;
                    }
                }
                // When none of the three searches finds a product, the row is cleared and the user
                // is warned. The user is also asked whether to add a product, and Yes raises
                // OnProductNotFound.
                if (sto.Count() == 0)
                {
                    PODetail.ClearStockDetail();
                    if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en")
                        _ToastService.ShowWarning(
                            TranslateTxt($"Cannot find Product"));
                    else
                        _ToastService.ShowWarning
                        (TranslateTxt("Cannot find Product"));
                    _ConfirmationService.ShowConfirmation(async () =>
                        {
                            await OnProductNotFound.InvokeAsync();
                        }, (TranslateTxt("Do you want to add a new product?")),
                        "", TranslateTxt("Yes"), TranslateTxt("No"));
       
                }
                else
                {
                    // When several products match, the first result is used.
                    var product = sto.First();
                    // Throws InventoryDetailException for a disabled product, which the first
                    // catch turns into a cleared row and a translated warning.
                    ValidateProductIsActive(product);
                    PODetail.ProductId = product.Id;
                    PODetail.ProductName = product.ProductName;

                    PODetail.Products = product.ConvertToProductPO();
                    // The unit must be set before the cost lookup, because ConvertFromUnitToBase
                    // below reads PackageUnitTypeId and PackageUnitRatio.
                    SetProductUnit(PODetail);
                    PODetail.CurrencyRate = CurrencyRate;
                    PODetail.ReasonTypeId = Header.ReasonTypeId;

                    PODetail.HasProduct = true;


                    // DocumentDate.Value throws if the header has no date; the general catch then
                    // only shows the message.
                    var latestCost = await GrnService.GetProductStockSummary(PODetail.ProductId,
                        Header.TargetLocationId, Header.DocumentDate.Value,headerId:Header.Id);
                    // A null conversion result becomes a cost of 0, which OnActionBeginHandler
                    // will refuse on save.
                    var avgCost = GrnService.ConvertFromUnitToBase(latestCost.CompanyAvgCost, PODetail.PackageUnitTypeId,
                        PODetail.PackageUnitRatio) ?? 0;


                    PODetail.UnitCost = avgCost;
                    PODetail.LandingCost = latestCost.LatestLandingCost;
                    PODetail.AvgCost = latestCost.CompanyAvgCost;
                    PODetail.StockQuantity = latestCost.LocationStockQty;


                }
            }
            catch (InventoryDetailException exp)
            {
                PODetail.ClearStockDetail();
                _ToastService.ShowWarning(TranslateTxt(exp.Message));
            }
            catch (Exception exp)
            {
                // Other failures only show the message, and the row keeps any fields set before
                // the failure.
                _ToastService.ShowWarning(exp?.Message ?? "");
            }


        }

        public void SetProductUnit(GrnDetail grnDetail)
        {
            // Matches by the row's current UnitName; if no unit name matches, the largest pack is
            // used.
            var prodUnit = SetProductUnit(grnDetail.Products, null, false, grnDetail.UnitName);


            grnDetail.ProductUnitId = prodUnit.Id;
            grnDetail.UnitOfMeasuresId = prodUnit.UnitOfMeasureId;
            grnDetail.PackageUnitRatio = prodUnit.PackUnits;
            grnDetail.PackageUnitTypeId = prodUnit.UnitOfMeasure.UnitTypeId;
        }

        /// <summary>
        /// Picks a unit in this order: the unit with the given non-zero id, then the first unit
        /// whose name contains unitName, then units of type other than 3 sorted by PackUnits. The
        /// smallest is taken when isMinimumPack is true and the largest otherwise; with packs 1, 6
        /// and 24 the default is 24. Any failure, such as no eligible unit, is rethrown as a
        /// general exception with a fixed message.
        /// </summary>
        public ProductUnitPO SetProductUnit(ProductPO product, int? productUnitId = null, bool isMinimumPack = false,
            string unitName = null)
        {
            try
            {
                if (productUnitId.HasValue && productUnitId != 0)
                {
                    var defaultProductUnit = product.ProductUnits.FirstOrDefault(x => x.Id == productUnitId);
                    if (defaultProductUnit != null)
                    {
                        return defaultProductUnit;
                    }
                }

                if (!unitName.IsNullOrEmpty())
                {
                    var matchedUnitName = product.ProductUnits.FirstOrDefault(x => x.UnitOfMeasure.UnitName.Contains(unitName));
                    if (matchedUnitName != null)
                    {
                        return matchedUnitName;
                    }
                }

                return isMinimumPack
                    ? product.ProductUnits.OrderBy(x => x.PackUnits).Where(x => x.UnitOfMeasure.UnitTypeId != 3).First()
                    : product.ProductUnits.OrderBy(x => x.PackUnits).Where(x => x.UnitOfMeasure.UnitTypeId != 3).Last();
            }
            catch (Exception)
            {
                throw new Exception("Failed to set the pack unit for product");
            }
        }

        public void ValidateProductIsActive(ProductForSearch productForSearch)
        {
            if (productForSearch.Disabled)
            {
                throw new InventoryDetailException("This product is not active", "");
            }
        }

        /// <summary>
        /// Unit type 1 returns qty unchanged. Type 2 divides by the ratio: 24 with ratio 12 gives
        /// 2, and a zero ratio gives 0. Type 3 multiplies: 2 with ratio 12 gives 24. Any other type
        /// gives 0, and a null qty stays null for types 1 to 3.
        /// </summary>
        public double? ConvertFromBaseToUnit(double? qty, byte unitTypeId, decimal unitRatio)
        {
            switch (unitTypeId)
            {
                case 1:
                {
                    return qty;
                }
                case 2:
                {
                    if (unitRatio != decimal.Zero)
                    {
                        return qty / (double)unitRatio;
                    }

                    return 0;
                }

                case 3:
                {
                    return qty * (double)unitRatio;
                }

                default:
                {
                    return 0;
                }
            }
        }
        public double GetTotalCost(GrnDetail PODetail)
        {
            // For a plain adjustment the signed QtyDifference is used: cost 5 and difference −3
            // give −15, and a null difference gives 0. Otherwise the absolute value of cost × Qty
            // is returned, so 5 and −3 give 15.
            if (!QtyDiffChange && !IsBillSettelment)
            {
                var cost = PODetail.UnitCost;
                var c = PODetail.QtyDifference;

                return cost * c ?? 0;
            }
            else
            {
               return Math.Abs(PODetail.UnitCost * PODetail.Qty);
            }

        }

        public string GetColumnQtyName()
        {
            // The header shows the difference or the counted quantity, following
            // StockQuantityChange.
            if (!StockQuantityChange)
            {
                return TranslateTxt("Qty Difference");
            }
            else
            {
                return TranslateTxt("Physical Qty");
            }
        }

        public void ChangeUOMCalculatePrice(UOMChooseArgs args, GrnDetail detail)
        {
            // The cost is converted from the previously chosen unit to the new one; with no
            // previous unit, the cost is left as it was.
            if (args.PrevChosenUnit != null)
            {
                detail.UnitCost = detail.ConvertPriceFromChoosenUnitToOtherChosenUnit(detail.UnitCost,
                    args.PrevChosenUnit.UnitOfMeasure.UnitTypeId, args.PrevChosenUnit.PackUnits);
            }
        }

        public async Task NameChosen(string sku, int? productId, GrnDetail grnDetail)
        {
            // Nothing happens when the chosen product is already on the row. Otherwise the SKU is
            // stored, and an empty SKU clears the row while a non-empty one triggers the full
            // lookup.
            if (productId != grnDetail.ProductId)
            {
                grnDetail.ProductCode = sku;
                if (sku.IsNullOrEmpty())
                {
                    grnDetail.ClearStockDetail();
                }
                else
                {
                    await AutoFill(grnDetail);
                }
            }
        }
    }
}
