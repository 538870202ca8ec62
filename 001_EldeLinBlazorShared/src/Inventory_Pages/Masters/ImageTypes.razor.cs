/*
 * Image type master page logic: it loads the image types into a grid and handles the grid's
 * toolbar, save and delete events. The toolbar item with Id "add" opens a new grid row. On a grid
 * save, an Args.Action of "Add" sends the row to AddImageType and any other action sends it to
 * UpdateImageType, after which the list is reloaded. A grid delete is cancelled and replaced by
 * Dialog, and the row's Id is kept in DeletedImageTypeId so OkClick can delete it.
 */
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public class ImageTypesBase : ComponentBase
    {
        [Inject]
        public IMastersService ImageTypeService { get; set; }
        public List<ImageTypeDto> ImageTypesListDto { get; set; }

        public SfGrid<ImageTypeDto> ImageTypesGrid { get; set; }
        /// <summary>
        /// OnClicked compares against the Id "add" set here.
        /// </summary>
        public List<object> ToolbarItems = new()
        {
            new ItemModel() { Text = "Add", TooltipText = "Add New Record",
                    PrefixIcon = "e-icons e-add", Id = "add" },
        };

        public SfDialog Dialog { get; set; }

        public string Name { get; set; }
        public int DeletedImageTypeId { get; set; }


        /// <summary>
        /// Each input event runs a grid search with the current text.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await ImageTypesGrid.SearchAsync(args.Value);
        }

        public async Task OnClicked(ClickEventArgs Args)
        {
            if (Args.Item.Id == "add")
            {
                await ImageTypesGrid.AddRecord();
            }
        }

        public async void ActionBeginHandler(ActionEventArgs<ImageTypeDto> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                if (Args.Action == "Add")
                {
                    ImageTypeService.AddImageType(Args.Data);
                    ImageTypesListDto = (await ImageTypeService.GetImageTypes()).ToList();
                    InvokeAsync(StateHasChanged);
                }
                else
                {
                    // For an edit, the row at Args.RowIndex in the grid is also overwritten with
                    // the submitted data.
                    ImageTypeService.UpdateImageType(Args.Data.Id, Args.Data);
                    await ImageTypesGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                    ImageTypesListDto = (await ImageTypeService.GetImageTypes()).ToList();
                    InvokeAsync(StateHasChanged);
                }
            }
            else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                Name = Args.Data.ImageTypeName;
                DeletedImageTypeId = Args.Data.Id;
                // Cancelling keeps the row in the grid until the user confirms in Dialog.
                Args.Cancel = true;
                Dialog.ShowAsync();

            }
        }

        public async void OkClick()
        {
            try
            {
                ImageTypeService.DeleteImageType(DeletedImageTypeId);
                ImageTypesListDto = (await ImageTypeService.GetImageTypes()).ToList();
                InvokeAsync(StateHasChanged);
                ImageTypesGrid.Refresh();
                Dialog.HideAsync();
            }
            catch (Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }

        public void CancelClick()
        {
            Dialog.HideAsync();
        }

        /// <summary>
        /// A load error is only written to the console, and ImageTypesListDto then stays null.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ImageTypesListDto = (await ImageTypeService.GetImageTypes()).ToList();
            }
            catch (Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }
    }
}
