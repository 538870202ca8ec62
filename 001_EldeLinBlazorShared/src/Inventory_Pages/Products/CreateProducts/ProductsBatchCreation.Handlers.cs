/*
 * Handles the batch product screen: the grid's begin-action events, the variant dialog's save, and
 * a template showing one variant row. Saving a product or a variant checks required fields first,
 * then, for a non-blank reference, opens ProductRefModal and stops. Only a call made while
 * IgnoreRefValidation is set goes past that step, and a completed save or a cancel clears the
 * flag. A plain product is sent to ProductsService as a master holding only that product. Supplier
 * references come from the page's SupplierId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class ProductsBatchCreation
    {
        /// <summary>
        /// Reference-capture callback that keeps the rendered combo box in CategorySearch; the cast
        /// requires an SfComboBox&lt;int, SearchCategories&gt;.
        /// </summary>
        private void CaptureCategoryComboBox(object value)
        {
            CategorySearch = (SfComboBox<int, SearchCategories>)value;
        }

        /// <summary>
        /// One variant row of a master being edited: its name, reference, first barcode and the
        /// chosen attribute values.
        /// </summary>
        private RenderFragment VariantRowTemplate(object context) => builder =>
        {
            // Any context that is not a BatchProductVM renders as an empty variant instead of
            // failing.
            var variant = context as BatchProductVM ?? new BatchProductVM();
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "master-grid");
            builder.OpenComponent<GridItem>(2);
            builder.AddAttribute(3, "Name", TranslateTxt("Product Name"));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(item => item.AddContent(0, variant.ProductName)));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(5);
            builder.AddAttribute(6, "Name", TranslateTxt("Reference"));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(item => item.AddContent(0, variant.ProductReference)));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(8);
            builder.AddAttribute(9, "Name", TranslateTxt("Barcode"));
            // Shows the first unit's barcode; no units, or a unit without a barcode, shows empty
            // text.
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(item => item.AddContent(0, variant.ProductUnits?.FirstOrDefault()?.Barcode ?? string.Empty)));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(11);
            builder.AddAttribute(12, "Name", TranslateTxt("Attributes"));
            // Attribute names are joined with " / ", so Red and XL give "Red / XL"; a null list
            // shows nothing.
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(item => item.AddContent(0, string.Join(" / ", (variant.ProductAttributeVariants ?? new List<ProductVariantsDto>()).Select(a => a.AttributeName)))));
            builder.CloseComponent();
            builder.CloseElement();
        };

        /// <summary>
        /// The supplier chosen on the page gets the product's reference as its main reference.
        /// </summary>
        private List<SupplierReferenceDto> SupplierReferences(string reference)
        {
            // With no supplier chosen the product gets no supplier references. Otherwise it gets
            // exactly one, marked main, holding the given reference even when that is blank.
            if (SupplierId == null)
            {
                return new List<SupplierReferenceDto>();
            }
            return new List<SupplierReferenceDto>() { new SupplierReferenceDto() { SupplierId = SupplierId, ProductReference = reference, IsMain = true } };
        }

        /// <summary>
        /// Saves the variant of the edit dialog into the master being edited, once every attribute
        /// has a value and the combination is new.
        /// </summary>
        public async Task SaveVariant()
        {
            // Stops when the name is blank, when any attribute still has AttributesVariantId 0 (no
            // value chosen), or when SupplierPolicy is on and the reference is blank.
            // VaraintTooltip is opened instead of saving.
            if (string.IsNullOrWhiteSpace(EditingVariant.ProductName) || EditingVariant.ProductAttributeVariants.Any(a => a.AttributesVariantId == 0) || (SupplierPolicy && string.IsNullOrWhiteSpace(EditingVariant.ProductReference)))
            {
                await VaraintTooltip.OpenAsync();
                return;
            }
            // A duplicate combination is refused with a warning, and the dialog stays open.
            if (DuplicateVariant(EditingVariant.ProductAttributeVariants))
            {
                ToastService.ShowWarning(TranslateTxt("Variant already exists"));
                return;
            }
            // A reference is first shown against the products already holding it; saving from
            // that modal comes back here with IgnoreRefValidation set.
            if (!string.IsNullOrWhiteSpace(EditingVariant.ProductReference) && !IgnoreRefValidation)
            {
                ProductReference = EditingVariant.ProductReference;
                await ProductRefModal.Open(ProductReference);
                return;
            }
            // Supplier references are built only after validation, from the reference as finally
            // saved.
            EditingVariant.ProductSupplierReferences = SupplierReferences(EditingVariant.ProductReference);
            // The variant is appended to the grid's own list only when DataSource is a
            // List<BatchProductVM>; the Refresh below then shows it.
            if (VariantsGrid.DataSource is List<BatchProductVM> products)
            {
                products.Add(EditingVariant);
            }
            // The combination is kept as its list of chosen value ids, for example [4, 9] for two
            // attributes.
            ExistingVariants.Add(EditingVariant.ProductAttributeVariants.Select(a => a.AttributesVariantId).ToList());
            // Cleared so the next variant's reference is checked again.
            IgnoreRefValidation = false;
            ShowEditVariantDialog = false;
            await VaraintTooltip.CloseAsync();
            await VariantsGrid.Refresh();
            StateHasChanged();
        }

        public async Task ProductBeginHandler(ActionEventArgs<BatchProductVM> args)
        {
            try
            {
                //add
                if (args.RequestType.Equals(Action.Add))
                {
                    // The new product starts with its category's base unit at pack size 1.
                    Units = (await UOMService.GetUnitsByCategory(UnitCategory)).ToList();
                    // First throws when the category has no unit with UnitTypeId 1, and the catch
                    // below then cancels the add.
                    var cBaseUnit = Units.First(u => u.UnitTypeId == 1);
                    // Row ids are one above the current maximum, so ids 3 and 7 give 8. An empty
                    // list gives 0 + 1 = 1 through DefaultIfEmpty.
                    args.Data.Id = ProductsList.Select(p => p.Id).DefaultIfEmpty().Max() + 1;
                    args.Data.BaseUnitId = 1;
                    // Unit row Id 1 is the row that BaseUnitId points to.
                    args.Data.ProductUnits = new List<BatchProductUnitVm>() { new BatchProductUnitVm() { Id = 1, UnitOfMeasureId = cBaseUnit.Id, UoMName = cBaseUnit.UnitName, PackUnits = 1, AllowChanging = false } };
                    args.Data.ProductAttributeVariants = new List<ProductVariantsDto>();
                    // Stays disabled until the row is saved or cancelled.
                    DisableAddButton = true;
                }

                //save
                if (args.RequestType.Equals(Action.Save))
                {
                    // Cancel is set first, so every early return, and any exception, leaves the
                    // grid's save undone. It is cleared only after the service has answered.
                    args.Cancel = true;
                    if (args.Data.CategoryId == 0 || string.IsNullOrWhiteSpace(args.Data.ProductName) || (SupplierPolicy && string.IsNullOrWhiteSpace(args.Data.ProductReference)))
                    {
                        ToastService.ShowWarning(TranslateTxt("All Fileds With (*) are Required"));
                        return;
                    }
                    if (!string.IsNullOrWhiteSpace(args.Data.ProductReference) && !IgnoreRefValidation)
                    {
                        ProductReference = args.Data.ProductReference;
                        await ProductRefModal.Open(ProductReference);
                        return;
                    }
                    args.Data.ProductSupplierReferences = SupplierReferences(args.Data.ProductReference);
                    // A plain product is saved as a master of its own without variants.
                    var master = new BatchProductMasterVM()
                    {
                        Id = args.Data.ProductMasterId,
                        CategoryId = args.Data.CategoryId,
                        CategoryName = args.Data.CategoryName,
                        BrandId = args.Data.BrandId,
                        BrandName = args.Data.BrandName,
                        ProductTitle = args.Data.ProductName,
                        UnitCategoryId = UnitCategory,
                        HasVariants = false,
                        Products = new List<BatchProductVM>() { args.Data },
                    };
                    // A master Id of 0 means it is not stored yet, so it is created; otherwise the
                    // existing master is updated.
                    var response = master.Id == 0 ? await ProductsService.VariantsBatchCreation(master) : await ProductsService.VariantsBatchUpdate(master);
                    // The returned id is written into the row, so a later save of the same row
                    // takes the update path.
                    args.Data.ProductMasterId = response.Id;
                    args.Cancel = false;
                    ToastService.ShowSuccess(master.Id == 0 ? "Product Created" : "Product Updated");
                    DisableAddButton = false;
                    IgnoreRefValidation = false;
                }

                //cancel
                if (args.RequestType.Equals(Action.Cancel))
                {
                    // Cancelling the edit re-enables adding and drops any reference confirmation.
                    DisableAddButton = false;
                    IgnoreRefValidation = false;
                }

                //delete
                if (args.RequestType.Equals(Action.Delete))
                {
                    // Removal happens once the dialog is confirmed in ConfirmDelete.
                    args.Cancel = true;
                    // DeletedMaster keeps the master id for the confirmation step, and the message
                    // names the product.
                    DeletedMaster = args.Data.ProductMasterId;
                    DeleteMessage = TranslateTxt("are you sure you want to delete") + " " + args.Data.ProductName;
                    DeleteConfirm.Show();
                }
            }
            catch (Exception)
            {
                // Any failure, including one from the unit or product services, cancels the grid
                // action without a message.
                args.Cancel = true;
            }
        }
    }
}
