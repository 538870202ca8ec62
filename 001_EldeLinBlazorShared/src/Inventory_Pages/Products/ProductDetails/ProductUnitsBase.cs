/*
 * Lets a user manage a product's units of measure, and the barcodes and retail prices attached to
 * each unit, through Syncfusion grids and dialogs. OnParametersSetAsync loads the category's units
 * and derives AvaliableUnits and baseUnit, and the grid handlers depend on those values. Unit grid
 * actions go through UnitsActionBeginHandler, which calls ProductsService and then patches
 * UnitsListDto and refreshes the grid. Barcode and retail edits take two steps: a grid handler
 * fills EditBarcode or EditingRetail and opens a dialog, then SaveBarcode or SaveRetailPrice
 * validates, persists and copies the result into the nested lists of UnitsListDto. GetProfit and
 * PriceFromProfit convert between retail price and profit percent, using cost and tax.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    public class ProductUnitsBase : ComponentBase
    {
        /// <summary>
        /// Permission keys. Only the presence of "ADD" is checked here, and it turns on the Add
        /// button of the retail toolbar.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> Perms { get; set; } = new();
        [Parameter]
        public int ProductId { get; set; }

        [Parameter]
        public string ProductName { get; set; } = string.Empty;

        [Parameter]
        public string ProductName2 { get; set; } = string.Empty;

        /// <summary>
        /// When null, category 1 is used to load units.
        /// </summary>
        [Parameter]
        public int? UnitCategory { get; set; } = 1;
        /// <summary>
        /// Localized messages keyed by English text. Every read uses the indexer, so a missing key
        /// throws KeyNotFoundException.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> PDictionary { get; set; } = new();
        /// <summary>
        /// Cost base for profit percentages. GetProfit returns 0 and ProfitFromPrice does nothing
        /// unless the cost is above zero.
        /// </summary>
        [Parameter]
        public double? ProductCost { get; set; } = 0;

        /// <summary>
        /// Units shown in the grid. Saves replace it with new sorted lists and append created
        /// units, barcodes and retails to it.
        /// </summary>
        [Parameter]
        public List<ProductUnitsDto> UnitsListDto { get; set; }

        /// <summary>
        /// A null tax is treated as 0% in the pricing helpers.
        /// </summary>
        [Parameter]
        public ProductTax SalesTax { get; set; }

        /// <summary>
        /// When true, SaveBarcode refuses a barcode that has no expiry date.
        /// </summary>
        [Parameter]
        public bool Expires { get; set; } = false;
        [Parameter]
        public bool Disabled { get; set; } = false;

        [Parameter]
        public EventCallback<bool> DisabledChanged { get; set; }

        [Parameter]
        public bool AllowEditingPrice { get; set; }

        /// <summary>
        /// When false, the pricing math takes tax out of the retail price as retail × (1 − tax/100)
        /// before comparing it with cost. When true, retail is compared with cost directly.
        /// </summary>
        [Parameter]
        public bool TaxPolicy { get; set; } = true;

        [Inject]
        public IToastService ToastService { get; set; }

        /// <summary>
        /// New retail prices are created only for this price group. When it is null, adding a
        /// retail is blocked with a warning.
        /// </summary>
        [Parameter]
        public PriceGroups LocationPriceGroup { get; set; } = new PriceGroups();

        [Parameter]
        public bool ShowBarcode { get; set; } = true;

        /// <summary>
        /// Cascaded error handler. Each catch block passes its exception here along with the
        /// current RTL flag.
        /// </summary>
        [CascadingParameter] public Shared.Error Error { get; set; } = new();

        [Inject]
        public LanguageHelper _languageHelper { get; set; } = new();
        [Inject]
        public SharedAuthService SharedAuthService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject] public IProductsService ProductsService { get; set; }
        [Inject] public IUnitsOfMeasureService UOMService { get; set; }
        [Inject] public IBarcodeSetupService BarcodeSetupService { get; set; }

        public SfGrid<ProductUnitsDto> UnitsGrid { get; set; } = new();

        /// <summary>
        /// Set by the Add and BeginEdit branches. It is false for the base unit or for a unit that
        /// has transactions.
        /// </summary>
        public bool CanEditUnit { get; set; }
        /// <summary>
        /// All units of measure in the product's category, reloaded on every parameter set.
        /// </summary>
        public List<UnitOfMeasureDto> UoMList { get; set; } = new();
        /// <summary>
        /// Source for the unit dropdown, recomputed for each grid action.
        /// </summary>
        public List<UnitOfMeasureDto> AvaliableUnits { get; set; } = new();
        /// <summary>
        /// Unit whose PackUnits equals 1. FirstOrDefault yields null when no unit matches.
        /// </summary>
        public ProductUnitsDto baseUnit { get; set; } = new();
        public string CannotEditMessage { get; set; } = string.Empty;
        /// <summary>
        /// Stays null unless Perms contains "ADD".
        /// </summary>
        public List<string> ToolbarAddRetail { get; set; }

        public SfGrid<RetailDto> RetailsGrid { get; set; } = new();
        public bool RetailEditDialog { get; set; }
        public RetailDto EditingRetail { get; set; } = new();
        public byte companyid { get; set; }

        public SfGrid<BarcodeDto> BarcodesGrid { get; set; } = new();
        public Syncfusion.Blazor.Inputs.SfTextBox BarcodeTextBox { get; set; } = new();

        public bool BarcodeEditDialog { get; set; }
        /// <summary>
        /// Extra attributes for the barcode input. maxlength switches between 20, the default, and
        /// 5 for scale barcodes (type 2).
        /// </summary>
        public Dictionary<string, object> MaxBarcodeChars { get; set; } = new() { { "maxlength", "20" } };
        public Dictionary<string, object> MaxBarcodeDescriptionChars { get; set; } = new() { { "maxlength", "30" } };
        /// <summary>
        /// Validation text shown for barcode length rules. It is cleared each time the dialog
        /// opens.
        /// </summary>
        public string BarcodeLengthRestriction { get; set; } = string.Empty;
        /// <summary>
        /// Barcode text captured when the dialog opens for an existing barcode.
        /// </summary>
        public string CurrentlyEditedBarcode { get; set; } = string.Empty;
        public BarcodeDto EditBarcode { get; set; } = new();
        public string BarcodeEditDialogHeader { get; set; } = string.Empty;
        public Syncfusion.Blazor.Popups.SfTooltip BarcodeTooltip { get; set; } = new();
        public Syncfusion.Blazor.Popups.SfTooltip ExpiryDateTooltip { get; set; } = new();
        public string BarcodeTooltipMsg { get; set; } = string.Empty;
        public byte decimalplaces { get; set; }
        /// <summary>
        /// Set to false when the barcode is system-generated or already has transactions.
        /// </summary>
        public bool enableBarcodeEdit { get; set; } = true;
        /// <summary>
        /// Reads the active company's id and decimal places once. The catch only rethrows, so
        /// exceptions propagate unchanged.
        /// </summary>
        protected override void OnInitialized()
        {
            try
            {
                companyid = SharedAuthService.ActiveCompany.Id;
                decimalplaces = SharedAuthService.ActiveCompany.DecimalPlaces;
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Runs on every parameter update, so the unit list, available units and base unit always
        /// follow the latest UnitsListDto. The Add toolbar is set here but never cleared.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                if (Perms.ContainsKey("ADD"))
                    ToolbarAddRetail = new() { "Add" };
                var list = await UOMService.GetUnitsByCategory(UnitCategory ?? 1);
                UoMList = list.ToList();
                // Excludes every UoM already used by a product unit. For example, UoMList {1,2,3}
                // with units using 1 and 3 gives [2].
                AvaliableUnits = UoMList.Where(u => !UnitsListDto.Any(p => p.UnitOfMeasureId == u.Id)).ToList();
                baseUnit = UnitsListDto.FirstOrDefault(u => u.PackUnits == 1M);
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Fires for each bound row and expands all groups and detail rows, so each unit's nested
        /// content shows expanded.
        /// </summary>
        public async Task OnDataBound(RowDataBoundEventArgs<ProductUnitsDto> args)
        {
            await UnitsGrid.ExpandAllGroupAsync();
            await UnitsGrid.ExpandAllDetailRowAsync();
        }
        /// <summary>
        /// Handles grid actions before the grid applies them. Each branch sets Cancel to true first
        /// and clears it only when its checks pass, so a failed check leaves the grid unchanged.
        /// </summary>
        public async Task UnitsActionBeginHandler(ActionEventArgs<ProductUnitsDto> args)
        {
            try
            {
                if (args.RequestType == Action.Add)
                {
                    args.Cancel = true;
                    // For adding, a used unit stays selectable while its AllowChanging is true.
                    // Only used units with AllowChanging false are excluded.
                    AvaliableUnits = UoMList.Where(u => !UnitsListDto.Any(p => p.UnitOfMeasureId == u.Id && !p.AllowChanging)).ToList();

                    // With nothing left to choose, a warning is shown and the add stays cancelled.
                    if (AvaliableUnits.Count() == 0)
                    {
                        ToastService.ShowWarning(PDictionary["No More Units to Add"]);
                    }
                    else
                    {
                        CanEditUnit = true;
                        CannotEditMessage = string.Empty;
                        args.Cancel = false;
                    }

                }
                if (args.RequestType == Action.BeginEdit)
                {

                    // The transaction lookup runs for every row, before the branches decide
                    // editability.
                    bool hasTransactions = await ProductsService.ProductUnitHasTransaction(args.Data.Id);
                    // Defaults to the full list so the dropdown can still show the row's unit when
                    // editing is blocked.
                    AvaliableUnits = UoMList;
                    // Checks run in priority order: base unit first, then transactions, then
                    // whether packing may change. The earliest match sets the message.
                    if (args.Data.Id == baseUnit.Id)
                    {
                        CannotEditMessage = PDictionary["Cannot Edit Base Unit"];
                        CanEditUnit = false;
                    }
                    else if (hasTransactions)
                    {
                        CannotEditMessage = PDictionary["Cannot Edit This Unit because it has Transactions"];
                        CanEditUnit = false;

                    }
                    else
                    {
                        if (!args.Data.AllowChanging)
                        {
                            CannotEditMessage = PDictionary["Cannot Change the packing of this unit"];
                        }
                        else
                        {
                            CannotEditMessage = string.Empty;
                        }
                        CanEditUnit = true;
                        // The row's own unit can be filtered out here if AllowChanging is false.
                        // For example, a row using UoM 4 would lose 4, so the next lines add it
                        // back to keep the current value selectable.
                        AvaliableUnits = UoMList.Where(u => !UnitsListDto.Any(p => p.UnitOfMeasureId == u.Id && !p.AllowChanging)).ToList();
                        if (!AvaliableUnits.Any(u => u.Id == args.Data.UnitOfMeasureId))
                        {
                            AvaliableUnits.Add(UoMList.FirstOrDefault(u => u.Id == args.Data.UnitOfMeasureId));

                        }
         
                    }

                }

                if (args.RequestType == Action.Save)
                {

                    // Save stays cancelled for the grid. This handler persists the change and
                    // updates the list and rows itself.
                    args.Cancel = true;
                    if (args.Data.UnitOfMeasureId == 0)
                    {
                        ToastService.ShowWarning(PDictionary["must select a unit"]);
                        return;
                    }
                    if (args.Data.PackUnits <= 0)
                    {
                        ToastService.ShowWarning("Pack Units must be greater than zero");
                        return;
                    }
                    //check if pack units already exists in the list
                    if (UnitsListDto.Any(u => u.PackUnits.Equals(args.Data.PackUnits)))
                    {
                        if (args.PreviousData != null)
                        {
                            if (args.PreviousData.PackUnits != args.Data.PackUnits)
                            {
                                ToastService.ShowWarning(PDictionary["A Unit with this Packing Already Exists"]);
                                return;
                            }
                        }
                        if (args.Action == "Add")
                        {
                            ToastService.ShowWarning(PDictionary["A Unit with this Packing Already Exists"]);
                            return;
                        }

                    }

                    // The server returns the created unit. Its name is filled from UoMList, the
                    // list is null-guarded, the unit is appended, and the list is re-sorted
                    // ascending by PackUnits before the refresh.
                    if (args.Action == "Add")
                    {
                        args.Data.ProductId = ProductId;
                        var newProductUnit = await ProductsService.CreateProductUnit(args.Data);
                        newProductUnit.UoMName = UoMList.FirstOrDefault(u => u.Id == args.Data.UnitOfMeasureId).UnitName;
                        if (UnitsListDto == null)
                            UnitsListDto = new();
                        UnitsListDto.Add(newProductUnit);
                        UnitsListDto = UnitsListDto.OrderBy(u => u.PackUnits).ToList();
                        await UnitsGrid.Refresh();
                    }
                    else
                    {
                        // The server result replaces the row data. The name is filled in, the row
                        // is updated in place, and the list is re-sorted so the grid order follows
                        // PackUnits.
                        args.Data = await ProductsService.UpdateProductUnit(args.Data);
                        args.Data.UoMName = UoMList.FirstOrDefault(u => u.Id == args.Data.UnitOfMeasureId).UnitName;
                        await UnitsGrid.UpdateRowAsync(args.RowIndex, args.Data);
                        UnitsListDto = UnitsListDto.OrderBy(u => u.PackUnits).ToList();
                        await UnitsGrid.Refresh();
                    }
                }
                // Deletion is refused, in order, for units with transactions, units with retails
                // or barcodes, and the base unit. Only when all three checks pass is Cancel
                // cleared and the server delete called.
                if (args.RequestType == Action.Delete)
                {
                    args.Cancel = true;
                    //1 check if has transactions
                    bool hasTransactions = await ProductsService.ProductUnitHasTransaction(args.Data.Id);
                    if (hasTransactions)
                    {
                        ToastService.ShowWarning(PDictionary["Cannot delete a unit that has transactions"]);
                    }
                    //2 check if unit has barcodes or retails
                    else if (args.Data.ProductRetails != null && args.Data.ProductRetails.Count() > 0 || args.Data.ProductBarcodes != null && args.Data.ProductBarcodes.Count() > 0)
                    {
                        ToastService.ShowWarning(PDictionary["Cannot Delete a unit if it has Retails or Barcodes"]);
                    }
                    //3 check if unit is the base unit
                    else if (args.Data.PackUnits == 1M)
                    {
                        ToastService.ShowWarning(PDictionary["Cannot Delete Base Unit"]);
                    }
                    else
                    {
                        args.Cancel = false;
                        await ProductsService.DeleteProductUnit(args.Data.Id, false);
                        ToastService.ShowSuccess(" \" " + args.Data.UoMName + "\" " + PDictionary["Deleted Successfully"]);
                    }
                }
                if (args.RequestType == Action.Cancel)
                {
                    // Refreshing after a cancel redraws the rows from UnitsListDto. Changes
                    // UnitChange made directly to the row object stay in place.
                    await UnitsGrid.Refresh();
                }


            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Copies the name and AllowChanging from the chosen UoM onto the row. Unless the row is
        /// the base unit, PackUnits becomes the UoM's UnitRatio: choosing a ratio-12 unit sets
        /// PackUnits 12, while the base row keeps its value.
        /// </summary>
        public void UnitChange(Syncfusion.Blazor.DropDowns.SelectEventArgs<UnitOfMeasureDto> e, ProductUnitsDto productUnit)
        {
            productUnit.UoMName = e.ItemData.UnitName;
            productUnit.AllowChanging = e.ItemData.AllowChanging;

            if (!productUnit.AllowChanging)
            {
                CannotEditMessage = PDictionary["Cannot Change the packing of this unit"];
            }
            else
            {
                CannotEditMessage = string.Empty;
            }
            if (productUnit.Id != baseUnit?.Id)
            {
                productUnit.PackUnits = e.ItemData.UnitRatio;
            }
            // Lets the grid render again so the updated pack units and message appear in the edit
            // row.
            UnitsGrid.PreventRender(false);
        }
        /// <summary>
        /// Ending an active edit raises the grid's Save action, which UnitsActionBeginHandler then
        /// validates and persists.
        /// </summary>
        public async Task SaveUnitGrid()
        {
            if (UnitsGrid.IsEdit)
            {
                await UnitsGrid.EndEditAsync();
            }
        }
        /// <summary>
        /// BeginEdit cancels the grid's inline edit, stores the row in EditBarcode and opens the
        /// dialog. Delete goes through only after a transaction check on the barcode text.
        /// </summary>
        public async Task BarcodeGridEventHandler(ActionEventArgs<BarcodeDto> args, int UnitId)
        {
            try
            {

                if (args.RequestType.Equals(Action.BeginEdit))
                {
                    args.Cancel = true;
                    EditBarcode = args.Data;

                    await OpenBarcodeEditDialog(UnitId, args.Data.UnitName, args.Data.Id);
                }

                if (args.RequestType.Equals(Action.Delete))
                {
                    args.Cancel = true;

                    //prevent delete if barcode on product has transactions
                    if (await ProductsService.BarcodeHasTransactions(args.RowData.Barcode ?? ""))
                    {
                        ToastService.ShowWarning(PDictionary["Cannot Delete barcode that has Transactions"]);
                        return;
                    }

                    args.Cancel = false;
                    await ProductsService.DeleteBarcode(args.Data.Id);
                    ToastService.ShowSuccess(PDictionary["Barcode Deleted"]);
                }

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// A null BarcodeId means a new barcode. The edit path reads EditBarcode, so the caller
        /// must set it before calling, as BarcodeGridEventHandler does.
        /// </summary>
        public async Task OpenBarcodeEditDialog(int unitId, string UnitName, int? BarcodeId)
        {
            BarcodeLengthRestriction = string.Empty;
            if (BarcodeId == null)
            {
                BarcodeEditDialogHeader = PDictionary["New Barcode for"] + " (" + UnitName + ")";
                // New barcodes default to type 1 and carry the unit id so the save can find the
                // unit again.
                EditBarcode = new() { ProductUnitId = unitId, UnitName = UnitName, BarcodeTypeId = 1 };
                var Unit = UnitsListDto.FirstOrDefault(u => u.Id == unitId);
                if (Unit != null)
                {
                    // Ensures ProductBarcodes exists, so SaveBarcode can append the created
                    // barcode to it.
                    if (Unit.ProductBarcodes == null)
                        Unit.ProductBarcodes = new();
                }
                enableBarcodeEdit = true;
                MaxBarcodeChars = new() { { "maxlength", "20" } };
            }
            else
            {
                bool hasTransactions = await ProductsService.BarcodeHasTransactions(EditBarcode.Barcode);
                CurrentlyEditedBarcode = EditBarcode.Barcode;
                // Type 2 is the scale barcode type, limited to 5 characters, with the matching
                // hint.
                if (EditBarcode.BarcodeTypeId == 2)
                {
                    MaxBarcodeChars = new() { { "maxlength", "5" } };
                    BarcodeLengthRestriction = PDictionary["Scale Barcodes Must Be 5 digits"];
                }
                else
                {
                    MaxBarcodeChars = new() { { "maxlength", "20" } };
                    BarcodeLengthRestriction = string.Empty;
                }
                // System-generated barcodes and barcodes with transactions open with the text
                // locked.
                if (EditBarcode.IsSystemGenerated || hasTransactions)
                {
                    enableBarcodeEdit = false;
                }
                else
                {
                    enableBarcodeEdit = true;
                }
                BarcodeEditDialogHeader = PDictionary["Edit"] + " [" + EditBarcode.Barcode + "]";
            }
            BarcodeEditDialog = true;
        }
      
        /// <summary>
        /// Each check below shows its message and returns with the dialog still open. In order:
        /// uniqueness, allowed characters for type 1, minimum length, and expiry date; then blank
        /// descriptions are filled and the barcode is created or updated.
        /// </summary>
        public async Task SaveBarcode()
        {
            BarcodeDto existingBarcode = null;
            //check barcode is unique
            if(EditBarcode.Barcode!=null && EditBarcode.Barcode.Trim().Length >= 4)
             existingBarcode = await ProductsService.CheckBarcode(HttpUtility.UrlEncode(EditBarcode.Barcode));

            if (existingBarcode != null)
            {
                // A match with the same Id is the barcode being edited, so saving unchanged text
                // passes.
                if (existingBarcode.Id != EditBarcode.Id)
                {
                    BarcodeTooltipMsg = PDictionary["Barcode Already Exists"];
                    await BarcodeTooltip.OpenAsync();
                    return;
                }
            }
            if (EditBarcode.BarcodeTypeId == 1)
            {

                if (!EditBarcode.Barcode.englishAndNumbersPattern())
                {
                    BarcodeTooltipMsg = PDictionary["English Letters and Numbers Only"];
                    await BarcodeTooltip.OpenAsync();
                    return;
                }
            }

            // The 4-character minimum here applies only to existing type-1 barcodes.
            if (EditBarcode.Id != 0 && EditBarcode.BarcodeTypeId == 1 && EditBarcode.Barcode.Length < 4)
            {
                await BarcodeTextBox.FocusAsync();
                BarcodeLengthRestriction = PDictionary["barcode Must have at least 4 digits"];
                return;
            }

            if (Expires)
            {
                if (EditBarcode.ExpiryDate == null)
                {
                    await ExpiryDateTooltip.OpenAsync();
                    return;
                }
            }
            //SetBarcodeDescription
            if (EditBarcode.ShortDescription.Trim().Length == 0)
            {
                // Blank descriptions take the first 30 characters of the product name, matching
                // the 30-character input limit: a 45-character name keeps its first 30.
                EditBarcode.ShortDescription = ProductName[..Math.Min(30, ProductName.Length)];
            }
            if (EditBarcode.ForeignDescription.Trim().Length == 0)
            {
                // The foreign description comes from ProductName2 when it is non-null, and from
                // ProductName otherwise.
                EditBarcode.ForeignDescription = ProductName2!=null? ProductName2[..Math.Min(30, ProductName2.Length)] : ProductName[..Math.Min(30, ProductName.Length)];
            }
            if (EditBarcode.Id == 0)
            {
                // The print type is kept aside and copied back, because EditBarcode is replaced by
                // the service result.
                var barcodetype = EditBarcode.BarcodePrintType;
                var newBarcode = await ProductsService.CreateBarcode(EditBarcode);
                EditBarcode = newBarcode;
                EditBarcode.BarcodePrintType = barcodetype;
                //add this barcode for local product state only
                UnitsListDto.First(u => u.Id == EditBarcode.ProductUnitId).ProductBarcodes.Add(EditBarcode);
                await UnitsGrid.Refresh();
                BarcodeEditDialog = false;
                ToastService.ShowSuccess(PDictionary["Barcode Created."]); return;
            }
            else
            {
               
                // The local copy is found before the server update. After the update, barcode
                // text, both descriptions and expiry date are copied onto it.
                var editedbarcode = UnitsListDto.First(u => u.Id == EditBarcode.ProductUnitId).ProductBarcodes.First(b => b.Id == EditBarcode.Id);
                await ProductsService.UpdateProductBarcode(EditBarcode);
                editedbarcode.Barcode = EditBarcode.Barcode;
                editedbarcode.ShortDescription = EditBarcode.ShortDescription;
                editedbarcode.ForeignDescription = EditBarcode.ForeignDescription;
                editedbarcode.ExpiryDate = EditBarcode.ExpiryDate;
                await UnitsGrid.Refresh();
                BarcodeEditDialog = false;
                ToastService.ShowSuccess(PDictionary["Barcode Updated"]);
            }

        }
        /// <summary>
        /// Choosing type 2 sets the 5-character limit and cuts the current text: "123456789"
        /// becomes "12345". Other types restore the 20-character limit.
        /// </summary>
        public void BarcodeTypeSelect(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, BarcodeTypeDto> args)
        {
            if (args.ItemData.Id == 2)
            {

                MaxBarcodeChars = new() { { "maxlength", "5" } };
                BarcodeLengthRestriction = PDictionary["Scale Barcodes Must Be 5 digits"];
                EditBarcode.Barcode = EditBarcode.Barcode[..Math.Min(5, EditBarcode.Barcode.Length)];

            }
            else
            {
                MaxBarcodeChars = new() { { "maxlength", "20" } };
                BarcodeLengthRestriction = string.Empty;
            }
        }
        /// <summary>
        /// True only when the text has exactly 5 characters.
        /// </summary>
        private bool CheckScaleBarcodeLength(string barcode)
        {
            if (barcode.Length != 5)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// True for non-empty text made only of characters that char.IsDigit accepts.
        /// </summary>
        private bool ScaleBarcodeNumbersOnly(string barcode)
        {
            return barcode.Length > 0 && barcode.All(char.IsDigit);
        }

        /// <summary>
        /// A null RetailId creates a retail for LocationPriceGroup, limited to one retail per price
        /// group per unit. Otherwise it edits EditingRetail, which the caller must set first, and
        /// only when AllowEditingPrice is on.
        /// </summary>
        public void OpenRetailEditDialog(int unitId, int? RetailId)
        {

            ProductUnitsDto unit = UnitsListDto.FirstOrDefault(u => u.Id == unitId);


            if (RetailId == null)
            {
                EditingRetail = new();
                if (LocationPriceGroup != null)
                {
                    if (unit != null)
                    {
                        // An existing retail in the location's price group blocks a second one.
                        if (unit.ProductRetails?.Count > 0 && unit.ProductRetails.Any(v => v.PriceGroupId == LocationPriceGroup.Id))
                        {
                            ToastService.ShowWarning(PDictionary["Retail price already exists."]);
                            return;
                        }
                    }

                    if (unit != null)
                    {
                        // Ensures ProductRetails exists, so SaveRetailPrice can append to it.
                        if (unit.ProductRetails == null)
                            unit.ProductRetails = new();
                    }
                    EditingRetail.ProductUnitId = unitId;
                    EditingRetail.UnitName = unit.UoMName ?? string.Empty;
                    EditingRetail.PriceGroupId = LocationPriceGroup.Id;
                    EditingRetail.PriceGroupName = LocationPriceGroup.PriceGroupName;

                    RetailEditDialog = true;
                }
                else
                {
                    ToastService.ShowWarning(PDictionary["No available Price Groups. Cannot add more retail prices."]);
                    return;
                }

            }
            else
            {

                if (AllowEditingPrice)
                {
                    EditingRetail.UnitName = unit.UoMName ?? string.Empty;
                    // Profit is recomputed from the stored retail, so the dialog opens showing the
                    // current margin.
                    EditingRetail.profitPercent = GetProfit(EditingRetail.Retail, ProductCost);
                    RetailEditDialog = true;
                }
                else
                {
                    ToastService.ShowWarning(PDictionary["Not allowed to edit retail price due to policy, go to POS Pricing Entry to edit."]);
                }
            }
        }
        /// <summary>
        /// Recomputes profit when the retail is typed, only while cost is above zero.
        /// </summary>
        public void ProfitFromPrice(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (ProductCost > 0)
            {
                EditingRetail.profitPercent = GetProfit(EditingRetail.Retail, ProductCost);
            }
        }
        /// <summary>
        /// Inverse of GetProfit. Cost 100, profit 20% and tax 15% give NetProfit 20. With TaxPolicy
        /// true the retail is 120; with false it is 120 / 0.85 ≈ 141.18.
        /// </summary>
        public void PriceFromProfit(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            double taxPercent = (double?)SalesTax?.TaxPercentage ?? 0;
            double? NetProfit = EditingRetail.profitPercent * ProductCost / 100;
            EditingRetail.Retail = (decimal?)(TaxPolicy == false ? (NetProfit + ProductCost) / (1 - taxPercent / 100) : NetProfit + ProductCost);
        }
        /// <summary>
        /// cost only decides whether to compute; the formula reads ProductCost. Retail 141.18 with
        /// 15% tax and TaxPolicy false gives 141.18 × 0.85 − 100 = 20, so 20%. A null retail
        /// returns 0.
        /// </summary>
        public double GetProfit(decimal? retail, double? cost)
        {

            if (cost > 0)
            {
                decimal taxPercent = SalesTax == null ? 0 : SalesTax.TaxPercentage;
                return (double)(((TaxPolicy == false ? (retail * (1 - taxPercent / 100)) - (decimal)ProductCost : retail - (decimal)ProductCost) ?? 0) / (decimal)ProductCost * 100);
            }
            return 0;
        }
        public async Task SaveRetailPrice()
        {
            // Null or non-positive prices are rejected before any service call.
            if (EditingRetail.Retail <= 0 || EditingRetail.Retail == null)
            {
                ToastService.ShowWarning(PDictionary["Retail price must be greater than zero"]);
                return;
            }

            if (EditingRetail.Id == 0)
            {

                // Post To API
                EditingRetail = await ProductsService.CreateRetail(EditingRetail);

                UnitsListDto.First(u => u.Id == EditingRetail.ProductUnitId).ProductRetails.Add(EditingRetail);

                await UnitsGrid.Refresh();


                //close modal 
                RetailEditDialog = false;
            }
            else
            {
                // The local copy is found first, and only Retail is copied onto it after the
                // server update.
                var editedretail = UnitsListDto.First(u => u.Id == EditingRetail.ProductUnitId).ProductRetails.First(r => r.Id == EditingRetail.Id);

                // Post to Api
                await ProductsService.UpdateProductRetails(EditingRetail.Id, EditingRetail);
                editedretail.Retail = EditingRetail.Retail;
                await UnitsGrid.Refresh();

                //close modal 
                RetailEditDialog = false;
                ToastService.ShowSuccess(PDictionary["Retail price updated."]);
            }

        }
        /// <summary>
        /// BeginEdit cancels inline editing, stores the row in EditingRetail and opens the dialog.
        /// Delete leaves the grid's removal in place and calls the server delete.
        /// </summary>
        public async Task RetailsGridEventHandler(ActionEventArgs<RetailDto> args, int UnitId)
        {
            try
            {

                if (args.RequestType.Equals(Action.BeginEdit))
                {

                    args.Cancel = true;
                    EditingRetail = args.Data;

                    OpenRetailEditDialog(args.Data.ProductUnitId, args.Data.Id);
                    return;
                }

                if (args.RequestType.Equals(Action.Delete))
                {
                    await ProductsService.DeleteRetail(args.Data.Id);
                    ToastService.ShowSuccess(PDictionary["Retail price deleted."]);
                }

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
    }
}
