/*
 * Handles the dialog's tab switching, component selection, attribute selection, image dialogs,
 * scanners and text translation. Selecting or removing an attribute keeps three stores in step:
 * CreatedProduct.Attributes, keyed by the lower-case name with spaces turned into underscores; the
 * ProductVariants list; and the components that reference the attribute. Each server call made
 * here through NetworkService first points it at an endpoint with
 * SetHttpClientInstanceWithConfigAsync and then sends the query, so the two calls must stay in
 * that order. Image and scanner handlers set a Syncfusion dialog's CssClass before showing it and
 * clear it when hiding it, and the crop step calls the JavaScript "openCropper" function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ISO3166;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class CreateProductDialog
    {
        /// <summary>
        /// Dialog reference bound from markup; OpenVariantEditor shows it and the open and close
        /// handlers toggle its CssClass.
        /// </summary>
        SfDialog VariantEditor;


        /// <summary>
        /// Step 3 is refused unless BestProductType is 2 or 4. Steps 1 and 2 set their tab flags
        /// and return at once, and step 4 with variants checked needs units. Every other step that
        /// gets past those checks is refused while AllowUnits is false and a sorted category has a
        /// price group; Categories.First throws if a sorted id has no category. Trace: step 4 with
        /// units set, AllowUnits true and GeneralTab not 4 ends by clearing IsComponentsChecked.
        /// </summary>
        private async Task ManageTabs(int step, Dictionary<string, string> perms)
        {
            if (step is 3)
            {
                if (BestProductType != 2 && BestProductType != 4)
                {
                    ShowToast(DesignUtilities.ToastType.Error, PDictionary["Product Type selected is not a component"], PDictionary["Invalid selection"]);

                    IsComponentsChecked = false;

                    return;
                }
            }

            if (step == 1)
            {
                GeneralTab = 0;
                AdvancedTab = 1;
                ComponentTab = 0;

                IsComponentsChecked = false;
                IsVariantsChecked = false;

                return;
            }
            if (step == 2)
            {
                GeneralTab = 0;
                AdvancedTab = 0;
                ComponentTab = 1;

                IsComponentsChecked = false;

                return;
            }

            if (step == 4)
            {
                if (IsVariantsChecked == true)
                {
                    // Matches the exact text CheckSelectedUnitsSellability writes when no unit is
                    // chosen, so both strings must stay identical.
                    if (ProductUnitsInfo is "(No Units have been selected)" or null)
                    {
                        ShowToast(DesignUtilities.ToastType.Error, PDictionary["You cannot selected Units with NO Units"], PDictionary["Error Msg"]);
                        IsVariantsChecked = false;

                        return;
                    }
                }
            }


            if (AllowUnits == false)
            {
                foreach (var categoryId in CategoriesSortedOut)
                {
                    var cat = Categories.First(x => x.Id == categoryId);

                    if (cat.PriceGroupId > 0)
                    {
                        ShowToast(DesignUtilities.ToastType.Error, PDictionary["The selected category cannot be toggled since it relates to a price group"], PDictionary["Locked settings"]);
                        IsComponentsChecked = false;
                        IsVariantsChecked = false;

                        return;
                    }
                }
            }




            // Step 1 has already returned above, so this only affects steps of 0 or below.
            if (GeneralTab != step && step <= 1)
            {
                IsVariantsChecked = false;
                IsComponentsChecked = false;
            }

            if (GeneralTab != step && step == 4)
            {
                IsComponentsChecked = false;
            }
        }

        /// <summary>
        /// Looks up stock for the first selected component. Whether stock on hand is positive or
        /// not, the first call for a given product id sets AllowOutOfStockSales false and records
        /// the id in idForOutOfStockMessage, so repeat calls for the same id leave the flag alone.
        /// A null reply, or any exception including First on an empty selection, also sets it
        /// false.
        /// </summary>
        private async Task PokeOnComponentsChange()
        {

            try
            {

                await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                       Services.Assets.Constants.GetLocationStock);

                var id = (int)(ComponentsMultiSelect.Value.First() != null ? ComponentsMultiSelect.Value.First() : 0);
                var query = new GetLocationStockQuery
                { LocationId = PStateContainer.GetLocationId(), ProductId = id };

                var lst = await NetworkService
                    .SendGetAsync<LocationStockVM>(query);
                if (lst != null)
                {
                    var stockOnHand = lst.StockOnHand;



                    if (stockOnHand <= 0 && idForOutOfStockMessage != id)
                    {
                        AllowOutOfStockSales = false;
                        idForOutOfStockMessage = id;
                        StateHasChanged();
                    }
                    else if (stockOnHand > 0 && idForOutOfStockMessage != id)
                    {
                        AllowOutOfStockSales = false;
                        idForOutOfStockMessage = id;
                        StateHasChanged();
                    }
                }
                else
                {
                    AllowOutOfStockSales = false;
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                AllowOutOfStockSales = false;
                StateHasChanged();
            }
            finally
            {
                StateHasChanged();
            }




            return;





        }


        async Task SetProductOutStock()
        {
            await ValueTask.CompletedTask;
        }
        /// <summary>
        /// Created on the first TranslateTwoStrings or TranslateThreeStrings call, with that call's
        /// placeholder names as keys and empty strings as values, and kept afterwards; a later call
        /// with different placeholder names still replaces only the first call's names.
        /// </summary>
        Dictionary<string, string> StringArgsDict { get; set; }


        /// <summary>
        /// Returns an empty string when the dictionary is missing or empty or the key is empty;
        /// otherwise returns the dictionary's entry for the key.
        /// </summary>
        public string TranslateTxt(string Key)
        {
            if (PDictionary == null || PDictionary.Count == 0 || string.IsNullOrEmpty(Key))
            {
                return string.Empty;
            }
            var txt = PDictionary[Key];

            return txt;
        }

        /// <summary>
        /// Each placeholder stored in StringArgsDict is replaced by its empty value; for an entry
        /// "Showing {a} of {b}" with StartIndex "{a}" and Count "{b}", the result is "Showing  of
        /// ". Any empty argument returns an empty string.
        /// </summary>
        public string TranslateTwoStrings(string Key, string StartIndex, string Count)
        {
            if (PDictionary == null || PDictionary.Count == 0 ||
                string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(StartIndex) || string.IsNullOrEmpty(Count))
            {
                return string.Empty;
            }

            if (StringArgsDict == null)
            {
                StringArgsDict = new Dictionary<string, string>()
                { { StartIndex, string.Empty }, { Count, string.Empty } };
            }

            var txt = PDictionary[Key];


            foreach (var item in StringArgsDict)
            {
                txt = txt.Replace(item.Key, item.Value);
            }

            return txt;
        }
        /// <summary>
        /// Works like TranslateTwoStrings with a third placeholder, which is only added if this is
        /// the call that creates StringArgsDict.
        /// </summary>
        public string TranslateThreeStrings(string Key, string StartIndex, string Count, string Index)
        {
            if (PDictionary == null || PDictionary.Count == 0 ||
                string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(StartIndex) ||
                string.IsNullOrEmpty(Count) || string.IsNullOrEmpty(Index))
            {
                return string.Empty;
            }
            if (StringArgsDict == null)
            {
                StringArgsDict = new Dictionary<string, string>()
                { { StartIndex, string.Empty }, { Count, string.Empty }, { Index, string.Empty } };
            }

            var txt = PDictionary[Key];

            foreach (var item in StringArgsDict)
            {
                txt = txt.Replace(item.Key, item.Value);
            }

            return txt;
        }


        /// <summary>
        /// The presence check is on CreatedProduct.ExpirationDate, but the returned text is the
        /// dialog's own ExpirationDate value, formatted by DateOnly.ToString with the current
        /// culture's short date pattern.
        /// </summary>
        private string? ExtractEnforceExpirationDate()
        {
            if (CreatedProduct.ExpirationDate != null)
            {
                return DateOnly.FromDateTime((DateTime)ExpirationDate).ToString();
            }
            return null;
        }
        /// <summary>
        /// Falls back to ProdUnits when CreatedProduct, Products or Products.UnitsList is missing
        /// or empty. Otherwise it joins unit names built from CreatedProduct.UnitsList and
        /// UnitsList, adding all units for non-service products when addAll is true. Units "Box"
        /// and "Pack" give "Box, Pack", and an empty join also falls back to ProdUnits.
        /// </summary>
        private string GetProductUnitsList(bool addAll)
        {
            if (CreatedProduct == null)
            {
                return ProdUnits;
            }
            if (Products == null)
            {
                return ProdUnits;
            }

            if (Products.UnitsList == null)
            {
                return ProdUnits;
            }

            if (Products.UnitsList.Count == 0)
            {
                return ProdUnits;
            }


            var xlist = new PManageUnits(CreatedProduct.UnitsList)
            .ProductUnitsDto(UnitsList);

            if (CreatedProduct.ProductType != PosProdType.Service)
            {
                if (addAll == true)
                {
                    xlist.AddAllUnits();
                }
            }



            return string.Join(", ", xlist.Select(x => x.UnitOfMeasureName).ToList()) == string.Empty ?
            ProdUnits : string.Join(", ", xlist.Select(x => x.UnitOfMeasureName).ToList());
        }

        /// <summary>
        /// Only a null ProductId selects the name branch; the default ProductId of 0 still
        /// initializes the printer by id.
        /// </summary>
        async Task OnDotMatrixOpen()
        {
            if (CreatedProduct.ProductId != null)
            {
                ProductDotMatrixPrinter.OnInitFromParent(PDictionary, (int)CreatedProduct.ProductId);
            }
            else
            {

                ProductDotMatrixPrinter.OnInitFromParent(PDictionary, CreatedProduct.Name);
            }
            DotMatrixDialog.CssClass = "dot-matrix-dialog";

            await DotMatrixDialog.ShowAsync();
        }

        /// <summary>
        /// Services return true at once without a stock query. A URI containing "inventory" loads
        /// stock and reserved quantity into CreatedProduct and returns true; one containing
        /// "purchaseSales" does the same but returns false; any other route copies the StockOnHand
        /// field and returns false. The checks are case-sensitive, "inventory" is tested first, and
        /// a missing ID is queried as 0.
        /// </summary>
        async Task<bool> GetStockStatus()
        {
            var uri = NavigationManager.Uri;

            if (CreatedProduct.ProductType == Enums.Inventory.PosProdType.Service)
            {
                return true; // Assuming stock is available as a service don't originate from stock.
            }
            if (uri.Contains("inventory"))
            {

                await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                       Services.Assets.Constants.GetLocationStock);

                var id = (int)(CreatedProduct.ID != null ? CreatedProduct.ID : 0);
                var query = new GetLocationStockQuery
                { LocationId = PStateContainer.GetLocationId(), ProductId = id };

                var lst = await NetworkService
                    .SendGetAsync<LocationStockVM>(query);

                if (lst != null)
                {
                    CreatedProduct.StocksOnHand = lst.StockOnHand;
                    CreatedProduct.ReservedQuantity = lst.ReservedQuantity;
                }
                StateHasChanged();
                return true;
            }
            else if (uri.Contains("purchaseSales"))
            {

                await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                       Services.Assets.Constants.GetLocationStock);

                var query = new GetLocationStockQuery
                { LocationId = PStateContainer.GetLocationId(), ProductId = (int)(CreatedProduct.ID != null ? CreatedProduct.ID : 0) };

                var lst = await NetworkService
                    .SendGetAsync<LocationStockVM>(query);

                if (lst != null)
                {
                    CreatedProduct.StocksOnHand = lst.StockOnHand;
                    CreatedProduct.ReservedQuantity = lst.ReservedQuantity;
                }

                StateHasChanged();

                return false;
            }
            else
            {

                CreatedProduct.StocksOnHand = StockOnHand;
                StateHasChanged();
                return false;
            }
        }


        /// <summary>
        /// Services are refused with a toast. Otherwise fromWhere is stored in noScannerReason, and
        /// IsCreateEnabled goes false until OnComponentChanged or OnAggregatorCoefficientChanged
        /// enables it again. On a device, ScannerDialog opens when FormFactor.IsUsingiPhone is true
        /// and the virtual scanner for elementName opens otherwise, skipped when VirScanner is
        /// null; non-device form factors get no scanner.
        /// </summary>
        async Task OpenBarcodeScanner(string elementName, string fromWhere)
        {
            if (CreatedProduct.ProductType == Enums.Inventory.PosProdType.Service)
            {
                ShowToast(DesignUtilities.ToastType.Error,
                                    PDictionary["Product Type is Service, please Create product with hardware so that you can scan barcode."],
                                    "Error");

                return;
            }

            noScannerReason = fromWhere;
            IsCreateEnabled = false;

            if (FormFactor.IsDevice() == true)
            {
                if (FormFactor.IsUsingiPhone() == true)
                {
                    await ScannerDialog.ShowAsync();
                }
                else
                {
                    VirScanner?.OpenVirtualScanner(elementName);
                }
            }
            else
            {
                await Task.Delay(0);
            }
        }


        private async Task OpenPhotoSelector()
        {

            ImagesSelectorDlg.CssClass = "dialog-cont-fixed";

            await ImagesSelectorDlg.ShowAsync();
        }
        private async Task ClosePhotoSelector()
        {
            ImagesSelectorDlg.CssClass = "";

            StateHasChanged();

            await ImagesSelectorDlg.HideAsync();

            StateHasChanged();
        }


        /// <summary>
        /// Looks up the image tuple for SelectedImageIndex; with no match, FirstOrDefault yields
        /// the default tuple whose Item1 is null, so no media is loaded and the dialog still opens.
        /// LoadMediaDialog is started without awaiting, and any exception is rethrown as a plain
        /// Exception carrying only the original message.
        /// </summary>
        private async Task OpenCampturingViaCameraDlg()
        {
            try
            {

                MediaCaputeringDlg.CssClass = "image-capture-catalog-dialog";
                var dm = CurrentImagesListDM.FirstOrDefault(x => x.Item1 == SelectedImageIndex);

                if (dm.Item1 != null)
                {
                    if (dm.Item2 != null)
                    {

                        LoadMediaDialog(dm.Item2, dm.Item3);
                    }
                }

                StateHasChanged();

                await MediaCaputeringDlg.ShowAsync();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// CropButton must already be rendered, since its element is hidden before the dialog
        /// closes.
        /// </summary>
        private async Task CloseDevicePickerUpload()
        {
            DevicePickerUploadDlg.CssClass = "";

            StateHasChanged();

            CropButton.Element.Hidden = true;

            await DevicePickerUploadDlg.HideAsync();
            StateHasChanged();
        }


        /// <summary>
        /// Reset to false when the device picker opens and set true by OpenUploaderDialog.
        /// </summary>
        bool HasFiles { get; set; } = false;

        string ListString = "List";


        private async Task OpenDevicePickerDlg()
        {
            DevicePickerDlg.CssClass = "picker-dialog picker-zero";

            await DevicePickerDlg.ShowAsync();
            HasFiles = false;
        }

        /// <summary>
        /// Stores the image source and whether it came from a file, then picks the dialog and crop
        /// element by form factor: devices use MediaCaputeringDlg with "imageToCropTest", others
        /// CatalogAssemblyDlg with "imageToCrop". When that dialog's class is "dialog-cont", the
        /// cropper is opened, the class switched to the capture style and the dialog shown. With
        /// any other class only the cropper is opened, followed by a 10 ms delay.
        /// </summary>
        async Task LoadMediaDialog(string filePath, bool fromFile)
        {

            CapturedItemSource = filePath;
            FromFile = fromFile;


            StateHasChanged();
            await PJsRuntime.InvokeVoidAsync("console.log", "Try to open image...");


            var sfDialogBase = FormFactor.IsDevice() == true ? MediaCaputeringDlg : CatalogAssemblyDlg;

            var elementName = FormFactor.IsDevice() == true ? "imageToCropTest" : "imageToCrop";
            if (sfDialogBase.CssClass == "dialog-cont")
            {
                await _jsRuntime.InvokeVoidAsync("openCropper", elementName);
                sfDialogBase.CssClass = "image-capture-catalog-dialog";
                StateHasChanged();

                if (FormFactor.IsDevice() == true)
                {
                    await MediaCaputeringDlg.ShowAsync();
                }
                else
                {
                    await CatalogAssemblyDlg.ShowAsync();
                }
                return;
            }
            else
            {
                await _jsRuntime.InvokeVoidAsync("openCropper", elementName);
                await Task.Delay(10);
            }
        }


        /// <summary>
        /// Marks HasFiles true, waits for the image selector to hide, then shows the upload dialog
        /// with the capture style.
        /// </summary>
        private async Task OpenUploaderDialog()
        {


            HasFiles = true;

            ImagesSelectorDlg.CssClass = "dialog-background";
            StateHasChanged();

            await ImagesSelectorDlg.HideAsync();

            StateHasChanged();




            DevicePickerUploadDlg.CssClass = "image-capture-catalog-dialog";

            await DevicePickerUploadDlg.ShowAsync();
        }



        /// <summary>
        /// Opens the attribute adder at its first tab with the current industry and template flags;
        /// being async void, it cannot be awaited by its caller.
        /// </summary>
        async void NewProductAttribute()
        {
            await AttributeAdderDialog.ManageTabs(1, HasNewIndustry, HasNewAdvanceTemplate);
        }
        async Task EditAttribute(ProductAttributeDto prodAttrib)
        {
            await AttributeAdderDialog.SetProductAttribute(prodAttrib);
        }



        /// <summary>
        /// Reloads all attributes. An attribute passed back in the Created state is also added to
        /// SelectedAttributesList so it shows as selected, and the page is marked modified.
        /// </summary>
        async Task ReLoadAttributes(ProductAttributeDto newPrdAttrib)
        {
            Attributes = await _productAttributeService.GetAllAttributesAsync();

            if (newPrdAttrib != null && newPrdAttrib.AttributeState is Enums.EntityState.Created)
            {
                SelectedAttributesList.Add(newPrdAttrib);
            }
            await DataHasChanged();
        }
        /// <summary>
        /// The key is the display name with spaces turned into underscores and lower-cased, e.g.
        /// "Shelf Life" becomes "shelf_life". An existing value of "0", as left by
        /// ReGenProductAttributes, becomes "true", any other existing value is kept, and a missing
        /// key is added as "true".
        /// </summary>
        void AttributeSelected(SelectEventArgs<ProductAttributeDto> args)
        {
            var name = args.ItemData.DisplayName.Replace(" ", "_").ToLower();

            if (CreatedProduct.Attributes.ContainsKey(name))
            {
                if (CreatedProduct.Attributes[name].ToString() == "0")
                {
                    CreatedProduct.Attributes[name] = "true";
                }
            }
            else
            {
                CreatedProduct.Attributes.Add(name, "true");
            }

            // With no variants yet, a first variant is created for this attribute; otherwise every
            // variant lacking the attribute gets an entry for it.
            if (ProductVariants.Count == 0)
            {
                ProductVariants.Add(new ProductVariant(args.ItemData.Id)
                {
                    ParentAttributeId = args.ItemData.Id,
                    ParentAttributeName = args.ItemData.DisplayName,
                });
            }
            else
            {
                foreach (var variant in ProductVariants)
                {
                    if (!variant.Attributes.Any(x => x.AttributeId == args.ItemData.Id))
                    {
                        variant.Attributes.Add(new ProductVariantsDto(args.ItemData.Id)
                        {
                            ParentAttributeId = args.ItemData.Id,
                            ParentAttributeName = args.ItemData.DisplayName,
                        });
                    }
                }
            }

            DataHasChanged();
        }

        /// <summary>
        /// Removes the attribute's key and any component whose variant uses the attribute. If the
        /// first variant holds only this attribute, all variants are cleared; that also happens
        /// when the first variant has no attributes, since All is true for an empty list. Otherwise
        /// the attribute's entry is removed from every variant that has one.
        /// </summary>
        void AttributeRemoved(RemoveEventArgs<ProductAttributeDto> args)
        {

            var name = args.ItemData.DisplayName.Replace(" ", "_").ToLower();

            if (CreatedProduct.Attributes.ContainsKey(name))
            {
                CreatedProduct.Attributes.Remove(name);
            }

            Remvs_AttribFromVariants(args.ItemData.Id);

            if (ProductVariants.Count > 0)
            {
                if (ProductVariants.First().Attributes.All(x => x.AttributeId == args.ItemData.Id))
                {
                    ProductVariants.Clear();
                }
                else
                {
                    foreach (var variant in ProductVariants)
                    {
                        if (variant.Attributes.Any(x => x.AttributeId == args.ItemData.Id))
                        {
                            var att = variant.Attributes.First(x => x.AttributeId == args.ItemData.Id);
                            variant.Attributes.Remove(att);
                        }
                    }
                }
            }


            DataHasChanged();
        }
        /// <summary>
        /// Matching components are collected into an array before removal, so the list is not
        /// changed while it is being filtered; TooManyFilteredVariants is true while they are
        /// removed and false afterwards.
        /// </summary>
        void Remvs_AttribFromVariants(short id)
        {
            var modified = CreatedProduct.Components;

            var compsList = modified.Where(x => x.Variants.Attributes.Any(z => z.AttributesId == id)).ToArray();



            if (compsList != null)
            {
                TooManyFilteredVariants = true;
                StateHasChanged();
                foreach (var comp in compsList)
                {
                    modified.Remove(comp);
                }
                StateHasChanged();
                StateHasChanged();
                TooManyFilteredVariants = false;
                StateHasChanged();
            }

        }



        void OnVariantSelectItemIdChanged(short _, short attributesItemId)
        {
        }




        /// <summary>
        /// Loads stock for the first selected component into StockOnHand; a null reply, or any
        /// exception including an empty selection, sets AllowOutOfStockSales false instead.
        /// </summary>
        private async Task PokeOnComponentsChanged()
        {
            try
            {
                await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                       Services.Assets.Constants.GetLocationStock);

                var id = (int)(ComponentsMultiSelect.Value.First() != null ? ComponentsMultiSelect.Value.First() : 0);
                var query = new GetLocationStockQuery
                {
                    LocationId = PStateContainer.GetLocationId(),
                    ProductId = id
                };

                var lst = await NetworkService.
                    SendGetAsync<LocationStockVM>(query);

                if (lst != null)
                {
                    StockOnHand = lst.StockOnHand;

                    StateHasChanged();
                }
                else
                {
                    AllowOutOfStockSales = false;

                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                AllowOutOfStockSales = false;

                StateHasChanged();
            }
            finally
            {
                StateHasChanged();
            }


            await ValueTask.CompletedTask;
        }
        private string GetProductAttributesDescription { get; set; }


        /// <summary>
        /// args.Value holds the currently selected ids. A single selection resets the out-of-stock
        /// id, refreshes stock and enables Create. More than three selections switch the grid to
        /// one attribute per row, otherwise two.
        /// </summary>
        async Task OnComponentChanged(ChangeEventArgs<int[], ProductStockCheck> args)
        {

            if (args.Value == null)
            {
                return;
            }

            if (args.Value.Length == 1)
            {
                idForOutOfStockMessage = 0;

                await PokeOnComponentsChanged();

                IsCreateEnabled = true;
            }

            ProductComponentDataChanged = true;

            if (args.Value.Length > 3)
            {
                TooManyComponents = true;

                AttributeInGridIntoRow = 1;
            }
            else
            {
                TooManyComponents = false;

                AttributeInGridIntoRow = 2;
            }

            var namesList = ComponentsMultiSelect!.Value;

            var ccount = CreatedProduct.Components.Count;

            // The selection is compared with the component count. A larger selection adds the last
            // selected id; a smaller one removes the first named component whose id is no longer
            // selected. For example, selection [5, 9] with one component adds 9, and selection [5]
            // with components 5 and 8 removes 8. The count includes unnamed components, while
            // removal only considers named ones.
            if (args.Value.Length > ccount)
            {
                var id = (int)(ComponentsMultiSelect.Value.Last() != null ? ComponentsMultiSelect.Value.Last() : 0);

                await CreateCompFromLocation(id);

                await DataHasChanged();
            }
            if (args.Value.Length < ccount)
            {
                foreach (var comp in CreatedProduct.Components.Where(x => x.BillOfMaterialsName != null))
                {
                    if (namesList.Contains(comp.BillOfMaterialsId) == false)
                    {
                        CreatedProduct.Components.Remove(comp);
                        // The break ends the loop right after the removal, so enumeration does not
                        // continue over the changed list and at most one component is removed per
                        // event.
                        break;
                    }
                }

                await DataHasChanged();
            }
        }

        async Task ProductComponentMultiSelectRenderer()
        {
            var selector = CreatedProduct.Components.Where(x => x.BillOfMaterialsId != null).Select(x => (int)x.BillOfMaterialsId).ToList();
        }

        /// <summary>
        /// Fetches a short product record for id and adds it as a component with quantity 1, prices
        /// from that record, Mirror deduction, and zero price tag, percentage and Sqmq. If nothing
        /// comes back, no component is added, but the grid is still refreshed.
        /// </summary>
        async Task CreateCompFromLocation(int id)
        {
            await NetworkService.SetHttpClientInstanceWithConfigAsync("server",
                       Services.Assets.Constants.GetProductTiny);

            var query = new GetProductTinyQuery { Id = id };

            var prod = await NetworkService
                .SendGetAsync<ProdCatVM>(query);

            if (prod != null)
            {
                CreatedProduct.Components.Add(new ProductComponentDTO
                {
                    BillOfMaterialsId = id,
                    BillOfMaterialsName = prod.Name,

                    QuantityPerUnit = 1,
                    SalePrice = prod.Sp,
                    SubComponentPrice = prod.SaleP,
                    SubComponentCostPrice = prod.PurchaseP,
                    UnitOfMeasureId = prod.MeasureId,
                    PriceTag = 0,
                    DeductionType = ComponentDeductionType.Mirror,
                    Percentage = 0,
                    Sqmq = 0,
                });
            }

            await ComponentGrid.Refresh();

            StateHasChanged();
        }

        /// <summary>
        /// Shows a spinner while it loads attributes for the product type; a non-empty result
        /// replaces Attributes and clears AdvancedTab, and an empty one keeps the old list. The
        /// component list is reloaded, and the ReGen flags record whether products, units and price
        /// groups are present.
        /// </summary>
        async Task ReGenProductAttributes()
        {
            CreateProductDlg.ShowSpinnerOnTarget();

            var lst = await _advService.GetAttributes((short)CreatedProduct.ProductTypeId);

            if (lst.Count > 0)
            {
                AdvancedTab = 0;
                Attributes = lst;
            }

            ReGenComponentList = await _prodMasterService.GetAll();

            // The entries are copied first; the map is then cleared and refilled with the same
            // keys, each set to "0", which AttributeSelected later turns back into "true".
            var atribDC = CreatedProduct.Attributes.ToDictionary(x => x.Key, x => x.Value);

            CreatedProduct.Attributes.Clear();

            foreach (var item in atribDC)
            {
                CreatedProduct.Attributes[item.Key] = "0";
            }

            ReGenProducts = true;

            ReGenList = Products.UnitsList != null && Products.UnitsList.Count != 0;

            ReGenPriceGroups = PriceGroups.Count != 0;

            CreateProductDlg.HideSpinner();

            StateHasChanged();
        }


        /// <summary>
        /// Removes every component whose name contains the trimmed search text, compared in lower
        /// case; "bolt" removes both "Steel Bolt" and "Bolt Kit", and a blank search removes
        /// nothing. The multi-select is cleared in every case, without awaiting.
        /// </summary>
        private async Task DiscardProdComp()
        {
            if (CreatedProduct != null)
            {
                if (CreatedProduct.Components != null)
                {
                    var components = CreatedProduct.Components;

                    var searchString = string.Empty;

                    var prodSelected = new ProductComponentDTO();
                    if (string.IsNullOrWhiteSpace(ProductComponentSearchString) == false)
                    {
                        searchString = ProductComponentSearchString.ToLower().Trim();

                        var prods = components.Where(x => x.BillOfMaterialsName != null && x.BillOfMaterialsName.ToLower().Contains(searchString))
                        .ToList();

                        foreach (var prod in prods)
                        {
                            components.Remove(prod);
                        }
                    }
                }
            }

            ComponentsMultiSelect.ClearAllAsync();
            await ValueTask.CompletedTask;
        }
    }
}
