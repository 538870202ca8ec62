/*
 * Runs a Blazor page that creates products in batches, either as plain products in ProductsGrid or
 * as variant masters in VariantProductsGrid, with HasVariants choosing which grid every action
 * uses. Initialisation loads two policy flags, the unit-of-measure categories, the attribute
 * variants and a translation dictionary, and only then sets renderPage. Add, save, cancel, edit
 * and delete requests pass through the grids' begin-action handlers. These validate the row, call
 * the products service and keep shared state in step, such as AvaliableUnits, ExistingVariants,
 * SelectedAttributesList, DisableAddButton and IgnoreRefValidation. Deleting a variant master
 * takes two steps: the handler records DeletedMaster and shows a confirmation, and ConfirmDelete
 * acts on the answer.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.Services.Contracts;
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.Services.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using ISO3166;
using Newtonsoft.Json;
using PSC.Blazor.Components.BrowserDetect;
using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class ProductsBatchCreation : ComponentBase
    {
        #region Global Variables
        /// <summary>
        /// Looks the text up in PDictionary and returns that dictionary's default value, not the
        /// original text, when there is no entry.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PDictionary.GetValueOrDefault(Txt);
        }

        [Inject]
        public IPolicySetupService policyService { get; set; }
        [Inject]
        public IUnitsOfMeasureService UOMService { get; set; }
        [Inject]
        public IProductsService ProductsService { get; set; }
        [Inject]
        public IProductAttributesService AttributesService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; } = null!;
        [Inject]
        public IDictionaryService? Dictionary { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }

        /// <summary>
        /// Becomes true only after every load in OnInitializedAsync succeeds, and stays false if
        /// any of them throws.
        /// </summary>
        public bool renderPage { get; set; }
        public bool BrandPolicy { get; set; } = false;
        public bool SupplierPolicy { get; set; } = false;
        /// <summary>
        /// Zero means no category has been chosen, and AddProduct refuses to add a row while it is
        /// zero. Editing a variant master copies the master's category back into it.
        /// </summary>
        public byte UnitCategory { get; set; }
        public bool HasVariants { get; set; } = false;
        /// <summary>
        /// Required before adding only when SupplierPolicy is on.
        /// </summary>
        public int? SupplierId { get; set; }
        public EventCallback<int?> SupplierIdChanged { get; set; }
        public SfComboBox<int, SearchCategories>? CategorySearch { get; set; }
        /// <summary>
        /// Set while a variant master is being added or edited, and cleared again when that row is
        /// saved or cancelled.
        /// </summary>
        public bool DisableAddButton { get; set; } = false;

        #endregion

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The policy fetched with id 16 drives SupplierPolicy and the one with id 18
                // drives BrandPolicy. Both are read before the page can render.
                var Policy = await policyService.getSinglePolicy(16);
                SupplierPolicy = Policy.PolicyValue;

                Policy = await policyService.getSinglePolicy(18);
                BrandPolicy = Policy.PolicyValue;

                UoMCategoriesList = (await UOMService.GetCategories()).ToList();
                AttributeVariantslist = (await AttributesService.GetAttributeVariants()).ToList();

                // The dictionary is loaded last, so renderPage turns true only once translations
                // and all lists are in place. Any failure is passed to Error.ProcessError with the
                // current text direction.
                PDictionary = await Dictionary!.GetDictionary(80);
                renderPage = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// AddPermission comes from the caller. The tooltip shows the first check that fails: with
        /// SupplierPolicy on and SupplierId null, the required-fields message appears even when a
        /// category is chosen.
        /// </summary>
        public async void AddProduct(bool AddPermission)
        {
            //check permission
            if (!AddPermission)
            {
                CannotAddTooltipMsg = TranslateTxt("You Do Not Have A Permission to Add Products");
                await AddTooltip.OpenAsync();
                return;
            }
            //check for required fields
            if (UnitCategory == 0 || (SupplierPolicy && SupplierId == null))
            {
                CannotAddTooltipMsg = TranslateTxt("All Fileds With (*) are Required");
                await AddTooltip.OpenAsync();
                return;
            }
            // Closing the tooltip here keeps a message from an earlier failed attempt from staying
            // open after a successful add.
            await AddTooltip.CloseAsync();

            if (!HasVariants)
            {
                await ProductsGrid.AddRecordAsync();
            }
            else
            {
                await VariantProductsGrid.AddRecordAsync();
            }
        }

        #region Products
        /// <summary>
        /// With saved true, IgnoreRefValidation is set before the save is re-run, so the flag is
        /// already in place when that save executes. For variants, the flag is reset on Save or
        /// Cancel. With saved false, only ProductReference is cleared.
        /// </summary>
        public async Task OnSaveProductReference(bool saved)
        {
            try
            {
                if (saved)
                {
                    IgnoreRefValidation = true;
                    if (!HasVariants)
                    {
                        await ProductsGrid.EndEditAsync();
                    }
                    else
                    {
                        await SaveVariant();
                    }
                }
                else
                {
                    ProductReference = string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// DeletedMaster set to 0 means nothing was selected. Plain rows are matched by
        /// ProductMasterId and variant masters by Id, and only the local row of the active grid is
        /// removed after the service call.
        /// </summary>
        public async void ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                if (DeletedMaster != 0)
                {
                    await ProductsService.DeleteProductMaster(DeletedMaster);
                    if (!HasVariants)
                    {
                        var itemToRemove = ProductsList.First(p => p.ProductMasterId == DeletedMaster);
                        ProductsList.Remove(itemToRemove);
                        await ProductsGrid.Refresh();
                    }
                    else
                    {
                        var itemToRemove = VariantProductsList.First(p => p.Id == DeletedMaster);
                        VariantProductsList.Remove(itemToRemove);
                        await VariantProductsGrid.Refresh();
                    }
                    ToastService.ShowSuccess("Deleted !");
                }
                else
                {
                    ToastService.ShowInfo("no product is selected");
                }
            }
            else
            {
                // Declining resets the selection, so a later confirmation cannot delete a master
                // chosen earlier.
                DeletedMaster = 0;
            }
        }

        //command buttons actions
        public async void CommandButtonsActions(char action)
        {
            // The characters s, c, d and e end the edit, close the edit, delete the record and
            // start editing, on whichever grid HasVariants selects. Any other character does
            // nothing. A delete on the variant grid is cancelled and turned into a confirmation
            // request by VariantProductBeginHandler.
            if (!HasVariants)
            {
                switch (action)
                {
                    case 's':
                        await ProductsGrid.EndEditAsync();
                        break;
                    case 'c':
                        await ProductsGrid.CloseEditAsync();
                        break;
                    case 'd':
                        await ProductsGrid.DeleteRecordAsync();
                        break;
                    case 'e':
                        await ProductsGrid.StartEditAsync();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (action)
                {
                    case 's':
                        await VariantProductsGrid.EndEditAsync();
                        break;
                    case 'c':
                        await VariantProductsGrid.CloseEditAsync();
                        break;
                    case 'd':
                        await VariantProductsGrid.DeleteRecordAsync();
                        break;
                    case 'e':
                        await VariantProductsGrid.StartEditAsync();
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region Units

        /// <summary>
        /// Copies the chosen unit's name, AllowChanging flag and ratio into the row being edited.
        /// It then lets both grids render again so the new values show.
        /// </summary>
        public async void UnitChange(UnitOfMeasureDto e, BatchProductUnitVm productUnit)
        {
            productUnit.UoMName = e.UnitName;
            productUnit.AllowChanging = e.AllowChanging;
            productUnit.PackUnits = e.UnitRatio;
            await InvokeAsync(StateHasChanged);
            ProductUnitsGrid.PreventRender(false);
            ProductsGrid.PreventRender(false);
        }

        /// <summary>
        /// AvaliableUnits is rebuilt by ProductUnitBeginHandler on Add and BeginEdit, so an empty
        /// pool means every fixed unit is already used.
        /// </summary>
        public async Task AddUnit()
        {
            //check if there are any more units to add
            if (AvaliableUnits.Count() > 0)
            {
                await ProductUnitsGrid.AddRecordAsync();
            }
            else
            {
                ToastService.ShowWarning(TranslateTxt("No More Units to Add"));
            }
        }

        /// <summary>
        /// Once the units grid has loaded, its first row is selected and opened for editing.
        /// </summary>
        public async void LoadHandler(object args)
        {
            await ProductUnitsGrid.SelectRowAsync(0);
            await ProductUnitsGrid.StartEditAsync();
        }

        /// <summary>
        /// baseUnit is the row Id of the base unit and units holds the current rows. Each request
        /// type changes the AvaliableUnits pool in its own way.
        /// </summary>
        public void ProductUnitBeginHandler(ActionEventArgs<BatchProductUnitVm> args, int baseUnit, List<BatchProductUnitVm> units)
        {
            try
            {
                //save
                if (args.RequestType.Equals(Action.Save))
                {
                    // The save stays cancelled until every check passes, and each failed check
                    // records UnitsSavedSuccessfully as false.
                    args.Cancel = true;
                    if (args.Data.UnitOfMeasureId == 0)
                    {
                        ToastService.ShowWarning(TranslateTxt("Must select a Unit"));
                        UnitsSavedSuccessfully = false;
                        return;
                    }

                    // Rejects zero and negative packing; a packing of 1 passes.
                    if (args.Data.PackUnits <= 0)
                    {
                        ToastService.ShowWarning(TranslateTxt("Packing must be greater than 1"));
                        UnitsSavedSuccessfully = false;
                        return;
                    }

                    // The Id comparison keeps an edited row from clashing with itself. Example:
                    // with rows packed 1 and 12, a new row packed 12 is refused, but re-saving the
                    // row packed 12 is allowed.
                    if (units.Any(u => u.PackUnits == args.Data.PackUnits && u.Id != args.Data.Id))
                    {
                        ToastService.ShowWarning(TranslateTxt("A unit with that packing already exists"));
                        UnitsSavedSuccessfully = false;
                        return;
                    }

                    //check if unit can be added again to avaliableUnits list
                    if (!args.Data.AllowChanging)
                    {
                        // A unit whose AllowChanging is false can be used by only one row, so it
                        // leaves the pool once saved.
                        UnitOfMeasureDto cUnit = AvaliableUnits.First(u => u.Id == args.Data.UnitOfMeasureId);
                        AvaliableUnits.Remove(cUnit);
                    }
                    args.Cancel = false;
                    UnitsSavedSuccessfully = true;
                }

                //delete
                if (args.RequestType.Equals(Action.Delete))
                {
                    // The base unit row cannot be deleted.
                    if (args.Data.Id == baseUnit)
                    {
                        args.Cancel = true;
                        ToastService.ShowWarning(TranslateTxt("Cannot Delete Base Unit"));
                        return;
                    }

                    // Deleting a row with a fixed unit puts that unit back into the pool, taking
                    // it from the full Units list.
                    if (!args.Data.AllowChanging)
                    {
                        UnitOfMeasureDto cUnit = Units.First(u => u.Id == args.Data.UnitOfMeasureId);
                        AvaliableUnits.Add(cUnit);
                    }
                }

                //load dropdown
                if (args.RequestType.Equals(Action.BeginEdit))
                {
                    // The pool holds units that allow changing plus fixed units no row uses.
                    // Example: Units A and B are fixed, C is changeable, and rows use A and C.
                    // Editing the A row gives B and C, then A is added back so the row's own value
                    // stays selectable.
                    AvaliableUnits = Units.Where(p => p.AllowChanging || !units.Any(u => u.UnitOfMeasureId == p.Id)).ToList();

                    if (!args.Data.AllowChanging)
                    {
                        UnitOfMeasureDto cUnit = Units.First(u => u.Id == args.Data.UnitOfMeasureId);
                        AvaliableUnits.Add(cUnit);
                    }
                }

                //add
                if (args.RequestType.Equals(Action.Add))
                {
                    // Row Ids are local and one above the highest existing Id, e.g. with Ids 1, 2, 4
                    // the new row gets Id 5;
                    // they drive the duplicate packing check and the base unit comparison.
                    args.Data.Id = units.Select(u => u.Id).DefaultIfEmpty(0).Max() + 1;
                    // Same pool as BeginEdit, but nothing is added back because the new row has no
                    // unit yet.
                    AvaliableUnits = Units.Where(p => p.AllowChanging || !units.Any(u => u.UnitOfMeasureId == p.Id)).ToList();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion


        #region Product Variants

        /// <summary>
        /// Set when a new variant master row is added.
        /// </summary>
        public bool DisableVariantsAdd { get; set; } = false;

        public bool ShowEditVariantDialog { get; set; } = false;

        /// <summary>
        /// Add needs UnitCategory set, because the units are fetched for that category.
        /// </summary>
        public async Task VariantProductBeginHandler(ActionEventArgs<BatchProductMasterVM> args)
        {
            try
            {
                //add
                if (args.RequestType.Equals(Action.Add))
                {
                    //load base Unit
                    Units = (await UOMService.GetUnitsByCategory(UnitCategory)).ToList();
                    // The unit with UnitTypeId 1 becomes VariantBaseUnit, with packing 1 and
                    // AllowChanging false.
                    var cBaseUnit = Units.First(u => u.UnitTypeId == 1);
                    VariantBaseUnit = new BatchProductUnitVm()
                    {
                        UnitOfMeasureId = cBaseUnit.Id,
                        UoMName = cBaseUnit.UnitName,
                        PackUnits = 1,
                        AllowChanging = false,
                    };

                    //set values
                    args.Data.UnitCategoryId = UnitCategory;
                    args.Data.HasVariants = true;
                    args.Data.Products = new();

                    SelectedAttributesList = new();
                    // Attribute choices start empty for each new master.
                    AttributesIds = new byte[0];

                    DisableAddButton = true;
                    DisableVariantsAdd = true;
                }

                //edit variant
                if (args.RequestType.Equals(Action.BeginEdit))
                {
                    // The attribute set is read from the first product only. ExistingVariants
                    // holds one list of attribute variant ids per product.
                    SelectedAttributesList = args.Data.Products.First().ProductAttributeVariants.Select(v => new ProductAttributeDto() { Id = v.AttributeId, DisplayName = v.ParentAttributeName }).ToList();
                    ExistingVariants = args.Data.Products.Select(v => v.ProductAttributeVariants.Select(a => a.AttributesVariantId).ToList()).ToList();
                    AttributesIds = SelectedAttributesList.Select(a => a.Id).ToArray();
                    UnitCategory = args.Data.UnitCategoryId;
                    HasVariants = args.Data.HasVariants;

                    // The supplier comes from the first reference of the first product that has
                    // any supplier references. It becomes null when no product has one.
                    SupplierId = args.Data.Products.FirstOrDefault(p => p.ProductSupplierReferences != null && p.ProductSupplierReferences.Count() > 0)?.ProductSupplierReferences?.FirstOrDefault()?.SupplierId is int Id ? Id : null;

                    DisableAddButton = true;

                }

                //save
                if (args.RequestType.Equals(Action.Save))
                {
                    // The save stays cancelled unless the master has at least two products.
                    args.Cancel = true;
                    if (args.Data.Products.Count() < 2)
                    {
                        ToastService.ShowWarning("Must Add At least Two Variants");
                        return;
                    }

                    // Id 0 means a new master, which is created. Any other Id is updated. In both
                    // cases the service response replaces the row data, and an update also writes
                    // it back into the grid at the row's index.
                    if (args.Data.Id == 0)
                    {
                        args.Cancel = false;
                        var response = await ProductsService.VariantsBatchCreation(args.Data);
                        args.Data = response;
                        ToastService.ShowSuccess("Product Created");
                    }
                    else
                    {
                        args.Cancel = false;
                        var response = await ProductsService.VariantsBatchUpdate(args.Data);
                        args.Data = response;
                        await VariantProductsGrid.UpdateRowAsync(args.RowIndex, args.Data);
                        ToastService.ShowSuccess("Product Updated");
                    }

                    // Save and Cancel reset the same shared state, so the next add or edit starts
                    // clean.
                    DisableAddButton = false;
                    IgnoreRefValidation = false;
                    ExistingVariants = new();
                }

                //cancel
                if (args.RequestType.Equals(Action.Cancel))
                {
                    DisableAddButton = false;
                    IgnoreRefValidation = false;
                    ExistingVariants = new();
                }

                //delete
                if (args.RequestType.Equals(Action.Delete))
                {
                    // The grid's own delete is cancelled. The master's Id and a translated prompt
                    // with its title are stored, and ConfirmDelete carries out the delete.
                    args.Cancel = true;
                    DeletedMaster = args.Data.Id;
                    DeleteMessage = TranslateTxt("are you sure you want to delete") + " " + args.Data.ProductTitle;
                    DeleteConfirm.Show();
                }

            }
            catch (Exception)
            {
                // Any failure, including a failed service call, cancels the grid action so nothing
                // is committed.
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Deleting a variant removes its entry from ExistingVariants. Ids are compared after
        /// sorting, so [3, 7] matches a variant holding [7, 3].
        /// </summary>
        public void VariantBeginHandler(ActionEventArgs<BatchProductVM> args)
        {
            try
            {
                //prevent deleting master details
                if (args.RequestType.Equals(Action.Delete))
                {
                    List<short> variantslist = args.Data.ProductAttributeVariants.Select(v => v.AttributesVariantId).ToList();
                    ExistingVariants.RemoveAll(x => x.OrderBy(t => t).SequenceEqual(variantslist.OrderBy(t => t)));

                }
            }
            catch (Exception)
            {
            }
        }

        //dropdown attribute list
        public void AttributeSelected(SelectEventArgs<ProductAttributeDto> args)
        {
            // Keeps SelectedAttributesList in step with the attribute dropdown as items are
            // chosen.
            SelectedAttributesList.Add(args.ItemData);
        }

        //dropdown attribute list
        public void AttributeRemoved(RemoveEventArgs<ProductAttributeDto> args)
        {
            // Removes the item dropped from the dropdown so the list matches the current
            // selection.
            SelectedAttributesList.Remove(args.ItemData);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Set by OnSaveProductReference before it re-runs a save, and cleared by the variant Save
        /// and Cancel branches.
        /// </summary>
        public bool IgnoreRefValidation { get; set; } = false;
        /// <summary>
        /// Reports whether the most recent unit save passed every check in ProductUnitBeginHandler.
        /// </summary>
        public bool UnitsSavedSuccessfully { get; set; } = false;

        /// <summary>
        /// Zero means no master is awaiting deletion.
        /// </summary>
        public int DeletedMaster { get; set; }
        #endregion
    }
}
