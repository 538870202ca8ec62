/*
 * Code-behind for a page that manages product attributes and their variants in two Syncfusion
 * grids. On load it fetches both lists and the page's text dictionary, then grid action events go
 * through the two handlers. Saves are blocked on duplicate names. Deletes and variant edits are
 * blocked while the item is still in use. An allowed delete is only staged: the handler stores the
 * row and a type marker and opens a confirmation modal, and ConfirmDelete later reads that shared
 * state to perform the delete and reload the matching list.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Navigations;
using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public partial class ProductAttributesV2
    {
        [Parameter] public string ModuleCode { get; set; } = string.Empty;
        [CascadingParameter]
        public Shared.Error Error { get; set; } = new();
        [Inject]
       private  IProductAttributesService PAService { get; set; }
        [Inject]
        public IDictionaryService DictionarySrv { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        public Dictionary<string, string> PDictionary { get; set; } = new();
        [Inject] private helper.LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        /// <summary>
        /// Set to true only after all three loads succeed, so it stays false if any load throws.
        /// </summary>
        public bool dic { get; set; } = false;
        public List<string> ToolbarAdd { get; set; } = new List<string>() { };
        public List<ProductAttributeDto> attributes = new List<ProductAttributeDto>();
        public List<ProductAttributeVariantsDto> variants = new List<ProductAttributeVariantsDto>();
        /// <summary>
        /// Holds the row staged for deletion between the delete request and ConfirmDelete.
        /// VariantToDelete plays the same role for variants.
        /// </summary>
        public ProductAttributeDto AttributeToDelete = new ProductAttributeDto();
        public ProductAttributeVariantsDto VariantToDelete = new ProductAttributeVariantsDto();
        public string deleteMessage { get; set; } = string.Empty;
        /// <summary>
        /// Marks which delete is pending: 'a' is set for an attribute and 'v' for a variant.
        /// ConfirmDelete treats any value other than 'a' as a variant.
        /// </summary>
        public char deletedDatatype;
        public SfGrid<ProductAttributeDto> attributesGrid { get; set; } = new SfGrid<ProductAttributeDto>();
        public SfGrid<ProductAttributeVariantsDto> variantsGrid { get; set; } = new SfGrid<ProductAttributeVariantsDto>();
        public Components.Modals.DeleteConfirmModal DeleteConfirmation { get; set; } = new Components.Modals.DeleteConfirmModal();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Any exception here or in the two loads below skips the remaining loads and goes
                // to the cascaded Error handler.
                attributes = (await PAService.GetProductAttributes()).ToList();
                variants = (await PAService.GetAttributeVariants()).ToList();
                PDictionary = await DictionarySrv.GetDictionary(DictionaryPages.AttributesV2);
                dic = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public async Task AttributeEventHandler(ActionEventArgs<ProductAttributeDto> args)
        {
            try
            {
                if (args.RequestType.Equals(Action.Save))
                {

                    // The save starts cancelled and is re-enabled only after the duplicate check
                    // passes, so a duplicate never reaches the grid or the service.
                    args.Cancel = true;

                    // A match on either name, ignoring case and outer spaces, counts as a
                    // duplicate unless it is the same record. For example, with "Color" (Id 3) in
                    // the list, saving a new " color " (Id 0) warns, while re-saving Id 3 as
                    // "Color" passes.
                    if (attributes.Where(a => (a.DisplayName.ToLower().Trim() == args.Data.DisplayName.ToLower().Trim()
                    || a.AttributeName.ToLower().Trim() == args.Data.AttributeName.ToLower().Trim())
                        && (args.Data.Id != a.Id)).Count() > 0)
                    {
                        ToastService.ShowWarning(PDictionary["An Attribute with this name already exists"]);
                    }
                    else
                    {
                        args.Cancel = false;
                        if (args.Action == "Add")
                        {
                            Console.WriteLine(args.Data.Id);
                            // The grid receives the object the service returns, not the one that
                            // was submitted.
                            args.Data = await PAService.CreateProductAttribute(args.Data);

                            ToastService.ShowSuccess(PDictionary["Saved Successfully."]);
                        }
                        else
                        {
                            Console.WriteLine(args.Data.Id);
                            await PAService.UpdateProductAttribute(args.Data.Id, args.Data);
                            // Pushes the saved data into the grid row at the event's row index
                            // after the service update.
                            await attributesGrid.UpdateRowAsync(args.RowIndex, args.Data);

                            ToastService.ShowSuccess(PDictionary["Saved Successfully."]);
                        }
                    }
                }

                if (args.RequestType.Equals(Action.Delete))
                {
                    // Delete is always cancelled here; the actual removal happens only through
                    // ConfirmDelete.
                    args.Cancel = true;
                    AttributeToDelete = args.Data;
                    bool disableDelete = false;
                    // Any usage count above zero blocks the delete and reports the count in the
                    // warning.
                    int usageCount = await PAService.CheckAttributeUsage(args.Data.Id);
                    Console.WriteLine(args.Data.DisplayName + "  " + usageCount);

                    if (usageCount > 0)
                    {
                        disableDelete = true;
                    }
                    if (disableDelete)
                    {
                        ToastService.ShowWarning(PDictionary["Cannot delete Attribute"] + " \"" + args.Data.DisplayName + "\",\n  " + PDictionary["used to describe "] + " " + usageCount + " " + PDictionary[" products"]);
                        return;
                    }
                    else
                    {
                        deletedDatatype = 'a';
                        deleteMessage = PDictionary["Are you sure you want to delete this attribute:  "]+ args.Data.AttributeName;
                        // Re-renders so the modal shows the new deleteMessage before Show is
                        // called.
                        StateHasChanged();
                        DeleteConfirmation.Show();
                    }
                }
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public string GetAttributeHeaderText(ProductAttributeDto attr)
        {
            // A null row or an Id of 0 is treated as a new record.
            if (attr is null || attr.Id == 0)
            { return PDictionary["New Attribute"]; }
            else
            {
                return PDictionary["Edit"] + " " + attr.AttributeName;
            }
        }

        public string GetVariantHeaderText(ProductAttributeVariantsDto attr)
        {
            if (attr is null || attr.Id == 0)
            { return PDictionary.GetValueOrDefault("New Variant"); }
            else
            {
                return PDictionary["Edit"] + " " + attr.DisplayName;
            }
        }

        /// <summary>
        /// attributeId is the parent attribute of this variants grid. It scopes the duplicate check
        /// and is assigned to new variants.
        /// </summary>
        public async Task VariantsEventHandler(ActionEventArgs<ProductAttributeVariantsDto> args, byte attributeId)
        {

            // Editing a variant is refused while any product uses it. The checks below are
            // separate ifs, and for a BeginEdit request none of them match.
            if (args.RequestType.Equals(Action.BeginEdit))
            {

                args.Cancel = true;
                int usageCount = await PAService.CheckVariantUsage(args.Data.Id);
               
                if (usageCount > 0)
                {
                    ToastService.ShowWarning(PDictionary["Cannot edit Variant"] + " \"" + args.Data.VariantName + "\",\n  " + PDictionary["used to describe "] + " " + usageCount + " " + PDictionary[" products"]);
                    return;
                }
                else{ 
                    args.Cancel = false;
                }
            }

            if (args.RequestType.Equals(Action.Save))
            {

                args.Cancel = true;

                // Names only need to be unique within the same attribute. "Red" can exist under
                // two attributes, but not twice under one.
                if (variants.Where(a => a.ProductAttributeId == attributeId && args.Data.Id != a.Id)
                    .Where(a => a.VariantName.ToLower().Trim() == args.Data.VariantName.ToLower().Trim()).Count() > 0)
                {
                    ToastService.ShowWarning(PDictionary["A Variant of this Attribute with this name already exists"]);
                }
                else
                {
                    args.Cancel = false;

                    if (args.Action == "Add")
                    {
                        // Links the new variant to its parent before creating it, because the form
                        // data does not set the parent.
                        args.Data.ProductAttributeId = attributeId;

                        args.Data = await PAService.CreateAttributeVariants(args.Data);

                    }
                    else
                    {

                        await PAService.UpdateAttributeVariants(args.Data.Id, args.Data);
                        await variantsGrid.UpdateRowAsync(args.RowIndex, args.Data);

                    }
                   // Shown after either an add or an update, once the service call has finished.
                   ToastService.ShowSuccess(PDictionary["Saved Successfully."]);
                }
            }

            // Mirrors the attribute delete flow: usage blocks the delete, otherwise the row is
            // staged and confirmation is requested.
            if (args.RequestType.Equals(Action.Delete))
            {
                args.Cancel = true;
                VariantToDelete = args.Data;

                int usageCount = await PAService.CheckVariantUsage(args.Data.Id);
                Console.WriteLine(args.Data.DisplayName + "  " + usageCount);

                if (usageCount > 0)
                {
                    ToastService.ShowWarning(PDictionary["Cannot delete Variant"] + " \"" + args.Data.VariantName + "\",\n  " + PDictionary["used to describe "] + " " + usageCount + " " + PDictionary[" products"]);

                }
                else
                {
                    deletedDatatype = 'v';
                    deleteMessage = PDictionary["Are you sure you want to delete this variant:  "]+ args.Data.VariantName;
                    StateHasChanged();
                    DeleteConfirmation.Show();
                }
            }
        }

        /// <summary>
        /// Called with the modal's answer. A false value leaves the staged row, marker and lists
        /// unchanged.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                if (deletedDatatype == 'a')
                {
                    await PAService.DeleteProductAttribute(AttributeToDelete.Id);
                    // Reloads the whole list from the service so the grid reflects the server
                    // state after the delete.
                    attributes = (await PAService.GetProductAttributes()).ToList();
                    DeleteConfirmation.close();
                }
                else
                {
                    await PAService.DeleteAttributeVariants(VariantToDelete.Id);
                    // The variants list is reloaded the same way. The attributes list is left
                    // untouched.
                    variants = (await PAService.GetAttributeVariants()).ToList();
                    DeleteConfirmation.close();
                }
                
                ToastService.ShowSuccess(PDictionary["Deleted Successfully."]);
            }
        }
    }
}
