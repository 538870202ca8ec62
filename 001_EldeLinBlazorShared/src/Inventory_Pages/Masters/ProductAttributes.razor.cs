/*
 * Code-behind for a Blazor page that manages product attributes and their variants in two
 * Syncfusion grids. On start it loads both lists and a translation dictionary, and every toast or
 * prompt reads its text from that dictionary by key. The grid action handlers step in on save and
 * delete. A save is cancelled at first and only allowed through when no duplicate name exists. A
 * delete is always cancelled in the grid and, after a usage check, sent to a confirmation modal.
 * The handlers store the pending item and its kind in fields that ConfirmDelete reads when the
 * modal answers.
 */
using ApexCharts;
using Blazored.Toast.Services;
using Ljbc1994.Blazor.IntersectionObserver;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Neodynamic.Blazor.JSPrintManager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.Util;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public partial class ProductAttributes : ComponentBase
    {
        [Parameter] public string ModuleCode { get; set; } = string.Empty;
        /// <summary>
        /// Each try block passes caught exceptions here, with the current right-to-left flag.
        /// </summary>
        [CascadingParameter] public Shared.Error Error { get; set; } = new Shared.Error();

        [Inject] private IProductAttributesService PAService { get; set; }
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        /// <summary>
        /// Keyed by English phrases; the Dictionary indexer throws KeyNotFoundException for a
        /// missing key, so every message lookup depends on the key being present.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new();
        [Inject] public IToastService ToastService { get; set; }
        [Inject] private LanguageHelper _languageHelper { get; set; }

        public List<string> ToolbarAdd { get; set; } = new();

        [Inject]
        public IAuthService authService { get; set; }

        public List<ProductAttributeDto> attributes = new();
        public List<ProductAttributeVariantsDto> variants = new();
        public ProductAttributeDto AttributeToDelete = new();
        public ProductAttributeVariantsDto VariantToDelete = new ProductAttributeVariantsDto();

        public bool dic { get; set; }
        /// <summary>
        /// Set to 'a' by the attribute delete handler and 'v' by the variant one; ConfirmDelete
        /// treats any value other than 'a' as a variant.
        /// </summary>
        public char deletedDatatype;
        public string deleteMessage { get; set; } = string.Empty;

        public SfGrid<ProductAttributeDto> attributesGrid { get; set; } = new();
        public SfGrid<ProductAttributeVariantsDto> variantsGrid { get; set; } = new();

        public DeleteConfirmModal DeleteConfirmation { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Attributes and variants load as two flat lists; variants are matched to their
                // parent later through ProductAttributeId.
                attributes = (await PAService.GetProductAttributes()).ToList();
                variants = (await PAService.GetAttributeVariants()).ToList();
                PDictionary = await DictionarySrv.GetDictionary(28);
                // Becomes true only after all three loads succeed; if any of them throws, it stays
                // false.
                dic = true;
            }
            catch (Exception e) { await Error.ProcessError(e, _languageHelper.IsRTL); }
        }

        public async Task AttributeEventHandler(ActionEventArgs<ProductAttributeDto> args)
        {
            try
            {
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    // Cancelled up front so that taking the duplicate-warning branch leaves the
                    // grid row unsaved.
                    args.Cancel = true;
                    // Names are compared in lowercase and trimmed, and a clash on either the
                    // display name or the attribute name counts. The row's own Id is excluded, so
                    // editing Id 3 "Size" to "size " passes, while another row with Id 5 named
                    // "size" would block it.
                    if (attributes.Where(a => ((a.DisplayName.ToLower().Trim() == args.Data.DisplayName.ToLower().Trim())
                    || (a.AttributeName.ToLower().Trim() == args.Data.AttributeName.ToLower().Trim()))
                    && !(a.Id == args.Data.Id)).Count() > 0)
                    {
                        ToastService.ShowWarning(PDictionary["An Attribute with this name already exists"]);
                    }
                    else
                    {
                        args.Cancel = false;
                        if (args.Action == "Add")
                        {
                            Console.WriteLine(args.Data.Id);
                            // The DTO returned by the service replaces the grid's data, so the
                            // grid keeps whatever the service fills in.
                            args.Data = await PAService.CreateProductAttribute(args.Data);
                            ToastService.ShowSuccess(PDictionary["Saved Successfully."]);
                        }
                        else
                        {
                            Console.WriteLine(args.Data.Id);
                            await PAService.UpdateProductAttribute(args.Data.Id, args.Data);
                            // On the edit path the saved data is pushed back into the grid at the
                            // edited row's index.
                            await attributesGrid.UpdateRowAsync(args.RowIndex,args.Data);
                            ToastService.ShowSuccess(PDictionary["Saved Successfully."]);

                        }

                    }

                }
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // The grid never deletes the row itself; removal happens only in ConfirmDelete
                    // after the user confirms.
                    args.Cancel = true;
                    AttributeToDelete = args.Data;
                    bool disableDelete = false;
                    var usage = await PAService.CheckAttributeUsage(args.Data.Id);
                    Console.WriteLine(args.Data.DisplayName + "  " + usage);
                    // Any usage count above zero blocks deletion, and the warning names the count.
                    if (usage > 0)
                        disableDelete = true;
                    if (disableDelete)
                    {
                        ToastService.ShowWarning($"{PDictionary["Cannot delete Attribute"]} \"{args.Data.DisplayName}\",\n  {PDictionary["used to describe "]} {usage} {PDictionary[" products"]}");
                        return;
                    }
                    deletedDatatype = 'a';
                    deleteMessage = PDictionary["Are you sure you want to delete this attribute:  "] + args.Data.AttributeName;

                    // Re-renders so the modal shows the new deleteMessage before it opens.
                    StateHasChanged();
                    DeleteConfirmation.Show();
                }
            }
            catch (Exception e) { await Error.ProcessError(e, _languageHelper.IsRTL); }

        }
        /// <summary>
        /// A null row or an Id of 0 is treated as a new attribute for the edit dialog header.
        /// </summary>
        public string GetAttributeHeaderText(ProductAttributeDto attr)
        {
            if (attr == null || attr.Id == 0)
            {
                return PDictionary["New Attribute"];
            }
            return PDictionary["Edit"] + " " + attr.DisplayName;
        }

        /// <summary>
        /// attributeId identifies the parent attribute of this variants grid. It limits the
        /// duplicate check to that attribute and is given to new variants.
        /// </summary>
        public async Task VariantsEventHandler(ActionEventArgs<ProductAttributeVariantsDto> args, byte attributeId)
        {
            // Variants already used by products can't be edited; the attribute handler has no
            // matching edit check.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.BeginEdit))
            {
                args.Cancel = true;
                int usage = await PAService.CheckVariantUsage(args.Data.Id);
                if (usage > 0)
                {
                    ToastService.ShowWarning($"{PDictionary["Cannot edit Variant"]} \"{args.Data.VariantName}\",\n  {PDictionary["used to describe "]} {usage} {PDictionary[" products"]}");
                    return;
                }
                else
                {
                    args.Cancel = false;
                }
            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                args.Cancel = true;
                // Duplicates are checked only within the same attribute. "Red" may exist under
                // both Color and Finish, but a second trimmed, case-insensitive "red" under Color
                // is rejected.
                if (variants.Where(a => a.ProductAttributeId == attributeId
              && (a.VariantName.ToLower().Trim() == args.Data.VariantName.ToLower().Trim())
              && !(a.Id == args.Data.Id)).Count() > 0)
                {
                    ToastService.ShowWarning(PDictionary["A Variant of this Attribute with this name already exists"]);
                }
                else
                {
                    args.Cancel = false;
                    if (args.Action == "Add")
                    {
                        // The parent id must be set before the create call, since the grid row
                        // doesn't carry it.
                        args.Data.ProductAttributeId = attributeId;
                        args.Data = await PAService.CreateAttributeVariants(args.Data);
                    }
                    else
                    {
                        await PAService.UpdateAttributeVariants(args.Data.Id, args.Data);
                        await variantsGrid.UpdateRowAsync(args.RowIndex, args.Data);
                    }
                }
            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                // Same pattern as attribute deletion: the grid delete is cancelled, usage is
                // checked, and then the confirmation modal opens.
                args.Cancel = true;
                VariantToDelete = args.Data;
                var usage = await PAService.CheckVariantUsage(args.Data.Id);
                Console.WriteLine(args.Data.DisplayName + "  " + usage);
                if (usage > 0)
                {
                    ToastService.ShowWarning($"{PDictionary["Cannot delete Variant"]} \"{args.Data.VariantName}\",\n  {PDictionary["used to describe "]} {usage} {PDictionary[" products"]}");
                    return;
                }
                deletedDatatype = 'v';
                deleteMessage = PDictionary["Are you sure you want to delete this variant:  "] + args.Data.VariantName;
                StateHasChanged();
                DeleteConfirmation.Show();
            }

        }

        /// <summary>
        /// The modal reports its answer here. When false, nothing is deleted and this method
        /// doesn't close the modal. When true, the item stored by the last delete request is
        /// removed and the whole list is reloaded from the service instead of being edited in
        /// place.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                if (deletedDatatype == 'a')
                {
                    await PAService.DeleteProductAttribute(AttributeToDelete.Id);
                    attributes = (await PAService.GetProductAttributes()).ToList();
                    DeleteConfirmation.close();
                }
                else
                {
                    await PAService.DeleteAttributeVariants(VariantToDelete.Id);
                    variants = (await PAService.GetAttributeVariants()).ToList();
                    DeleteConfirmation.close();
                }
                // Shown after either branch, once the delete and the reload have finished.
                ToastService.ShowSuccess(PDictionary["Deleted Successfully."]);

            }
        }

    }
}
