/*
 * Backs a Syncfusion grid page for product types and loads the list once when the component
 * initializes. The toolbar's add button opens a new grid row, and grid save actions call the
 * service to add or update a record and then reload the list. A delete is intercepted instead: the
 * grid's own removal is cancelled, the row's name and id are kept in shared fields, and a dialog
 * opens; OkClick then deletes by that stored id, reloads and hides the dialog, while CancelClick
 * only hides it.
 */
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public class ProductTypesBase : ComponentBase
    {
        [Inject]
        public IMastersService ProductTypeService { get; set; }
        public List<ProductTypeDto> ProductTypesListDto { get; set; }
        public SfGrid<ProductTypeDto> ProductTypesGrid { get; set; }
        public SfDialog Dialog { get; set; }
        public string Name { get; set; }
        public int DeletedProductTypeId { get; set; }

        public async void OnInput(InputEventArgs args)
        {
            // Passes the typed text straight to the grid search, so the grid filters on every
            // input event.
            await ProductTypesGrid.SearchAsync(args.Value);
        }


        public async Task OnClicked(ClickEventArgs Args)
        {
            // Only the toolbar item whose Id is "add" (see ToolbarItems) starts a new row; clicks
            // on any other item do nothing.
            if (Args.Item.Id == "add")
                await ProductTypesGrid.AddRecord();
        }
        public async void ActionBeginHandler(ActionEventArgs<ProductTypeDto> Args)

        {
            if (Args.RequestType == Action.Save)
            {
                // Any save whose Action is not "Add" is handled as an edit of an existing row.
                if (Args.Action == "Add")
                {
                    ProductTypeService.AddProductType(Args.Data);
                    ProductTypesListDto = (await ProductTypeService.GetProductTypes()).ToList();
                    InvokeAsync(StateHasChanged);
                }
                else
                {
                    ProductTypeService.UpdateProductType(Args.Data.Id, Args.Data);
                    await ProductTypesGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                    ProductTypesListDto = (await ProductTypeService.GetProductTypes()).ToList();
                    InvokeAsync(StateHasChanged);
                }
            }
            else if (Args.RequestType == Action.Delete)
            {
                Name = Args.Data.TypeName;
                DeletedProductTypeId = Args.Data.Id;
                // Cancelling stops the grid from removing the row itself, so removal waits for
                // confirmation in OkClick, which reads the two fields set above.
                Args.Cancel = true;
                Dialog.ShowAsync();
            }
        }
        public async void OkClick()
        {
            try
            {
                ProductTypeService.DeleteProductType(DeletedProductTypeId);
                ProductTypesListDto = (await ProductTypeService.GetProductTypes()).ToList();
                InvokeAsync(StateHasChanged);
                ProductTypesGrid.Refresh();
                Dialog.HideAsync();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
        public void CancelClick()
        {
            Dialog.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ProductTypesListDto = (await ProductTypeService.GetProductTypes()).ToList();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// The Id "add" here must match the check in OnClicked, or the button stops adding rows.
        /// </summary>
        public List<object> ToolbarItems = new List<object>()
        {
            new ItemModel(){Text="Add",TooltipText="Add New Record",PrefixIcon=
            "e-icons e-add",Id="add"}
        };
    }
}
