/*
 * Validates and saves a new product from the create dialog, either as one product or as one
 * product per variant, and manages the dialog's variant list and attribute picks.
 * ProductSaveValidations runs the form, unit, barcode, supplier-reference and variant-count checks
 * in that order, stopping at the first failure with a message or tooltip, then calls
 * CreateProduct. When the supplier reference text is already used under another supplier, the save
 * pauses on a modal and resumes through OnSaveProductReference. CreateProduct fills
 * CreatedProduct.Products, sends it to the products service, replaces CreatedProduct with the
 * result, closes the dialog and may navigate or report the SKU. The variant methods keep
 * ProductVariant Ids numbered from 1 without gaps and reject repeated attribute combinations.
 */
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Inputs;
using Syncfusion.PdfExport;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class CreateProductDialog : ComponentBase
    {
        #region Validations and Saving        
        public async Task ProductSaveValidations()
        {
            // PreventSave works as a one-shot skip: when set, this call clears it and saves
            // nothing, so the next call runs the checks normally.
            if (PreventSave)
            {
                PreventSave = false;
                return;
            }
            // Form Validation
            if (string.IsNullOrEmpty(CreatedProduct.ProductTitle) || CreatedProduct.UnitCategoryId == 0 || CreatedProduct.CategoryId == 0 || (CreatedProduct.Expires && !CreatedProduct.ExpiryDate.HasValue))
            {
                // Reached when the title is empty, either id is 0, or Expires is set without an
                // ExpiryDate; the message text is looked up through PDictionary.
                this.ErrorMessage = PDictionary["All Fields With (*) Are Required"];
                return;
            }
            // Validate Units
            if (ProductUnits.Any(u => u.UnitOfMeasureId == 0 || u.PackUnits <= 0))
            {
                // Every unit row needs a measure chosen and a PackUnits of at least 1; a row
                // packing 0 or a negative number fails here.
                this.UnitsErrorMessage = "Each product Unit must have a unit selected and a packing greater than 0";
                await UnitsTooltip.OpenAsync();
                return;
            }
            // Check Duplicates
            if (ProductUnits.GroupBy(u => u.PackUnits).Where(g => g.Count() > 1).Count() > 0)
            {
                // Units are grouped by PackUnits alone, so two rows both packing 12 fail even when
                // their units of measure differ.
                this.UnitsErrorMessage = "Cannot have two units with the Same Packing";
                await UnitsTooltip.OpenAsync();
                return;
            }
            // Check that all barcodes are unique and not already existing
            if (!CreatedProduct.HasVariants)
            {
                // Barcodes are only looked up here for products without variants; variant barcodes
                // are looked up as each variant is saved in SaveVariant. Lookups run one service
                // call at a time and stop at the first barcode found.
                foreach (var unit in ProductUnits)
                {
                    // Barcodes shorter than 4 characters after trimming skip the lookup;
                    // CreateProduct applies a similar 4-character limit when attaching barcodes.
                    if (unit.Barcode.Trim().Length >= 4)
                    {
                        var BarcodeCheck = await ProductsService.CheckBarcode(unit.Barcode.Trim());
                        // A non-null result means the barcode is already on record.
                        if (BarcodeCheck != null)
                        {
                            this.UnitsErrorMessage = $"[{unit.Barcode.Trim()}] {PDictionary["Barcode Already Exists"]}";
                            await UnitsTooltip.OpenAsync();
                            return;
                        }
                    }
                }
            }
            // Save product ref if enabled
            if (AddProductRef)
            {
                // The reference needs a supplier and non-blank text; CompanyId is not checked.
                if (ProductSupplierReference.SupplierId == null || ProductSupplierReference.ProductReference == null || ProductSupplierReference.ProductReference.Trim().Length == 0)
                {
                    this.ErrorMessage = this.PDictionary["All Fields With (*) Are Required"];
                    return;
                }
                else
                {

                    // Check if supplier Product ref already exists
                    this.ErrorMessage = string.Empty;
                    // Looks up every stored reference with this text, whatever its supplier.
                    List<ProductSupplierReferenceDto> SupplierProductRef = (await this.ProductsService.GetSupplierReferenceByRef(ProductSupplierReference.ProductReference)).ToList();
                    if (SupplierProductRef.Count > 0)
                    {
                        // A match under the same supplier is a true duplicate; a match under
                        // another supplier only means the text is shared.
                        var PurchaseOrderReference = SupplierProductRef.FirstOrDefault(r => r.SupplierId == ProductSupplierReference.SupplierId);
                        var ExistingReference = SupplierProductRef.FirstOrDefault();
                        if (PurchaseOrderReference != null)
                        {
                            // Show Validation That the ref Has Already Been added
                            await this.RefTooltip.OpenAsync();
                            // Clearing the reference makes the user enter a new one before saving
                            // again.
                            ProductSupplierReference.ProductReference = string.Empty;
                            // Wait for the user to change the ref of supplier
                        }
                        else if (ExistingReference != null)
                        {
                            // Show modal that will ask if the 
                            // the user want to use the reference name and add the thing to the product as well
                            await this.ShowProductRefModal();
                        }
                        // Any existing match ends this call without saving; in the shared-text
                        // case the save goes on only if the modal reports saved to
                        // OnSaveProductReference.
                        return;
                    }
                    else
                    {
                        // No match: a duplicate tooltip left from an earlier attempt is closed and
                        // the save goes on.
                        await this.RefTooltip.CloseAsync();
                    }
                }
            }
            // Checked last, so a variant product with fewer than two variants fails only after
            // every earlier check has passed.
            if (CreatedProduct.HasVariants && ProductVariants.Count() < 2)
            {
                this.AttributesErrorMessage = this.PDictionary["at least two variants must be added"];
                await AttributesTooltip.OpenAsync();
                return;
            }
            await this.CreateProduct();
        }

        /// <summary>
        /// Builds the products into CreatedProduct.Products and sends them to the service. It can
        /// be entered directly from the reference modal, and then only the checks that ran before
        /// the modal and the variant count check apply.
        /// </summary>
        public async Task CreateProduct()
        {
            // Closes a units tooltip left open by an earlier failed attempt.
            await this.UnitsTooltip.CloseAsync();

            if (this.CreatedProduct.HasVariants)
            {
                await this.VariantsTooltip.CloseAsync();
                // Uppercased once for all variants; with no reference object or text it becomes
                // empty, giving references such as SUPP-REF-1-.
                var UpperCaseRef = ProductSupplierReference?.ProductReference?.ToUpper() ?? string.Empty;
                // index is the zero-based position in ProductVariants, not the variant's Id.
                foreach (var (Variant, index) in ProductVariants.Select((value, i) => (value, i)))
                {
                    // building the new product name with the variants        
                    var Variants = string.Join(" ", Variant.Attributes.Select(v => v.AttributeName).ToArray());
                    // Attribute values go on the side the reading direction needs: with title
                    // Shirt, second title Chemise and values Red L, left-to-right gives "Red L
                    // Shirt" and "Chemise Red L", right-to-left gives "Shirt Red L" and "Red L
                    // Chemise".
                    var ProductName = _languageHelper.IsRTL ? $"{CreatedProduct.ProductTitle} {Variants}" : $"{Variants} {CreatedProduct.ProductTitle}";
                    var ProductName2 = _languageHelper.IsRTL ? $"{Variants} {CreatedProduct.ProductTitle2}" : $"{CreatedProduct.ProductTitle2} {Variants}";

                    List<SupplierReferenceDto> SupplierReferences = new List<SupplierReferenceDto>();
                    List<ProductUnitsDto> Units = new List<ProductUnitsDto>();

                    // Building the variabt product reference
                    var VariantRef = string.Empty;
                    // Example: the second variant (index 1) with reference abc gets
                    // SUPP-REF-2-ABC, so each variant carries its own reference under the same
                    // supplier.
                    VariantRef = $"SUPP-REF-{index + 1}-{UpperCaseRef}";

                    #region Adding Supplier References
                    if (AddProductRef)
                    {
                        // Each variant's reference is marked IsMain for its own product.
                        SupplierReferenceDto VariantSupplierReference = new SupplierReferenceDto()
                        {
                            ProductReference = VariantRef,
                            SupplierId = ProductSupplierReference.SupplierId,
                            CompanyId = ProductSupplierReference.CompanyId,
                            IsMain = true
                        };
                        SupplierReferences.Add(VariantSupplierReference);
                    }

                    #endregion

                    #region Adding Units

                    // New unit objects are built for every variant, so variant products share no
                    // unit, barcode or retail objects with each other or with ProductUnits.
                    foreach (var unit in ProductUnits)
                    {
                        var NewUnit = new ProductUnitsDto()
                        {
                            Id = 0,
                            UnitOfMeasureId = unit.UnitOfMeasureId,
                            PackUnits = unit.PackUnits,
                            AllowChanging = unit.AllowChanging
                        };
                        var NewRetail = unit.price;
                        // Only the unit row whose Id is 1 takes the variant's price and barcode;
                        // other rows keep their own price and get no barcode.
                        if (unit.Id == 1)
                        {
                            // A variant price of 0 or less falls back to unit.price.
                            NewRetail = Variant.Price > 0 ? Variant.Price : unit.price;
                            // Variant barcodes under 4 trimmed characters are not attached; the
                            // untrimmed text is what gets stored.
                            if (Variant.Barcode.Trim().Length >= 4)
                            {
                                // Descriptions are cut to at most 30 characters: a 45-character
                                // title keeps its first 30, a 10-character one stays whole.
                                NewUnit.ProductBarcodes = new List<BarcodeDto>
                                {new BarcodeDto{Barcode= Variant.Barcode, IsSystemGenerated= false, BarcodeTypeId=1
                                ,ShortDescription = CreatedProduct.ProductTitle.Substring(0, Math.Min(30, CreatedProduct.ProductTitle.Length))
                                , ForeignDescription = CreatedProduct.ProductTitle2?.Substring(0, Math.Min(30, CreatedProduct.ProductTitle2.Length)) ?? ""
                                , ExpiryDate = CreatedProduct.ExpiryDate}};
                            }



                        }
                        // No retail row is added when the price is 0 or less or there is no price
                        // group, so such units are sent without a retail price.
                        if (NewRetail > 0 && this.ProductPriceGroups != null)
                        {
                            NewUnit.ProductRetails = new List<RetailDto>
                            {new RetailDto{PriceGroupId= this.ProductPriceGroups.Id, Retail= NewRetail}};
                        }
                        NewUnit.Id = 0;
                        Units.Add(NewUnit);
                    }

                    #endregion

                    #region Adding Variant Product
                    // ProductName2 uses the composed name only when a second title exists;
                    // otherwise the empty or null second title passes through as is.
                    var NewVariantProduct = new NewProductDto()
                    {
                        ProductMasterId = 0,
                        ProductName = ProductName,
                        ProductName2 = CreatedProduct.ProductTitle2.IsNullOrEmpty() ? CreatedProduct.ProductTitle2 : ProductName2,
                        DateCreated = DateTime.Now,
                        DateLastModified = DateTime.Now,
                        CreatedByName = "",
                        UpdatedByName = "",

                        ProductUnits = Units,
                        ProductSupplierReferences = SupplierReferences,

                        ProductAttributeVariants = Variant.Attributes

                    };
                    // Products are appended, so any entries already in CreatedProduct.Products are
                    // sent along with the new ones.
                    if (this.CreatedProduct.Products == null)
                    {
                        this.CreatedProduct.Products = new List<NewProductDto>
                        { NewVariantProduct };
                    }
                    else
                    {
                        this.CreatedProduct.Products.Add(NewVariantProduct);
                    }
                    #endregion


                }

            }
            else
            {
                // The non-variant path edits the ProductUnits rows in place and sends that same
                // list, rather than copying them.
                foreach (var unit in ProductUnits)
                {
                    unit.Id = 0;
                    // Here the length test uses the untrimmed barcode, unlike the trimmed lookups
                    // in ProductSaveValidations.
                    if (!unit.Barcode.IsNullOrEmpty() && unit.Barcode.Length >= 4)
                    {
                        unit.ProductBarcodes = new List<BarcodeDto>
                    {new BarcodeDto{Barcode= unit.Barcode, IsSystemGenerated= false, BarcodeTypeId=1
                    ,ShortDescription = CreatedProduct.ProductTitle.Substring(0, Math.Min(30, CreatedProduct.ProductTitle.Length))
                    , ForeignDescription = CreatedProduct.ProductTitle2?.Substring(0, Math.Min(30, CreatedProduct.ProductTitle2.Length)) ?? ""
                    , ExpiryDate = CreatedProduct.ExpiryDate}};
                    }
                    if (unit.price > 0 && this.ProductPriceGroups != null)
                    {
                        unit.ProductRetails = new List<RetailDto>
                        {new RetailDto{PriceGroupId= this.ProductPriceGroups.Id, Retail= unit.price}};
                    }
                }

                var NormalProduct = new NewProductDto()
                {
                    ProductMasterId = 0,
                    ProductName = CreatedProduct.ProductTitle,
                    ProductName2 = CreatedProduct.ProductTitle2,
                    DateCreated = DateTime.Now,
                    DateLastModified = DateTime.Now,
                    CreatedByName = "",
                    UpdatedByName = "",

                    ProductUnits = ProductUnits,
                    ProductSupplierReferences = new List<SupplierReferenceDto>(),
                    ProductAttributeVariants = new List<ProductVariantsDto>(),


                };
                // The dialog's own reference object is marked main and attached directly, without
                // the per-variant renaming.
                if (this.AddProductRef)
                {
                    ProductSupplierReference.IsMain = true;
                    NormalProduct.ProductSupplierReferences.Add(ProductSupplierReference);
                }

                if (this.CreatedProduct.Products == null)
                {
                    this.CreatedProduct.Products = new List<NewProductDto>
                    { NormalProduct };
                }
                else
                {
                    this.CreatedProduct.Products.Add(NormalProduct);
                }
            }

            // CreatedProduct is replaced by what the service returns, so the Id and Sku read below
            // come from the saved result.
            this.CreatedProduct = await this.ProductsService.NewProduct(CreatedProduct);

            this.ErrorMessage = string.Empty;
            DialogOpened = false;
            // The category selector and combo box are disposed only after the save call has
            // returned and the dialog is closed.
            this.categorySelectionComp.Dispose();
            this.CategoryComboBox.Dispose();
            this.StateHasChanged();
            if (this.NavigateToDetailsPage)
            {
                // The route is RedirectRoute plus the saved Id, for example RedirectRoute/42;
                // ForceReloadAfterSave is passed as NavigateTo's force-load flag.
                this.NavigationManager.NavigateTo($"{this.RedirectRoute}/{this.CreatedProduct.Id}", this.ForceReloadAfterSave);
            }

            if (this.ProductAddedSku.HasDelegate)
            {
                // Reports the first saved product's Sku, or an empty string when there is no
                // product or no Sku; for a variant product that is the first variant.
                await this.ProductAddedSku.InvokeAsync(this.CreatedProduct.Products?.FirstOrDefault()?.Sku ?? string.Empty);

            }
        }

        /// <summary>
        /// Called when the Product Ref modal is dismissed
        /// </summary>
        /// <param name="saved">Determines whether the modal was saved or cancelled</param>
        /// <returns></returns>
        public async Task OnSaveProductReference(bool saved)
        {
            // Accepting resumes the save after the reference checks; the variant count check is
            // repeated because ProductSaveValidations returned before reaching it.
            if (saved)
            {
                // continue the saving functionality
                if (CreatedProduct.HasVariants && ProductVariants.Count() < 2)
                {
                    this.AttributesErrorMessage = this.PDictionary["at least two variants must be added"];
                    await AttributesTooltip.OpenAsync();
                    return;
                }
                await CreateProduct();
            }
            else
            {
                // reset the value of the reference
                ProductSupplierReference.ProductReference = string.Empty;
            }
        }

        /// <summary>
        /// Open the modal that asks if the Product Reference value should be overridden
        /// </summary>
        /// <returns></returns>
        public async Task ShowProductRefModal()
        {
            await this.ProductRefModal.Open(null);
        }
        #endregion

        #region Variants

        /// <summary>
        /// Dialog of the product variants to show/hide
        /// </summary>
        public bool ShowVariantEditDialog { get; set; }
        /// <summary>
        /// Load the attribute variants when the product has variants
        /// </summary>
        public async void OpenVariants(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            // Get All Existing Variants for product (just in case this modal is opened multiple times)
            if (this.CreatedProduct.HasVariants)
            {
                // Nothing is loaded when HasVariants is off, but the component still re-renders
                // below.
                AttributeVariantslist = (await AttributesService.GetAttributeVariants()).ToList();

            }
            this.StateHasChanged();
        }

        public void AttributeSelected(SelectEventArgs<ProductAttributeDto> args)
        {
            // SelectedAttributesList mirrors the multiselect; NewVariant builds one attribute slot
            // for each entry in it.
            this.SelectedAttributesList.Add(args.ItemData);
        }
        public void AttributeRemoved(RemoveEventArgs<ProductAttributeDto> args)
        {
            this.SelectedAttributesList.Remove(args.ItemData);
        }

        /// <summary>
        /// Open the variant dialog with a new variant, and prepare an attribute for each selected attribute
        /// </summary>
        public void NewVariant()
        {
            this.ShowVariantEditDialog = true;
            // The Id is the count plus one, so with three variants the new one is 4; DeleteVariant
            // renumbers so this Id is not already taken.
            this.EditingVariant = new ProductVariant()
            {
                Id = (short)(ProductVariants.Count() + 1),
                Attributes = new List<ProductVariantsDto>()
            };
            // Build up the attributes here
            foreach (var attribute in this.SelectedAttributesList)
            {
                // Each slot carries the attribute id and display name; the chosen value,
                // AttributesVariantId, is left for the user to pick and is checked in SaveVariant.
                var Variant = new ProductVariantsDto()
                {
                    AttributeId = attribute.Id,
                    ParentAttributeName = attribute.DisplayName
                };
                this.EditingVariant.Attributes.Add(Variant);
            }
            this.StateHasChanged();
        }

        /// <summary>
        /// Being async void, callers cannot await this method, and an exception thrown here is not
        /// returned to them.
        /// </summary>
        public async void SaveVariant()
        {
            // Validate no attributes has been left without a value
            if (EditingVariant.Attributes.Any(v => v.AttributesVariantId == 0))
            {
                // Any attribute whose value id is still 0 blocks the save.
                this.VariantsErrorMessage = this.PDictionary["You must select a value for all attributes"];
                await VariantsTooltip.OpenAsync();
                return;
            }
            else if (DuplicateVariant(EditingVariant))
            {
                // A duplicate is another variant with the same set of values, in any order.
                this.VariantsErrorMessage = this.PDictionary["Variant already exists"];
                await VariantsTooltip.OpenAsync();
                return;
            }
            // Check that all barcodes are unique and not already existing
            if (EditingVariant.Barcode.Trim().Length >= 4)
            {
                // Variant barcodes are looked up here, as each variant is saved, rather than at
                // product save.
                var BarcodeCheck = await ProductsService.CheckBarcode(EditingVariant.Barcode.Trim());
                if (BarcodeCheck != null)
                {
                    // Show an Error and prevent the saving of the modal
                    await BarcodeTooltip.OpenAsync();
                    return;
                }
            }
            // An unknown Id means a new variant: it is added and NewVariant starts a blank one at
            // once, so the dialog stays open for the next entry.
            if (!ProductVariants.Any(p => p.Id == EditingVariant.Id))
            {
                ProductVariants.Add(EditingVariant);
                this.NewVariant();
            }
            else
            {
                // A known Id means EditVariant handed the list's own entry to EditingVariant; the
                // dialog then closes.
                var Variant = ProductVariants.First(p => p.Id == EditingVariant.Id);
                Variant = EditingVariant;
                ShowVariantEditDialog = false;
            }
            this.VariantsErrorMessage = string.Empty;
            await VariantsTooltip.CloseAsync();
            this.StateHasChanged();
        }

        public void EditVariant(ProductVariant Variant)
        {
            // Editing works on the entry passed in, so SaveVariant finds its Id already in
            // ProductVariants and takes the edit branch.
            this.EditingVariant = Variant;
            ShowVariantEditDialog = true;
            this.StateHasChanged();
        }
        public void CancelVariantEdit()
        {
            // Only hides the dialog; EditingVariant is left as it was.
            this.ShowVariantEditDialog = false;
            this.StateHasChanged();
        }

        public void DeleteVariant(ProductVariant NewVariant)
        {
            ProductVariants.Remove(NewVariant);
            // Renumbering keeps Ids contiguous from 1: deleting variant 2 of 4 turns 3 and 4 into
            // 2 and 3, so NewVariant's count plus one stays free.
            ProductVariants.Where(p => p.Id > NewVariant.Id).ToList().ForEach(p => p.Id--);
            this.StateHasChanged();
        }

        public bool DuplicateVariant(ProductVariant NewVariant)
        {
            var NewAttributesIds = NewVariant.Attributes.Select(v => v.AttributesVariantId).ToList();
            bool result = false;
            // The variant with the same Id is skipped so an edited variant is not compared with
            // itself.
            foreach (var variant in ProductVariants.Where(p => p.Id != NewVariant.Id).ToList())
            {
                var Attributesid = variant.Attributes.Select(p => p.AttributesVariantId) ?? new List<short>();
                // Values are sorted before comparing, so [5, 2] matches [2, 5]; the loop stops at
                // the first match.
                result = NewAttributesIds.OrderBy(t => t).SequenceEqual(Attributesid.OrderBy(t => t));
                if (result == true) break;
            }
            return result;
        }

        #endregion

        #region Attribute Dialog 
        public void NewProductAttribute()
        {
            ProductAttributeDialog.OpenDialog();
        }
        /// <summary>
        /// Reloads the multiselect's data so a newly saved attribute can be picked; the passed
        /// attribute is not added to SelectedAttributesList here.
        /// </summary>
        public async Task NewAttributeSave(ProductAttributeDto newAttribute)
        {
            // Reload the data and refresh the values
            await AttributesMultiSelect.RefreshDataAsync();
            StateHasChanged();
        }
        #endregion
    }
}
