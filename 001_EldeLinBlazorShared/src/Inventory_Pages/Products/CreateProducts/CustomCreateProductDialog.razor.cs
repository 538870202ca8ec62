/*
 * Drives a product-creation dialog. OpenDialog first runs DataSetup, which loads the translation
 * dictionary, policy flags, price groups, product types, manufacturers, unit categories and units.
 * It then seeds a blank product with the first unit category and a single base-unit row.
 * OpenDialogFromTransactions presets supplier-reference flags before calling OpenDialog.
 * CreateDuplicate copies title, category, units and variant attributes from an existing product.
 * Unit rows in ProductUnits are added, edited and removed by their Id, saving passes through
 * OpenConfirmationDialog and OnConfirm, and CancelProductCreation resets the shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using Newtonsoft.Json;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using BlazorInputFile;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.ComponentModel.DataAnnotations;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Authorization;
using System.Security.Claims;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Inputs;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns.Internal;
using System.Linq.Expressions;
using System.Dynamic;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class CreateProductDialog
    {

        [Inject]
        public IDictionaryService Dictionary { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IToastService ToastService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IUnitsOfMeasureService UOMService { get; set; }
        [Inject]
        public IProductsService ProductsService { get; set; }
        [Inject]
        public IMastersService MastersService { get; set; } = null!;
        [Inject]
        public IProductAttributesService AttributesService { get; set; }
        [Inject]
        public IPolicySetupService policyService { get; set; }
        [Inject]
        public IPriceGroupService PriceGroupService { get; set; }
        [Parameter]
        public bool DialogOpened { get; set; } = false;
        [Parameter]
        public EventCallback<string> ProductAddedSku { get; set; }

        [Parameter]
        public bool ForceReloadAfterSave { get; set; }

        /// <summary>
        /// Looks Txt up in PDictionary, which DataSetup fills from dictionary 38, so translations
        /// depend on DataSetup having run.
        /// </summary>
        public string TranslateTxt(string Txt) => DictionaryExtension.GetValueOrDefault(PDictionary, Txt);

        /// <summary>
        /// Set to true by OpenDialog and CreateDuplicate only after all lookup data has been
        /// loaded.
        /// </summary>
        public bool DictionaryInitialized { get; set; } = false;
        /// <summary>
        /// Filled by DataSetup from a policy, like CategorySelectionPolicy and AllowPriceEdit.
        /// </summary>
        public bool AllowAddVaraints { get; set; }
        public bool CategorySelectionPolicy { get; set; }
        public DateTime? ExpiryDate { get; set; }


        /// <summary>
        /// EnableProductNameEditing and AddProductRef are set by OpenDialogFromTransactions;
        /// CancelProductCreation clears AddProductRef but not EnableProductNameEditing.
        /// </summary>
        public bool EnableProductNameEditing { get; set; }
        public bool AddProductRef { get; set; }
        public bool HasPricegroup { get; set; }
        public bool AllowPriceEdit { get; set; }
        /// <summary>
        /// Set by OpenConfirmationDialog and cleared by OnConfirm(false).
        /// </summary>
        public bool ShowSaveConfirmation { get; set; }


        #region MainScreen
        public SfDropDownList<byte, UnitCategoryDto> UnitOfMeasureCategory { get; set; }
        public SfDropDownList<short?, ManufacturersDto> Manufacturer { get; set; }
        /// <summary>
        /// DataSetup must finish first, because the new product's UnitCategoryId and base unit come
        /// from UOMCategorylist and UnitsList. For example, if the first category has Id 3 and a
        /// unit with UnitCategoryId 3 and UnitTypeId 1 exists, ProductUnits becomes one row: Id 1,
        /// that unit, PackUnits 1, AllowChanging false. With no categories, UnitCategoryId is 0.
        /// </summary>
        public async Task OpenDialog()
        {
            try
            {
                await DataSetup();
                CreatedProduct = new ProductDetailDto
                {
                    ProductTypeId = 1,
                    UnitCategoryId = UOMCategorylist?.FirstOrDefault()?.Id ?? 0,
                    ManufacturerId = 0,
                    HasVariants = false,
                    Products = new List<NewProductDto>()
                };
                // When no base unit matches, ProductUnits keeps whatever it held before.
                var binUnit = UnitsList?.FirstOrDefault(u => (u.UnitCategoryId == CreatedProduct.UnitCategoryId) && (u.UnitTypeId == 1));
                if (binUnit != null)
                {
                    ProductUnits = new List<ProductUnitsDto>()
                    {
                        new ProductUnitsDto
                        {
                            Id = 1,
                            UnitOfMeasureId = binUnit.Id,
                            PackUnits = 1,
                            AllowChanging = false
                        }
                    };
                }
                // The two custom CSS classes are set only for Arabic and are never cleared in this
                // code.
                if (_languageHelper.LangCode == "ar")
                {
                    cssclass1 = "e-custom";
                    cssclass2 = "e-custom2";
                }

                DictionaryInitialized = true;
                // DialogOpened is set only after every load succeeds, so a failure leaves the
                // dialog closed.
                DialogOpened = true;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Errors from loading or seeding are reported through ProcessError with the
                // current RTL setting instead of being rethrown.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Awaits each service call in turn and rethrows any failure, so the caller decides how
        /// errors are handled.
        /// </summary>
        public async Task DataSetup()
        {

            try
            {
                PDictionary = await Dictionary.GetDictionary(38);
                AllowAddVaraints = (await policyService.getSinglePolicy(PolicyIdEnum.ALLOW_ADDING_INVENTORY_VARIANTS)).PolicyValue;
                CategorySelectionPolicy = (await policyService.getSinglePolicy(PolicyIdEnum.AUTO_ASSIGN_SIMILLER_PRODUCTS_CATEGORY)).PolicyValue;
                AllowPriceEdit = (await policyService.getSinglePolicy(PolicyIdEnum.SHOW_PRICES_EDIT)).PolicyValue;


                ProductPriceGroups = await PriceGroupService.GetPriceGroupByLocation();
                // Any non-null result counts as having price groups, even an empty collection.
                if (ProductPriceGroups == null)
                    HasPricegroup = false;
                else
                    HasPricegroup = true;


                var types = await MastersService.GetProductTypes();
                // Only product types flagged CreateDirectly can be chosen in this dialog.
                ProductTypes = types.Where(t => t.CreateDirectly == true).ToList();


                Manufacturerlist = (await ProductsService.GetManufacturers()).ToList();
                UOMCategorylist = (await UOMService.GetCategories()).ToList();
                UnitsList = (await UOMService.GetUnits()).ToList();

            }
            catch (Exception)
            {
                throw;
            }


        }
        #endregion
        /// <summary>
        /// A supplier id is applied only for non-customer callers. It locks the supplier and turns
        /// on the supplier-reference section. NavigateToDetailsPage is always cleared before the
        /// dialog opens.
        /// </summary>
        public async Task OpenDialogFromTransactions(int? supplierId = null, bool IsCustomer = false)
        {
            if (supplierId != null && !IsCustomer)
            {
                AddProductRef = true;
                AllowSupplierChange = false;
                // ProductSupplierReference must be non-null here; CancelProductCreation replaces
                // it with a new instance for the next opening.
                ProductSupplierReference.SupplierId = supplierId;
            }
            EnableProductNameEditing = true;
            NavigateToDetailsPage = false;
            await OpenDialog();
        }

        /// <summary>
        /// Unlike OpenDialog, this method has no try/catch, so exceptions reach the caller. Only
        /// product types 1 and 5 are copied. For any other type, CreatedProduct is left untouched,
        /// but the dialog still opens.
        /// </summary>
        public async Task CreateDuplicate(int ProductMasterId)
        {
            await DataSetup();
            var Product = await ProductsService.GetProductsDetails(ProductMasterId);
            if (Product.ProductTypeId == 1 || Product.ProductTypeId == 5)
            {
                // ManufacturerId is reset to 0 instead of being copied from the source product.
                CreatedProduct = new ProductDetailDto
                {
                    ProductTypeId = Product.ProductTypeId,
                    UnitCategoryId = Product.UnitCategoryId,
                    CategoryId = Product.CategoryId,
                    ProductTitle = Product.ProductTitle,
                    ProductTitle2 = Product.ProductTitle2,
                    Expires = Product.Expires,
                    ManufacturerId = 0,
                    HasVariants = Product.HasVariants,
                    Products = new List<NewProductDto>()
                };

                if (Product.Products != null && Product.Products.Any())
                {
                    var singleProduct = Product.Products.First();
                    if (singleProduct.ProductUnits != null && singleProduct.ProductUnits.Any())
                    {
                        // The unit with PackUnits 1 becomes the base row with Id 1. Every other
                        // unit gets Id = current count + 1. With an empty list and source packs 1,
                        // 12 and 24, the Ids come out as 1, 2 and 3.
                        var BinUnit = singleProduct.ProductUnits.First(u => u.PackUnits == 1);
                        var newbinUnit = new ProductUnitsDto()
                        {
                            Id = 1,
                            UnitOfMeasureId = BinUnit.UnitOfMeasureId,
                            PackUnits = BinUnit.PackUnits,
                            AllowChanging = BinUnit.AllowChanging
                        };
                        ProductUnits.Add(newbinUnit);
                        foreach (var Unit in singleProduct.ProductUnits.Where(u => u.PackUnits != 1))
                        {
                            newbinUnit = new ProductUnitsDto()
                            {
                                Id = ProductUnits.Count() + 1,
                                UnitOfMeasureId = Unit.UnitOfMeasureId,
                                PackUnits = Unit.PackUnits,
                                AllowChanging = Unit.AllowChanging
                            };
                            ProductUnits.Add(newbinUnit);
                        }
                    }
                    // The attribute list comes from the first product's variants. Each product in
                    // the source becomes one ProductVariant, numbered from the current
                    // ProductVariants count.
                    if (Product.HasVariants && singleProduct.ProductAttributeVariants != null)
                    {
                        SelectedAttributesList = singleProduct.ProductAttributeVariants.Select(v => new ProductAttributeDto
                        {
                            Id = v.AttributeId,
                            AttributeName = v.ParentAttributeName,
                            DisplayName = v.ParentAttributeName
                        }).ToList();
                        // AttributesIds mirrors SelectedAttributesList as an array of Ids.
                        AttributesIds = SelectedAttributesList.Select(a => a.Id).ToArray();
                        foreach (var variant in Product.Products)
                        {
                            var newVariant = new ProductVariant
                            {
                                Id = (short)(ProductVariants.Count() + 1),
                                Attributes = variant.ProductAttributeVariants.Select(v => new ProductVariantsDto
                                {
                                    AttributesVariantId = v.AttributesVariantId,
                                    AttributeName = v.AttributeName,
                                    AttributeId = v.AttributeId,
                                    ParentAttributeName = v.ParentAttributeName
                                }).ToList()
                            };
                            ProductVariants.Add(newVariant);
                        }
                    }
                }
            }
            if (_languageHelper.LangCode == "ar")
            {
                cssclass1 = "e-custom";
                cssclass2 = "e-custom2";
            }
            DictionaryInitialized = true;
            DialogOpened = true;
            StateHasChanged();
        }
        /// <summary>
        /// Clears the supplier reference, units, attributes and variants so the next opening starts
        /// fresh. It also disposes the category selection component and the category combo box.
        /// </summary>
        public void CancelProductCreation()
        {
            ErrorMessage = string.Empty;
            DialogOpened = false;
            AddProductRef = false;
            ProductSupplierReference = new SupplierReferenceDto();
            ProductUnits = new List<ProductUnitsDto>();
            ShowVariantEditDialog = false;
            SelectedAttributesList = new List<ProductAttributeDto>();
            ProductVariants = new List<ProductVariant>();
            categorySelectionComp.Dispose();
            CategoryComboBox.Dispose();
        }
        #region unit Actions
        /// <summary>
        /// Blocks adding a row while any existing row has no unit selected or has a pack of 0 or
        /// less. The new Id is the highest existing Id plus 1, and 1 when the list is empty. For
        /// example, Ids 1, 2 and 5 give 6, which avoids duplicates after DeleteUnit leaves gaps.
        /// </summary>
        public void AddUnit()
        {
            if (ProductUnits.Any(u => (u.UnitOfMeasureId == 0 || u.PackUnits <= 0)))
            {
                ToastService.ShowWarning("Each product Unit must have a unit selected and a packing greater than 0", null);

                return;
            }
            var unit = new ProductUnitsDto()
            {
                Id = ProductUnits.Select(u => u.Id).DefaultIfEmpty(0).Max() + 1,
                UnitOfMeasureId = 0,
                PackUnits = 0,
                AllowChanging = true
            };
            ProductUnits.Add(unit);
        }
        /// <summary>
        /// A selected value of 0 changes nothing. Otherwise the unit's name, AllowChanging flag and
        /// UnitRatio are copied onto the row with the given Id. PackUnits takes the unit's ratio.
        /// </summary>
        public void ProductUnitchanged(ChangeEventArgs<byte, UnitOfMeasureDto> args, int unitId)
        {
            if (args.Value != 0)
            {
                var unit = ProductUnits.First(u => u.Id == unitId);
                unit.UoMName = args.ItemData.UnitName;
                unit.AllowChanging = args.ItemData.AllowChanging;
                unit.PackUnits = args.ItemData.UnitRatio;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Changing the unit category discards all unit rows and rebuilds a single base row. It
        /// uses the category's UnitTypeId 1 unit, or a default-constructed UnitOfMeasureDto when
        /// none exists.
        /// </summary>
        public void UOMChange(ChangeEventArgs<byte, UnitCategoryDto> args)
        {
            var BinUnit = UnitsList?.FirstOrDefault(u => (u.UnitCategoryId == args.Value) && (u.UnitTypeId == 1)) ?? new UnitOfMeasureDto();
            ProductUnits = new List<ProductUnitsDto>()
            {
                new ProductUnitsDto
                {
                    Id = 1,
                    UnitOfMeasureId = BinUnit.Id,
                    PackUnits = 1,
                    AllowChanging = false
                }
            };
            StateHasChanged();
        }
        /// <summary>
        /// Remaining rows keep their Ids. No renumbering happens, which is why AddUnit takes the
        /// maximum Id instead of the count.
        /// </summary>
        public void DeleteUnit(int Id)
        {
            ProductUnits.RemoveAll(u => u.Id == Id);
            StateHasChanged();


        }


        #endregion
        public bool PreventSave { get; set; } = false;
        /// <summary>
        /// PreventSave reflects only the most recent key. Enter sets it, and any other key clears
        /// it.
        /// </summary>
        public void DisableSaveOnEnter(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                PreventSave = true;
            }
            else
            {
                PreventSave = false;
            }

        }
        public void OpenConfirmationDialog()
        {
            ShowSaveConfirmation = true;
        }
        /// <summary>
        /// True runs CreateProduct. False only hides the confirmation. The save path leaves
        /// ShowSaveConfirmation unchanged here.
        /// </summary>
        public async Task OnConfirm(bool save)
        {

            if (save)
            {
                await CreateProduct();
            }
            else
            {
                ShowSaveConfirmation = false;
            }

        }
    }
}
