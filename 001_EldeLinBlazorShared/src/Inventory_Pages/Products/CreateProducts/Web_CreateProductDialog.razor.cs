/*
 * Handles the form's field changes and saves the product. Checkbox handlers rewrite CreatedProduct
 * flags and the expiration date and narrow Menuoptions into LocationsMenu, while unit, expiration
 * and aggregator changes are pushed into CreatedProduct.UnitsList. CreateClicked runs only when
 * online, not loading, and for an active product. It maps CreatedProduct, ProductVariants,
 * Attributes and the sorted categories into an UpdateProductCommand, rejects a past expiration
 * date, then posts a create when ProductId is 0 or null and an update otherwise. After a
 * successful post it refreshes the product master, shows toasts, prints according to the print
 * settings in local storage and reloads the products list page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class CreateProductDialog
    {
        private void SetCreateProductTxt()
        {
            CreateProductTxt = "Add New Product";
        }
        /// <summary>
        /// The caption is reset after every render; a value set here only shows on a later render.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            SetCreateProductTxt();
            base.OnAfterRender(firstRender);
        }


        private List<string> TermsAndConditions { get; set; } = new List<string>();

        /// <summary>
        /// Builds the label as the type name followed by a colon, e.g. "Service:".
        /// </summary>
        private void OrdBySelectedTypeText()
        {
            SelectedProdTypTxt = $"{SelectedProductType}:";
        }
        private void LoadCurrentEnabler(byte typeId)
        {
        }
        /// <summary>
        /// date must be non-null, since it is cast to DateTime. The new date is copied to each unit
        /// with an Id above 2 that is already in the product's units, and for each such unit the
        /// JavaScript SetFocusOn function is called with MainBarcode as its argument; the page is
        /// then marked modified.
        /// </summary>
        private async Task AssignExpDate(DateTime? date)
        {
            CreatedProduct.ExpirationDate = DateOnly.FromDateTime((DateTime)date);

            if (UnitsList != null)
            {
                var allUnits = UnitsList.Where(x => x.Id > 2);
                if (allUnits != null)
                {

                    foreach (var unit in allUnits)
                    {
                        var exists = CreatedProduct?.UnitsList?.Where(x => x.UnitOfMeasureId == unit.Id).Any();

                        if (exists == true)
                        {
                            var unitToModify = CreatedProduct.UnitsList.Where(x => x.UnitOfMeasureId == unit.Id).First();
                            unitToModify.ExpirationDate = CreatedProduct.ExpirationDate;
                            await _jsRuntime.InvokeVoidAsync("SetFocusOn", CreatedProduct.MainBarcode);
                        }
                    }
                }
            }
            await DataHasChanged();
        }

        /// <summary>
        /// Picks the first unit whose UnitOfMeasureId is 4 or whose name contains unit, since
        /// &amp;&amp; binds tighter than ||. First throws when none match, and date must be
        /// non-null.
        /// </summary>
        private void AssignExpDateOnUnit(DateTime? date, string unit)
        {
            var unitToModify = CreatedProduct.UnitsList.Where(x => x.UnitOfMeasureId == 4 || x.UnitOfMeasureName != null && x.UnitOfMeasureName.Contains(unit)).First();
            unitToModify.ExpirationDate = DateOnly.FromDateTime((DateTime)date);
        }

        /// <summary>
        /// Turning it off forbids out-of-stock sales and marks the item out of stock only when
        /// stock is not managed, so ManageStock false gives IsOutOfStockItem true; turning it on
        /// allows such sales and clears IsOutOfStockItem.
        /// </summary>
        private void ToggleProductOutOfStock(bool value)
        {
            if (value == false)
            {
                CreatedProduct.AllowOutOfStockSales = false;
                CreatedProduct.IsOutOfStockItem = !CreatedProduct.ManageStock;
            }
            else
            {

                CreatedProduct.AllowOutOfStockSales = true;
                CreatedProduct.IsOutOfStockItem = false;
            }
        }

        /// <summary>
        /// Only turning batch tracking off has an effect, clearing UsePartialSale; turning it on
        /// leaves that setting as it was.
        /// </summary>
        private void ToggleBatchTracking(bool value)
        {
            if (value == false)
            {
                CreatedProduct.UsePartialSale = false;
            }
        }

        /// <summary>
        /// Same flow as CreateVariantBarcode, using the BarcodeGenerator pattern and writing the
        /// result to MainBarcode. The loop below also returns on its first pass, so an error shows
        /// one toast and leaves MainBarcode unchanged.
        /// </summary>
        private async Task CreateBarcode()
        {
            if (!string.IsNullOrWhiteSpace(BarcodeGenerator))
            {
                var sendObject = new GenBarcodeCommand
                {
                    BarcodePattern = BarcodeGenerator,
                    ToScan = false,
                    ConsultForProductCode = true,
                    UsePrefix = false
                };

                var command = new GetNewBarcodeQuery { Data = sendObject };

                var result = await MediatorHandler.Send(command);

                while (result.StsResponses.Errors.Count > 0)
                {
                    ShowToast(DesignUtilities.ToastType.Error, "New Barcode generation error", "Error");
                    await Task.Delay(2500);
                    await _jsRuntime.InvokeVoidAsync("SetFocusOn", "CreateBarcode");
                    return;
                }

                CreatedProduct.MainBarcode = result.BarcodeResult;
                StateHasChanged();
            }
            else
            {
                ShowToast(DesignUtilities.ToastType.Warning, PDictionary["Barcodes with less than 4 digits will be auto generated"], PDictionary["New Barcode"]);
                await _jsRuntime.InvokeVoidAsync("SetFocusOn", "CreateBarcode");
            }
        }




        /// <summary>
        /// Matches the first term whose text contains the given text, ignoring case, so "return"
        /// also matches "No returns accepted". That term is removed and its text sent to
        /// OnTermEdit; the break stops the loop right after the removal, before the enumerator
        /// moves on over the changed list.
        /// </summary>
        void EditTAC(ProductTermAndConditionDTO TAC, int index)
        {
            foreach (var item in CreatedProduct.TermsList)
            {
                if (item.TAC.ToLower().Contains(TAC.TAC.ToLower()))
                {
                    CreatedProduct.TermsList.Remove(item);
                    OnTermEdit(TAC.TAC);
                    break;
                }
            }
        }



        /// <summary>
        /// Uses the same matching as EditTAC and removes only the first term found.
        /// </summary>
        void RemoveTAC(ProductTermAndConditionDTO TAC, int index)
        {
            foreach (var item in CreatedProduct.TermsList)
            {
                if (item.TAC.ToLower().Contains(TAC.TAC.ToLower()))
                {
                    CreatedProduct.TermsList.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// The editor's content is added as-is, including empty or repeated text, and then the
        /// terms tooltip closes.
        /// </summary>
        void TermDialog()
        {
            CreatedProduct.TermsList.Add(new ProductTermAndConditionDTO { TAC = LineEdit.Content });

            TermsTooltip.Close();
        }


        async Task OpenBarcodePrint()
        {
            BarcodePrintDlg.CssClass = "dialog-cont-fixed";
            StateHasChanged();
            await BarcodePrintDlg.ShowAsync();
        }
        async Task CloseBarcodePrint()
        {
            BarcodePrintDlg.CssClass = "";
            StateHasChanged();
            await BarcodePrintDlg.HideAsync();
        }


        async Task OpenVariantEditor(short attributeaId)
        {
            await VariantEditor.ShowAsync();
        }

        /// <summary>
        /// Removes the first variant whose AttributeId equals id; if none matches, nothing changes.
        /// </summary>
        async Task DeleteVariant(int id)
        {
            if (ProductVariants.FirstOrDefault(x => x.AttributeId == id) != null)
            {
                ProductVariants.Remove(ProductVariants.FirstOrDefault(x => x.AttributeId == id));
            }
        }


        /// <summary>
        /// While false, a checked purchase box in IsPurchaseCheckChange also removes Variants and
        /// Components from the menu.
        /// </summary>
        bool IsBranchCheckBoxDisabled { get; set; }

        /// <summary>
        /// Starts from the full Menuoptions: a checked box drops Variants and Components, and
        /// AllowUnits false drops Distributors, Wholesale and POS, so both together leave only
        /// "General". The expiration date is copied from the dialog only for a physical product
        /// that enforces expiration without retail pack priority, which needs ExpirationDate set;
        /// otherwise it is cleared.
        /// </summary>
        async Task IsBranchCheckChange(ChangeEventArgs<bool, LocationSelectorVM> args)
        {
            var selectedLocationsMenu = Menuoptions;

            if (args.Checked == true)
            {
                selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Variants" && x != "Components").ToList();
            }

            if (AllowUnits == false)
            {
                selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Distributors" && x != "Wholesale" && x != "POS").ToList();
            }


            if (CreatedProduct.ProductType == PosProdType.Physical && CreatedProduct.EnforceExpirationDate && !PStateContainer.GetRetailPackPriority())
            {
                CreatedProduct.ExpirationDate = DateOnly.FromDateTime((DateTime)ExpirationDate);
            }
            else
            {
                CreatedProduct.ExpirationDate = null;
            }

            LocationsMenu = selectedLocationsMenu;
        }

        /// <summary>
        /// An unchecked box drops Distributors, Wholesale and POS. Variants and Components are
        /// dropped when the branch checkbox is enabled and this box is checked, when there is no
        /// parent category, or when BranchId is 0 or differs from the current location. For
        /// example, an unchecked box with a parent category and BranchId equal to the current
        /// location leaves General, Components and Variants.
        /// </summary>
        async Task IsPurchaseCheckChange(ChangeEventArgs<bool, LocationSelectorVM> args)
        {
            var selectedLocationsMenu = Menuoptions;

            if (args.Checked == false)
            {
                selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Distributors" && x != "Wholesale" && x != "POS").ToList();
            }

            if (IsBranchCheckBoxDisabled == false && args.Checked == true)
            {
                selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Variants" && x != "Components").ToList();
            }

            if (CreatedProduct.ParentCategoryId != null)
            {
                if (CreatedProduct.BranchId != PStateContainer.GetLocationId() || CreatedProduct.BranchId == 0)
                {
                    selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Variants" && x != "Components").ToList();
                }
            }
            else
            {
                selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Variants" && x != "Components").ToList();
            }

            // Same expiration rule as IsBranchCheckChange.
            if (CreatedProduct.ProductType == PosProdType.Physical && CreatedProduct.EnforceExpirationDate && !PStateContainer.GetRetailPackPriority())
            {
                CreatedProduct.ExpirationDate = DateOnly.FromDateTime((DateTime)ExpirationDate);
            }
            else
            {
                CreatedProduct.ExpirationDate = null;
            }

            LocationsMenu = selectedLocationsMenu;
        }




        /// <summary>
        /// Marks the project as modified and re-renders; all the work runs before the first await,
        /// so callers that do not await it still get both effects at once.
        /// </summary>
        async Task DataHasChanged()
        {
            IsProjectDataModified = true;
            StateHasChanged();
            await Task.CompletedTask;
        }

        /// <summary>
        /// With an empty UnitsList the unit is left unchanged; otherwise it gets Id 0 and the new
        /// unit type, whether or not that type is already in the list.
        /// </summary>
        async Task OnUnitChanged(byte unitTypeId, UnitConfig unit)
        {
            var units = CreatedProduct.UnitsList;

            if (units.Any())
            {
                var exists = units.Where(x => x.UnitOfMeasureId == unitTypeId).Any();

                if (exists == true)
                {
                    unit.Id = 0;
                    unit.UnitOfMeasureId = unitTypeId;
                    return;
                }
                unit.Id = 0;

                unit.UnitOfMeasureId = unitTypeId;
            }
        }

        /// <summary>
        /// Builds the unit list including AddAllUnits. No units sets the placeholder text that
        /// ManageTabs checks for, disables units and unchecks variants; otherwise ProductUnitsInfo
        /// lists the unit names joined by ", " and AllowUnits becomes true.
        /// </summary>
        void CheckSelectedUnitsSellability()
        {
            var units = new PManageUnits(CreatedProduct.UnitsList)
                .ProductUnitsDto(UnitsList).AddAllUnits();

            if (units.Count == 0)
            {
                ProductUnitsInfo = "(No Units have been selected)";
                AllowUnits = false;

                IsVariantsChecked = false;
            }
            else
            {
                ProductUnitsInfo = string.Join(", ", units.Select(x => x.UnitOfMeasureName).ToList());

                AllowUnits = true;
            }
        }





        async Task CreateClicked()
        {
            // AllowUnits is forced true before anything else, even when the checks below stop the
            // save.
            AllowUnits = true;

            //Offline

            if (OfflineSync.Status.Name == SyncStatus.Online.ToString())
            {
                // Set false here and again at the end; the early returns inside keep the value set
                // here.
                IsCreateSendingHttp = false;

                // Does nothing while IsLoading is true, which covers the startup loading, or when
                // the product is inactive.
                if (IsLoading == false && CreatedProduct.Active == true)
                {
                    if (PStateContainer.GetIsAuth() == false)
                    {
                        NavigationManager.NavigateTo(
                            $"/Accounts/Login?returnURL={NavigationManager.Uri}",
                            forceLoad: true);

                        return;
                    }

                    //Mark status as MakeChanges
                    HasChanges();

                    //Try To initialize all the Services
                    await TryToInitializeServices();


                    // Banner and gallery images are taken as their SelectedImage values, in list
                    // order.
                    var banners = BannerImages.Select(x => x.SelectedImage).ToList();
                    var images = PhotoGalleryImages.Select(x => x.SelectedImage).ToList();
                    //Mapping command with information collected

                    if (CreatedProduct.Extra2 == null)
                    {
                        // A missing Extra2 becomes "No;" and the item is treated as non-taxable.
                        CreatedProduct.Extra2 = "No;"; //Vatable only applies for Products purchased
                        ItemIsTaxable = false;
                    }
                    else
                    {
                        // Otherwise the text before the first ';' is parsed with bool.Parse, so
                        // "true;..." gives true, and any text other than true or false, in any
                        // letter case, throws FormatException.
                        ItemIsTaxable = bool.Parse(CreatedProduct.Extra2.Split(';')[0]); //Vatable only applies for Products purchased
                    }

                    // ID is copied into ProductId, so a product with ID 0 later takes the create
                    // branch.
                    CreatedProduct.ProductId = CreatedProduct.ID;

                    var units = CreatedProduct.UnitsList;

                    var unitCommand = new List<CreateProductUnitCommand>();


                    // Services send no units; for other product types, every unit in UnitsList
                    // becomes a unit command.
                    if (CreatedProduct.ProductType != PosProdType.Service)
                    {
                        if (units.Any())
                        {
                            foreach (var unit in units)
                            {
                                // UnitOfMeasureValue is converted through its string form to
                                // UnitTypes, and the parsed value is unboxed to byte as the unit
                                // id.
                                _ = Enum.TryParse(typeof(UnitTypes), unit.UnitOfMeasureValue.ToString(), out var _Id);
                                var Id = (byte)_Id;

                                // Each unit gets the current time as its expiration, the
                                // product-level QuantityPerUnit, and MainBarcode as its barcode
                                // pattern.
                                unitCommand.Add(new CreateProductUnitCommand()
                                {
                                    UnitOfMeasureId = Id,
                                    ExpirationDate = DateTime.Now,
                                    QuantityPerUnit = CreatedProduct.QuantityPerUnit,
                                    Barcode = unit.Barcode,
                                    ProductId = CreatedProduct.ProductId,
                                    GenerateBarCode = unit.GenerateBarCode,
                                    Sellable = unit.Sellable,
                                    SalePrice = unit.SalePrice,
                                    BarCodePattern = CreatedProduct.MainBarcode,
                                    UpdateParent = unit.UpdateParent,
                                });
                            }
                        }
                    }
                    CreatedProduct.UnitList = unitCommand;


                    // Only loaded attributes whose normalized name is a key in
                    // CreatedProduct.Attributes are sent. The value is parsed as a byte, and text
                    // that does not parse gives 0; for example, "7" sends 7.
                    var attributes = new List<ProductAttributesByProductCommand>();

                    foreach (var attribute in Attributes)
                    {
                        var name = attribute.DisplayName;
                        name = name.Replace(" ", "_").ToLower();

                        if (CreatedProduct.Attributes.ContainsKey(name))
                        {
                            _ = byte.TryParse(CreatedProduct.Attributes[name], out byte value);

                            attributes.Add(new ProductAttributesByProductCommand()
                            {
                                AttributesVariantId = value,
                                AttributesId = attribute.Id,
                                ProductId = CreatedProduct.ID,
                            });
                        }
                    }

                    // After mapping, CreatedProduct.Attributes is set to null, and only
                    // AttributeList carries the values.
                    CreatedProduct.Attributes = default!;
                    CreatedProduct.AttributeList = attributes;

                    //Variants

                    var Variants = new List<WriteReadyVariantCommand>();

                    // Each variant sends only attribute values that are neither 0 nor null, and
                    // its Barcode as BarcodePrefix; a variant with Size 3 and Color 0 sends just
                    // Size.
                    foreach (var variant in ProductVariants)
                    {
                        var Attributes = new List<WriteReadyVariantAttributeCommand>();

                        foreach (var Attribute in variant.Attributes)
                        {
                            if (Attribute.AttributesVariantId != 0 && Attribute.AttributesVariantId != null)
                            {
                                Attributes.Add(new WriteReadyVariantAttributeCommand()
                                {
                                    AttributesVariantId = Attribute.AttributesVariantId,
                                    AttributesId = Attribute.AttributeId,

                                });
                            }
                        }


                        Variants.Add(new WriteReadyVariantCommand()
                        {
                            VariantName = variant.VariantName,
                            BarcodePrefix = variant.Barcode,
                            Price = variant.Price,
                            PriceGroupId = variant.PriceGroupId,
                            Attributes = Attributes

                        });
                    }

                    CreatedProduct.Variants = Variants;

                    // A new GUID is set as ProductCode on every call, for updates as well as
                    // creates.
                    CreatedProduct.ProductCode = Guid.NewGuid().ToString();
                    CreatedProduct.Image = "img";

                    //Map stock

                    var stock = new ProductStockCommand();

                    // Stock goes out with re-order quantity 1 and location 0, taking stock on
                    // hand, re-order level and cost from the product.
                    stock.StockOnHand = CreatedProduct.StocksOnHand;
                    stock.ReOrderLevel = CreatedProduct.ReOrderLevel;
                    stock.CurrentCost = CreatedProduct.CostPrice;
                    stock.ReOrderQuantity = 1;
                    stock.LocationId = 0;

                    CreatedProduct.ProductStock = stock;


                    // The date comes from the dialog's ExpirationDate. With none, enforcement and
                    // ProductExpirationDate are cleared; otherwise enforcement is turned on.
                    CreatedProduct.ExpirationDate = ExpirationDate == null ? null : DateOnly.FromDateTime((DateTime)ExpirationDate);

                    if (CreatedProduct.ExpirationDate == null)
                    {
                        CreatedProduct.EnforceExpirationDate = false;
                        CreatedProduct.ProductExpirationDate = null;
                    }
                    else
                    {
                        CreatedProduct.EnforceExpirationDate = true;
                    }

                    CreatedProduct.EffectivePurchasePrice = 0;

                    // Categories are rebuilt from CategoriesSortedOut through
                    // PManageCategories.EnableLst.
                    var cLstOfCategories = new PManageCategories(CategoriesSortedOut).EnableLst();

                    CreatedProduct.Categories = cLstOfCategories;

                    // UnitOfMeasureId uses BaseUnitMeasureId and Taxable uses the Extra2 result.
                    // AllowToOrder is true only when OrderUnitId is above 0 and the flag is set,
                    // so the flag with OrderUnitId 0 sends false. A RetailUnitAttributeId of 0 is
                    // sent as null, and only components with a name are included.
                    var _cmd = new UpdateProductCommand()
                    {
                        Categories = CreatedProduct.Categories,

                        BrandId = CreatedProduct.BrandId,
                        UnitOfMeasureId = BaseUnitMeasureId,

                        ExpirationDate = CreatedProduct.ExpirationDate,
                        EnforceExpirationDate = CreatedProduct.EnforceExpirationDate,
                        AggrigatorCoefficient = CreatedProduct.AggrigatorCoefficient,

                        ProductId = CreatedProduct.ProductId,
                        ProductCode = CreatedProduct.ProductCode == null ? "empty" : CreatedProduct.ProductCode,
                        ProductName = CreatedProduct.ProductName,

                        ManageStock = CreatedProduct.ManageStock,
                        AllowOutOfStockSales = CreatedProduct.AllowOutOfStockSales,
                        IsOutOfStockItem = CreatedProduct.IsOutOfStockItem,

                        Taxable = ItemIsTaxable,
                        ProductType = CreatedProduct.ProductType,
                        ProductTag = false,
                        QuantityPerUnit = CreatedProduct.QuantityPerUnit,
                        SalePrice = CreatedProduct.SalePrice,
                        CostPrice = CreatedProduct.CostPrice,
                        PurchasePrice = CreatedProduct.PurchasePrice,
                        ReOrderLevel = CreatedProduct.ReOrderLevel,
                        MainBarcode = CreatedProduct.MainBarcode,
                        BarCodePattern = BarcodeGenerator,
                        FromImport = false,
                        ProductHsnCode = CreatedProduct.ProductHsnCode,
                        Image = CreatedProduct.Image,

                        BannerImages = banners == null ? null : banners,
                        GalleryImages = images == null ? null : images,

                        Patented = CreatedProduct.Patented,
                        LocationId = PStateContainer.GetLocationId(),
                        UnitList = CreatedProduct.UnitList == null ? null : CreatedProduct.UnitList,
                        Units = Units,
                        AttributeList = CreatedProduct.AttributeList == null ? null : CreatedProduct.AttributeList,
                        Active = CreatedProduct.Active,
                        Terms = CreatedProduct.TermsList,
                        AllowToOrder = CreatedProduct.OrderUnitId > 0 && CreatedProduct.AllowToOrder,
                        UsePartialSale = CreatedProduct.UsePartialSale,
                        ReturnAllowed = CreatedProduct.ReturnAllowed,
                        OrderUnitId = CreatedProduct.OrderUnitId,

                        Description = CreatedProduct.Description,

                        Discount = CreatedProduct.DiscountInfo?.DiscountInPercentage,
                        DiscountAmount = CreatedProduct.DiscountInfo?.DiscountValue,
                        DiscountRateType = CreatedProduct.DiscountInfo?.DiscountRateType,
                        HasDiscount = CreatedProduct.HasDiscount,

                        PatentNumber = CreatedProduct.PatentNumber,
                        ReservedQuantity = CreatedProduct.ReservedQuantity,
                        QuantityToBuyForMaximumDiscount = CreatedProduct.QuantityToBuyForMaximumDiscount,
                        StocksOnHand = CreatedProduct.StocksOnHand,
                        ConfirmBarcodeGen = CreatedProduct.ConfirmBarcodeGen,

                        Variants = CreatedProduct.Variants,
                        Unit = StockUnit,
                        FromService = false,
                        FromPOS = false,
                        ProductStock = CreatedProduct.ProductStock,
                        RetailUnitAttributeId = CreatedProduct.RetailUnitAttributeId == 0 ? null : CreatedProduct.RetailUnitAttributeId,
                        ShowOnPOS = CreatedProduct.ShowOnPOS,

                        Components = CreatedProduct.Components.Where(x => x.BillOfMaterialsName != null).ToList(),
                        EnableAsComponent = CreatedProduct.EnableAsComponent,
                        ManufacturingPrePostClosingProcedures = CreatedProduct.ManufacturingPrePostClosingProcedures,
                        PriceViewProductTypeId = CreatedProduct.PriceViewProductTypeId

                    };

                    // Image processing errors are reported once through ErrorsAdd, since the loop
                    // returns on its first pass, and the page then reloads the products list
                    // without saving.
                    var procesedResult = _cmd.Images;

                    if (procesedResult.Errors.Count > 0)
                    {
                        foreach (var error in procesedResult.Errors)
                        {
                            await DefaultHttpResponseService.ErrorsAdd(procesedResult);

                            NavigationManager.NavigateTo("/inventory_management/products/list", forceLoad: true);

                            return;
                        }
                    }


                    // These fields are reset before sending: no barcodes or external barcodes,
                    // both timestamps set to now, ID 0, and the editing user id read from local
                    // storage.
                    _cmd.Barcodes = string.Empty;
                    _cmd.CreateExternalBarcodeList = new List<WriteCreateExternalBarcodeCommand>();
                    _cmd.DateCreated = DateTime.Now;
                    _cmd.DateEdited = DateTime.Now;
                    _cmd.ID = 0;
                    _cmd.LastEditedByUserId = await _localStorage.GetItemAsync<string>(LocalStoreConstants.ClientControlVariables.UserServerId);






                    // For a physical product that enforces expiration without retail pack
                    // priority, a date before today stops the save with an error toast; today
                    // itself is accepted.
                    if (CreatedProduct.ProductType == Enums.Inventory.PosProdType.Physical && CreatedProduct.EnforceExpirationDate && !PStateContainer.GetRetailPackPriority())
                    {
                        if (CreatedProduct.ExpirationDate != null)
                        {
                            if (CreatedProduct.ExpirationDate < DateOnly.FromDateTime(DateTime.Now))
                            {
                                ShowToast(DesignUtilities.ToastType.Error, PDictionary["Product Expiration date must be later than Today's date!"], PDictionary["Error"]);
                                return;
                            }
                        }
                    }


                    // ProductId 0 or null creates a new product; any other value updates the
                    // existing one.
                    if (CreatedProduct.ProductId == 0 || CreatedProduct.ProductId == null)
                    {
                        decimal purchasequantity = 0;

                        var allUnits = UnitsList.Where(x => x.Id != CreatedProduct.OrderUnitId)?.ToList();

                        if (allUnits != null)
                        {
                            foreach (var unit in allUnits)
                            {
                                var Id = unit.Id;



                                if (unit.Id == BaseUnitMeasureId)
                                {

                                    purchasequantity = 1;
                                }
                                else
                                {
                                    var qPU = Products.UnitsList.Where(x => x.Id == Id).First().QuantityPerUnit;

                                    var base1 = UnitsList.FirstOrDefault(x => x.Id == BaseUnitMeasureId);
                                    var base2 = UnitsList.FirstOrDefault(x => x.Id == IntermediaryMeasureId);

                                    if (base1 != null && base2 != null)
                                    {
                                        var prod1 = Products.UnitsList.FirstOrDefault(prod => prod.ExpirationDate == null && prod.UnitOfMeasureId == BaseUnitMeasureId);

                                        if (prod1.QuantityPerUnit != 0)
                                        {
                                            //parent is not intermediary
                                            if (BaseUnitMeasureId == _intermediaryMeasurePosition)
                                            {
                                                purchasequantity = prod1.QuantityPerUnit;
                                            }
                                            else
                                            {
                                                if (base1.Id != 2 && base2.Id != 2)
                                                {
                                                    var prod2 = Products.UnitsList.FirstOrDefault(prod => prod.ExpirationDate == null && prod.UnitOfMeasureId == IntermediaryMeasureId);

                                                    if (prod2 != null && prod2.QuantityPerUnit != 0)
                                                    {
                                                        purchasequantity = prod1.QuantityPerUnit * prod2.QuantityPerUnit;
                                                    }
                                                }
                                                else
                                                {
                                                    purchasequantity = prod1.QuantityPerUnit;
                                                }
                                            }

                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // A catalog format that matches PriceViewProductTypeId and has a non-zero
                        // MainCategoryId sets the command's ParentCategoryId.
                        var form = CatalogFormats.Where(x => x.Id == CreatedProduct.PriceViewProductTypeId).FirstOrDefault();

                        if (form != null && form.MainCategoryId != 0)
                        {
                            _cmd.ParentCategoryId = form.MainCategoryId;
                        }


                        // The endpoint must be set before each post. On success the product master
                        // is refreshed from StartFrom for 20 items, and the reply's errors,
                        // warnings and information are reported, with warnings and information
                        // shown through the JavaScript "C.toast" function.
                        await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                            Services.Assets.Constants.SaveNewProdctMaster);

                        var cmd = new CreateProductMasterCommand { Product = _cmd };

                        var query = new CreateProductMasterQuery { Data = cmd };

                        var lResult = await NetworkService.SendPostAsync(query);

                        if (await NetworkService.IsStatusSuccessAsync(lResult))
                        {
                            await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                                Services.Assets.Constants.UpdateProductMaster);

                            var cmd1 = new GetProductMasterRefreshQuery
                            {
                                Data = new GetProductMasterRefreshCommand
                                {
                                    Date = StartFrom,
                                    Qty = 20
                                }
                            };
                            var res = await NetworkService.
                                SendPostGetJsonAsync<CreateProductReturnDTO>(cmd1);

                            if (res != null && res.StsResponses != null)
                            {
                                if (res.StsResponses.Errors.Count > 0)
                                {
                                    await DefaultHttpResponseService.ErrorsAdd(res.StsResponses);
                                }

                                if (res.StsResponses.Warnings.Count > 0)
                                {
                                    foreach (var item in res.StsResponses.Warnings)
                                    {
                                        await PJsRuntime.InvokeVoidAsync("C.toast", new object[] { "warning", item, "Warning", false, "growl" });
                                    }
                                }

                                if (res.StsResponses.Information.Count > 0)
                                {
                                    foreach (var item in res.StsResponses.Information)
                                    {
                                        await PJsRuntime.InvokeVoidAsync("C.toast", new object[] { "info", item, "Information", false, "growl" });
                                    }
                                }
                            }


                            ShowToast(DesignUtilities.ToastType.Info,
                                                            PDictionary["Creation Completed!"],
                                                            PDictionary["Success Msg"]);
                            // Printing follows local-storage settings. PrintEnabled is parsed with
                            // TryParse, so text other than true or false counts as off, and
                            // Query0Counter sets how many drafts are printed; 2 prints LastProduct
                            // twice. Any exception here shows the completion toast again, and
                            // navigation still follows.
                            try
                            {
                                LastCreatedProduct = LastProduct;

                                var printEnabled = await PJsRuntime
                                  .InvokeAsync<string>("LocalStorageManager.getSettingsVariableValue",
                                  LocalStoreConstants.ClientControlVariables.PrintSettingsData
                                  .ToString(), LocalStoreConstants.ControlVariables.PrintEnabled.ToString());

                                if (!string.IsNullOrEmpty(printEnabled))
                                {
                                    _ = bool.TryParse(printEnabled, out bool _printEnabled);

                                    if (_printEnabled == true)
                                    {
                                        int query0Counter = await PJsRuntime
                                               .InvokeAsync<int>("LocalStorageManager.getSettingsVariableValue", LocalStoreConstants.ControlVariables.PrintSettingsKeys.Query0Counter.ToString()).AsTask();

                                        if (query0Counter > 0)
                                        {
                                            var product = LastProduct;

                                            for (int i = 0; i < query0Counter; i++)
                                            {
                                                await PrintHTMLDraft(DraftListString, product);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {

                                ShowToast(DesignUtilities.ToastType.Info,
                                                            PDictionary["Creation Completed!"], PDictionary["Success Msg"]);
                            }

                            // forceLoad reloads the application at the products list, discarding
                            // this dialog's state.
                            NavigationManager.NavigateTo("/inventory_management/products/list", forceLoad: true);
                        }
                        else
                        {
                            // A failed post only shows an error toast and keeps the user on the
                            // form.
                            ShowToast(DesignUtilities.ToastType.Error,
                                                PDictionary["Error!"], PDictionary["Error Msg"]);
                        }
                    }
                    else
                    {
                        // The update path mirrors the create path, but the refresh reply's
                        // warnings and information are not shown.
                        await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                        Services.Assets.Constants.UpdateProductMaster);

                        var cmd = new UpdateProductMasterCommand { Product = _cmd };

                        var query = new UpdateProductMasterQuery { Data = cmd };

                        var lResult = await NetworkService.SendPostAsync(query);

                        if (await NetworkService.IsStatusSuccessAsync(lResult))
                        {
                            await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                           Services.Assets.Constants.UpdateProductMaster);

                            var cmd1 = new GetProductMasterRefreshQuery
                            {
                                Data = new GetProductMasterRefreshCommand
                                {
                                    Date = StartFrom,
                                    Qty = 20
                                }
                            };
                            var res = await NetworkService.
                                SendPostGetJsonAsync<CreateProductReturnDTO>(cmd1);

                            if (res != null && res.StsResponses != null)
                            {
                                if (res.StsResponses.Errors.Count > 0)
                                {
                                    await DefaultHttpResponseService.ErrorsAdd(res.StsResponses);
                                }
                            }


                            ShowToast(DesignUtilities.ToastType.Info,
                                                            PDictionary["Edition Completed!"],
                                                            PDictionary["Success Msg"]);
                            try
                            {
                                LastCreatedProduct = LastProduct;

                                var printEnabled = await _jsRuntime
                                  .InvokeAsync<string>("LocalStorageManager.getSettingsVariableValue",
                                  LocalStoreConstants.ClientControlVariables.PrintSettingsData
                                  .ToString(), LocalStoreConstants.ControlVariables.PrintEnabled.ToString());


                                if (!string.IsNullOrEmpty(printEnabled))
                                {
                                    _ = bool.TryParse(printEnabled, out bool _printEnabled);


                                    if (_printEnabled == true)
                                    {
                                        int query0Counter = await _jsRuntime
                                         .InvokeAsync<int>("LocalStorageManager.getSettingsVariableValue", LocalStoreConstants.ControlVariables.PrintSettingsKeys.Query0Counter.ToString()).AsTask();

                                        if (query0Counter > 0)
                                        {
                                            var product = LastProduct;

                                            for (int i = 0; i < query0Counter; i++)
                                            {
                                                await PrintHTMLDraft(DraftListString, product);
                                            }
                                        }


                                        // With retail pack priority and a stored print template,
                                        // Query1Counter sets how many barcode labels print. Each
                                        // pass reloads the stored print data, looks up the barcode
                                        // for this product and IntermediaryMeasureId, stores it
                                        // with the current date back through JavaScript, waits 25
                                        // ms and prints. If no barcode is found, reading
                                        // barcode.MainBarcode throws, and the catch below shows
                                        // the completion toast instead.
                                        if (PStateContainer.GetRetailPackPriority())
                                        {
                                            var dataString = await _localStorage
                                                                        .GetItemAsStringAsync(LocalStoreConstants.ClientControlVariables.RPPrintTemplate.ToString());

                                            if (!string.IsNullOrEmpty(dataString))
                                            {

                                                var query1Counter = await _jsRuntime
                                         .InvokeAsync<int>("LocalStorageManager.getSettingsVariableValue", LocalStoreConstants.ControlVariables.PrintSettingsKeys.Query1Counter.ToString()).AsTask();

                                                if (query1Counter > 0)
                                                {
                                                    for (int i = 0; i < query1Counter; i++)
                                                    {
                                                        var xq1result = await _localStorage
                                                                        .GetItemAsync<BarcodePrintDraft>(LocalStoreConstants.ClientControlVariables.RPPrintData);


                                                        // ProductId is cast to int; on this branch it is
                                                        // neither 0 nor null.
                                                        var barcode = await _prodMasterService.GetPorductBarcodeById((int)CreatedProduct.ProductId, IntermediaryMeasureId);

                                                        if (barcode != null)
                                                        {
                                                            xq1result.ProductBarcode = barcode.MainBarcode;
                                                        }

                                                        xq1result.CurrentDate = DateTime.Now;



                                                        await _jsRuntime
                                                            .InvokeAsync<string>("LocalStorageManager.setSettingsVariableValue",
                                                            LocalStoreConstants.ClientControlVariables.RPPrintData
                                                            .ToString(), xq1result);

                                                        await Task.Delay(25);

                                                        await PrintHTMLBarcodes2(barcode.MainBarcode,
                                                            DesignUtilities.RemoveUrlKey(_navManager.Uri),
                                                            dataString);
                                                    }
                                                }
                                            }



                                        }

                                    }
                                }
                            }
                            catch (Exception)
                            {

                                ShowToast(DesignUtilities.ToastType.Info,
                                                            PDictionary["Edition Completed!"], PDictionary["Success Msg"]);
                            }

                            NavigationManager.NavigateTo("/inventory_management/products/list", forceLoad: true);
                        }
                        else
                        {
                            ShowToast(DesignUtilities.ToastType.Error,
                                                PDictionary["Error!"], PDictionary["Error Msg"]);
                        }
                    }
                }
            }

            // Reached after every path that does not return early.
            IsCreateSendingHttp = false;
        }




        /// <summary>
        /// Pattern typed by the user; CreateBarcode sends it for generation, and CreateClicked
        /// passes it as BarCodePattern.
        /// </summary>
        private string BarcodeGenerator { get; set; }


        /// <summary>
        /// Adds the selected category only once, matching on ParentCategoryId; a null selection is
        /// ignored.
        /// </summary>
        void SelectedCategoryChanged()
        {
            if (SelectedCategory != null)
            {
                var category = CreatedProduct.Categories.FirstOrDefault(x => x.ParentCategoryId == SelectedCategory.Id);

                if (category == null)
                {
                    CreatedProduct.Categories.Add(new ManualProductCategoriesDTO
                    {
                        ParentCategoryId = SelectedCategory.Id,
                        ParentCategoryName = SelectedCategory.CategoryName
                    });
                }
            }
        }


        /// <summary>
        /// First throws when productTypeId is not in ProductTypes. The id is cast straight to
        /// PosProdType, and service and digital products take the first catalog format when one
        /// exists.
        /// </summary>
        void OnProductTypeChanged(byte productTypeId)
        {
            SelectedProductType = ProductTypes.First(x => x.ID == productTypeId).LstItmName;
            SelectedProductTypeId = productTypeId;
            CreatedProduct.ProductType = (PosProdType)productTypeId;

            //Assign Format if new product is "Service" || "Digital"
            if (CreatedProduct.ProductType == Enums.Inventory.PosProdType.Service || CreatedProduct.ProductType == Enums.Inventory.PosProdType.Digital)
            {
                if (CatalogFormats.Any())
                {
                    CreatedProduct.PriceViewProductTypeId = CatalogFormats.First().Id;
                }
            }

            SelectedItemTypeId = productTypeId;

            OrdBySelectedTypeText();
            LoadCurrentEnabler(productTypeId);

            // Types 2 and 4 are the same numbers ManageTabs checks on BestProductType. Picking one
            // unchecks components, and also clears GeneralTab when AdvancedTab is 1.
            if (productTypeId == 2 || productTypeId == 4)
            {
                if (AdvancedTab == 1)
                {
                    GeneralTab = 0;
                }

                IsComponentsChecked = false;
            }
        }



        /// <summary>
        /// Applies ToggleProductOutOfStock first. Unchecking also drops Distributors, Wholesale and
        /// POS from the menu, and the expiration rule matches IsBranchCheckChange.
        /// </summary>
        async Task IsProductOutStockChanged(ChangeEventArgs<bool, LocationSelectorVM> args)
        {
            var selectedLocationsMenu = Menuoptions;

            ToggleProductOutOfStock(args.Checked);

            if (args.Checked == false)
            {
                selectedLocationsMenu = selectedLocationsMenu.Where(x => x != "Distributors" && x != "Wholesale" && x != "POS").ToList();
            }

            if (CreatedProduct.ProductType == PosProdType.Physical && CreatedProduct.EnforceExpirationDate && !PStateContainer.GetRetailPackPriority())
            {
                CreatedProduct.ExpirationDate = DateOnly.FromDateTime((DateTime)ExpirationDate);
            }
            else
            {
                CreatedProduct.ExpirationDate = null;
            }

            LocationsMenu = selectedLocationsMenu;
        }

        /// <summary>
        /// Re-enables Create. Text that fails to parse and values below 1 both become 1. Each unit
        /// with UnitOfMeasureId above 2 takes that value as QuantityPerUnit while the others keep
        /// theirs, so "12" gives 12 and "0" gives 1.
        /// </summary>
        async Task OnAggregatorCoefficientChanged(dynamic args)
        {
            IsCreateEnabled = true;
            int.TryParse(AggregatorCoefficientCalc, out var AggregatorCoefficientCalcValue);
            AggregatorCoefficientCalcValue = AggregatorCoefficientCalcValue < 1 ? 1 : AggregatorCoefficientCalcValue;
            if (AggregatorCoefficientCalcValue < 1)
            {
                await _jsRuntime.InvokeVoidAsync("SetFocusOn", "AggregatorCoefficient");
                ShowToast(DesignUtilities.ToastType.Error,
                                        PDictionary["Coefficeint Minimum Value is 1"],
                                        PDictionary["Error"]);
            }
            else
            {
                foreach (var unit in CreatedProduct.UnitsList)
                {
                    unit.QuantityPerUnit = unit.UnitOfMeasureId > 2 ? AggregatorCoefficientCalcValue : unit.QuantityPerUnit;
                }
            }



            StateHasChanged();
        }
    }
}
