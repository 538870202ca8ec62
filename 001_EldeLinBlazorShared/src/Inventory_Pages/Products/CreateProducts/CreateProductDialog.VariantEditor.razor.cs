/*
 * Prepares a new product on startup and drives the variant editor. OnInitializedAsync sends
 * anonymous users to the login page and users without the "INVITEMS" permission to the
 * unauthorized page. Otherwise it seeds CreatedProduct with defaults and, only while the sync
 * status is Online, loads units, product types, the brand, attributes and the current store
 * location's price group. NewVariant and EditVariant hand a variant to OpenVariantEditor, which
 * settles EditingVariant and its price group before showing the VariantEditor dialog; closing the
 * dialog clears EditingVariant. Scanning and barcode generation write into EditingVariant.Barcode,
 * and ProductVariants, Attributes, SelectedAttributesList and PriceGroups are shared with handlers
 * such as AttributeSelected and CreateClicked.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.InventoryServices;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class CreateProductDialog
    {
        [Inject] private IProductService _productsService { get; set; }

        [Inject] private IUnitOfMeasureService _unitOfMeasureService { get; set; }

        [Inject] private IBarcodeServices _barcodeServices { get; set; }

        /// <summary>
        /// Together with the store location service, supplies the price groups that
        /// OnInitializedAsync narrows down to the current location's group.
        /// </summary>
        [Inject] private IPriceGroupService _priceGroupsService { get; set; }

        [Inject] private IStoreLocationService _storeLocationService { get; set; }



        private SfButton? CameraCropButton { get; set; }


        /// <summary>
        /// Set during OnInitializedAsync when LocalStorageWatcher.ScreenWidth is below 600, so a
        /// width of 599 counts as mobile and 600 does not.
        /// </summary>
        private bool IsMobile { get; set; } = false;


        /// <summary>
        /// Replaced by the translated "Draft" entry once the permission check passes, and later
        /// passed as the title to PrintHTMLDraft after a successful save.
        /// </summary>
        private string DraftListString { get; set; } = "Draft List";


        /// <summary>
        /// Model bound by the form; OnInitializedAsync fills its defaults and CreateClicked maps it
        /// into the command that is posted to the server.
        /// </summary>
        private ProductReturnDTO CreatedProduct { get; set; } = new ProductReturnDTO();

        private string SelectedProdTypTxt { get; set; }

        private string EnablerAbbrav { get; set; }

        private bool ItemIsTaxable { get; set; }

        private string BarcodeGeneratedInfo { get; set; }

        private int AdvancedForm { get; set; } = 1;


        /// <summary>
        /// Full tab list that the checkbox handlers filter into LocationsMenu; each handler builds
        /// a new list with Where, so this list itself keeps all six names.
        /// </summary>
        private List<string> Menuoptions { get; set; } = new List<string> { "General", "Wholesale", "Distributors", "POS", "Components", "Variants" };



        /// <summary>
        /// Set by the checkbox events below and cleared again by ManageTabs, OnProductTypeChanged
        /// and CheckSelectedUnitsSellability when their rules refuse the toggle.
        /// </summary>
        private bool IsComponentsChecked { get; set; } = false;
        private bool IsVariantsChecked { get; set; } = false;

        private void OnComponentsChanged(ChangeEventArgs<bool, MenuViewModel> args)
        {
            IsComponentsChecked = args.Checked;
        }
        private void OnVariantsChanged(ChangeEventArgs<bool, MenuViewModel> args)
        {
            IsVariantsChecked = args.Checked;
        }



        /// <summary>
        /// True once CheckSelectedUnitsSellability finds at least one unit, and forced true at the
        /// start of CreateClicked; while false, ManageTabs refuses toggles for categories tied to a
        /// price group and the menu handlers drop Distributors, Wholesale and POS.
        /// </summary>
        private bool AllowUnits { get; set; } = false;


        private byte[]? AttributesIds { get; set; }



        private void DisableSaveOnEnter(KeyboardEventArgs args)
        {
        }





        /// <summary>
        /// NewVariant opens this tooltip over the "#Variantsdiv" element when no attribute is
        /// selected and closes it otherwise; TermsTooltip is closed by TermDialog after a term is
        /// added.
        /// </summary>
        private SfTooltip VariantsTooltip { get; set; }
        private SfTooltip TermsTooltip { get; set; }






        bool IsWK = false;


        /// <summary>
        /// Filled from list-item group 6 while online; OnProductTypeChanged looks entries up by ID
        /// with First, so an id missing here throws.
        /// </summary>
        private List<LstItmDTO> ProductTypes { get; set; } = new List<LstItmDTO>();
        internal SfNumericTextBox<decimal> PurchasePrice { get; set; }
        internal SfMultiSelect<byte[], ProductAttributeDto> AttributesMultiSelect { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Keyed by permission id so the check below is a dictionary lookup; a permission
            // returned twice just overwrites its own entry.
            var Perms = new Dictionary<string, string>();

            // The return ends the whole method, so the product-type filtering at the end does not
            // run for anonymous users and both filtered lists stay unset.
            if (PStateContainer.GetIsAuth() == false)
            {
                NavigationManager.NavigateTo(
                    $"/Accounts/Login?returnURL={NavigationManager.Uri}",
                    forceLoad: true);

                return;
            }


            foreach (var perm in await NetworkService.GetUserPermissionIdsAsync())
            {
                Perms[perm] = perm;
            }

            var isOk = Perms.ContainsKey("INVITEMS");


            var screenWidth = LocalStorageWatcher.ScreenWidth;

            IsMobile = screenWidth < 600;


            // Unlike the login branch there is no return here, so the filtering at the end still
            // runs, over an empty ProductTypes list.
            if (isOk == false)
            {
                NavigationManager.NavigateTo(
                    $"/Accounts/UnAuthorized?returnURL={NavigationManager.Uri}",
                    forceLoad: true);
            }
            else
            {
                DraftListString = PDictionary["Draft"];
                _programId = NavigationManager.GetId();


                SetHeaders();


                // Defaults for a new product: ID and ProductId 0 make CreateClicked take its
                // create branch, the type starts as Service, brand and unit of measure start at 1,
                // and stock is managed with returns allowed.
                CreatedProduct.QuantityPerUnit = 1;
                CreatedProduct.FromImport = false;
                CreatedProduct.ProductId = 0;
                CreatedProduct.Taxable = false;
                CreatedProduct.ManageStock = true;
                CreatedProduct.Active = true;
                CreatedProduct.ID = 0;
                CreatedProduct.ProductType = PosProdType.Service;
                CreatedProduct.BrandId = 1;
                CreatedProduct.UnitOfMeasureId = 1;
                CreatedProduct.AllowToOrder = false;
                CreatedProduct.IsOutOfStockItem = false;
                CreatedProduct.ReturnAllowed = true;

                CreatedProduct.Patented = false;
                CreatedProduct.PatentNumber = "0";



                //Offline

                if (OfflineSync.Status.Name == SyncStatus.Online.ToString())
                {
                    // IsLoading stays true while the lookups run, and CreateClicked does nothing
                    // until it is false again.
                    IsLoading = true;
                    await InitVouchers();
                    var unitsList = await _unitOfMeasureService.GetAllUnitsOfMeasureAsync();
                    var tempUnitsList = new List<UnitOfMeasureDto>();
                    // A placeholder unit with Id 1 is placed ahead of the service's units,
                    // matching the default UnitOfMeasureId of 1 set above.
                    tempUnitsList.Add(new UnitOfMeasureDto { Id = 1, Name = "error" });
                    tempUnitsList.AddRange(unitsList);
                    UnitsList = tempUnitsList;

                    // FilteredATypes at the end keeps only the entries of this group whose
                    // ParentId is 2.
                    var prodTypes = await _lstItmService.GetListItemsById(6);
                    ProductTypes.AddRange(prodTypes);

                    var brand = await _brandService.GetAsync(1);
                    CreatedProduct.BrandId = 1;
                    CreatedProduct.BrandName = brand.BrandName;


                    // OpenVariantEditor adds an entry for every attribute in this list, and
                    // CreateClicked maps each one whose normalized name is a key in
                    // CreatedProduct.Attributes.
                    Attributes = await _productAttributeService.GetAllAttributesAsync();
                    // ****** Price Groups Section ********************************************************************
                    var priceGroups = await _priceGroupsService.GetAllPriceGroupsAsync();

                    var location = await _storeLocationService.GetStoreLocationAsync(PStateContainer.GetLocationId());


                    // Keeps only groups whose Id equals the location's PriceGroupId. The variant
                    // price-group checks in OpenVariantEditor and NewVariant search this narrowed
                    // list, so a variant pointing at any other group is treated as having none.
                    PriceGroups = priceGroups.Where(x => x.Id == location.PriceGroupId).ToList();

                    IsVariantsChecked = false;

                    IsLoading = false;
                }
            }

            // ToList copies the entries, so items added to ProductTypes later do not appear in the
            // filtered lists.
            FilteredProductTypes = ProductTypes.ToList();
            FilteredATypes = ProductTypes.Where(x => x.ParentId == 2)?.ToList();
        }
        private List<LstItmDTO> FilteredProductTypes { get; set; }
        private List<LstItmDTO> FilteredATypes { get; set; }


        /// <summary>
        /// The fixed-container CSS class is set only while the dialog is open; OnVariantEditorClose
        /// removes it and drops EditingVariant so the next open starts from scratch.
        /// </summary>
        void OnVariantEditorOpen()
        {
            VariantEditor.CssClass = "dialog-cont-fixed";
        }



        void OnVariantEditorClose()
        {
            VariantEditor.CssClass = null;

            EditingVariant = null;
        }


        /// <summary>
        /// An existing variant becomes EditingVariant as given. With null, a new variant is built
        /// from the first selected attribute and gets one entry per loaded attribute, not just per
        /// selected one. With null and nothing selected, EditingVariant keeps whatever value it
        /// already had, which is null after a close, and the dialog opens anyway.
        /// </summary>
        async Task OpenVariantEditor(ProductVariant? variant)
        {
            HasPricegroup = true;

            if (variant != null)
            {
                EditingVariant = variant;
            }
            else
            {
                SelectedVariantId = null;

                if (SelectedAttributesList.Count > 0)
                {
                    EditingVariant = new ProductVariant(SelectedAttributesList[0].Id);

                    foreach (var attribute in Attributes)
                    {
                        EditingVariant.Attributes.Add(new ProductVariantsDto(attribute.Id)
                        {
                            ParentAttributeName = attribute.DisplayName,
                        });
                    }
                }
            }

            if (EditingVariant != null)
            {
                // A price group not found in PriceGroups resets the variant to 0 and sets
                // HasPricegroup false; for example, if PriceGroups holds only Id 3, a variant with
                // PriceGroupId 5 opens with 0.
                var priceGroup = PriceGroups.FirstOrDefault(x => x.Id == EditingVariant.PriceGroupId);

                if (priceGroup == null)
                {
                    EditingVariant.PriceGroupId = 0;
                    HasPricegroup = false;
                }
            }

            await VariantEditor.ShowAsync();
        }

        void DeleteVariant(ProductVariant variant)
        {
            if (ProductVariants.Contains(variant))
            {
                ProductVariants.Remove(variant);
            }
        }

        /// <summary>
        /// index must be the attribute's position in Attributes, and an attribute without a
        /// VariantsByIdsList is ignored. When the chosen item exists and has a name, the variant is
        /// named "attribute - item", e.g. "Size - Large"; the description is rebuilt whether or not
        /// the name changed. EditingVariant must be set before this runs.
        /// </summary>
        void OnVariantSelectItemIdChanged(short _, short attributesItemId, int index)
        {
            if (Attributes[index].VariantsByIdsList == null)
            {
                return;
            }

            var attributeName = Attributes[index].DisplayName;
            var item = Attributes[index].VariantsByIdsList.Find(item => item.Id == attributesItemId);

            if (item != null)
            {
                var attributeItemName = item.DisplayName;

                if (attributeItemName.Length > 0)
                {
                    EditingVariant.VariantName = $"{attributeName} - {attributeItemName}";
                }
            }
            MakeAttributesDescription(EditingVariant);
        }

        ProductVariant? EditingVariant { get; set; }



        private bool OpenScanner { get; set; }



        /// <summary>
        /// The scanned code goes to the variant being edited, if any; the scanner closes either
        /// way.
        /// </summary>
        void OnScannedBarcode(string barcode)
        {
            if (EditingVariant != null)
            {
                EditingVariant.Barcode = barcode;
            }
            OpenScanner = false;
        }


        void OnCloseScanner()
        {
            OpenScanner = false;
        }


        void OpenBarcodeScanner()
        {
            OpenScanner = true;
        }




        /// <summary>
        /// A non-blank Barcode is sent through the mediator as the pattern for a new barcode and
        /// replaced by the result; a blank one only shows a warning and moves focus to the
        /// "CreateBarcode" element. EditingVariant must be set.
        /// </summary>
        private async Task CreateVariantBarcode()
        {
            if (!string.IsNullOrWhiteSpace(EditingVariant.Barcode))
            {
                var sendObject = new GenBarcodeCommand
                {
                    BarcodePattern = EditingVariant.Barcode,
                    ToScan = false,
                    ConsultForProductCode = true,
                    UsePrefix = false
                };

                var command = new GetNewBarcodeQuery { Data = sendObject };

                var result = await MediatorHandler.Send(command);

                // The loop body returns on its first pass, so on any error it shows one toast,
                // waits 2.5 seconds, refocuses and leaves the barcode unchanged.
                while (result.StsResponses.Errors.Count > 0)
                {
                    ShowToast(DesignUtilities.ToastType.Error, "New Barcode generation error", "Error");
                    await Task.Delay(2500);
                    await SetFocusOnElementAsync("CreateBarcode");
                    return;
                }

                EditingVariant.Barcode = result.BarcodeResult;
                StateHasChanged();
                StateHasChanged();
                StateHasChanged();
            }
            else
            {
                ShowToast(DesignUtilities.ToastType.Warning, PDictionary["Barcodes with less than 4 digits will be auto generated"], PDictionary["New Barcode"]);
                await SetFocusOnElementAsync("CreateBarcode");
            }
        }


        /// <summary>
        /// Needs at least one selected attribute; otherwise only the tooltip opens. Before opening
        /// the editor it rewrites existing variants: a price group missing from PriceGroups becomes
        /// -1 with HasPricegroup false, and an attribute value absent from its VariantByIDList
        /// becomes 0. The price-group check sits inside the per-attribute loop, so a variant with
        /// no attributes is not checked.
        /// </summary>
        void NewVariant()
        {
            if (SelectedAttributesList.Count != 0)
            {
                VariantsTooltip.Close();

                Parallel.ForEach(ProductVariants, value =>
                {
                    value.Attributes.ForEach(i =>
                    {
                        var priceGroup = PriceGroups.FirstOrDefault(x => x.Id == value.PriceGroupId);
                        if (priceGroup == null)
                        {
                            value.PriceGroupId = -1;
                            HasPricegroup = false;
                        }
                        if (i.VariantByIDList != null)
                        {
                            var found = i.VariantByIDList.Any(x => x.Id == i.AttributesVariantId);

                            if (found == false)
                            {
                                i.AttributesVariantId = 0;
                            }
                        }
                    });
                });

                // Started without awaiting, so NewVariant returns before the dialog is shown.
                OpenVariantEditor(null);
            }
            else
            {
                VariantsTooltip.Open(VariantsTooltip.Element.QuerySelector("#Variantsdiv"));
            }
        }


        /// <summary>
        /// Opens the editor on the result of variant.Clone() rather than on the list item, again
        /// without awaiting.
        /// </summary>
        void EditVariant(ProductVariant variant)
        {
            OpenVariantEditor(variant.Clone());
        }
    }
}
