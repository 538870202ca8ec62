/*
 * Manufacturer master page logic: on load it fetches the manufacturers, the countries for a
 * drop-down list and translation dictionary 40, then marks the page ready. Reads go through
 * ProductsService, while add, update and delete go through MastersService. Grid saves are handled
 * in ActionBeginHandler according to Args.Action. Grid deletes are cancelled and routed through
 * the DeleteConfirmModal, and the chosen record stays in DeletedManufacturer and
 * DeletedManufacturerId until Confirmdelete runs. Errors in these handlers go to the cascading
 * Error handler, and success messages are looked up in MDictionary.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.Components.Modals;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public class ManufacturersBase : ComponentBase
    {
        [Inject]
        public IProductsService ProductsService { get; set; }
        [Inject]
        public IMastersService MastersService { get; set; }
        [Inject]
        public ICountryService CountryService { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;

        public List<ManufacturersDto> ManufacturersListDto { get; set; }
        public List<CountryView> CountriesList { get; set; }
        public SfDropDownList<byte?, CountryView> CountriesDropDownList = new();
        public ManufacturersDto DataToDelete { get; set; }

        public DeleteConfirmModal DeleteConfirmation { get; set; }
        
        /// <summary>
        /// Returns null for a missing key, whereas the MDictionary indexer used in the handlers
        /// below throws KeyNotFoundException, which their catch blocks pass to Error.
        /// </summary>
        public string Translate(string key)
        {
            return MDictionary.GetValueOrDefault(key);
        }

        public bool Renderpage { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public int DeletedManufacturerId { get; set; }
        
        public ManufacturersDto DeletedManufacturer { get; set; } = new ManufacturersDto();
        public Dictionary<string, string> MDictionary { get; set; } = new();
        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        /// <summary>
        /// Renderpage is set only after all three loads succeed; an exception is just written to
        /// the console and leaves it false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ManufacturersListDto = (await ProductsService.GetManufacturers()).ToList();
                CountriesList = (await CountryService.GetCountries()).ToList();
                MDictionary = await Dictionary.GetDictionary(40);

                Renderpage = true;
            }
            catch (Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }

        public SfGrid<ManufacturersDto> ManufacturersGrid { get; set; } = new();

        public string[] SearchCols = new[] { "ManufacturerName", "CountryName" };
        
        public async void OnSearch(string args)
        {
            await ManufacturersGrid.SearchAsync(args);
        }

        public async void ActionBeginHandler(ActionEventArgs<ManufacturersDto> Args)
        {
            try
            {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                // "Add" marks a new row; any other Save action is treated as an update for
                // Args.Data.Id.
                if (Args.Action == "Add")
                {
                    await MastersService.AddManufacturer(Args.Data);
                    // After an add, the list is reloaded from the server and the grid refreshed,
                    // so the new row shows the server's values.
                    ManufacturersListDto = (await ProductsService.GetManufacturers()).ToList();
                    await ManufacturersGrid.Refresh();
                    toastService.ShowSuccess(MDictionary["Manufacturer is added successfully"]);
                }
                else
                {
                    await MastersService.UpdateManufacturer(Args.Data.Id, Args.Data);
                    ManufacturersListDto = (await ProductsService.GetManufacturers()).ToList();
                    // An update reloads the list and then writes Args.Data into the grid row at
                    // Args.RowIndex.
                    await ManufacturersGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                    toastService.ShowSuccess(MDictionary["Manufacturer is updated successfully"]);
                }
            }
            else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                // The grid's own delete is cancelled; the record is stored and the modal shown,
                // and the actual removal happens in Confirmdelete.
                Args.Cancel = true;
                Name = Args.Data.ManufacturerName;
                DeletedManufacturer = Args.Data;
                DeletedManufacturerId = Args.Data.Id;
                DeleteConfirmation.Show();
            }
            }
            catch (Exception error)
            {
                await Error.ProcessError(error, _languageHelper.IsRTL);
            }
        }

        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Acts only when deletConfirmed is true; false does nothing. On true, the server delete
        /// runs first. The stored DeletedManufacturer object is then removed from the local list
        /// without a reload, the grid is refreshed, the modal closed and a success toast shown. If
        /// the server delete throws, the list and the modal are left as they were.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
                {
                    if (deletConfirmed)
                    {
                        await MastersService.DeleteManufacturer(DeletedManufacturerId);
                    ManufacturersListDto.Remove(DeletedManufacturer);
                    await ManufacturersGrid.Refresh();
                    DeleteConfirmation.close();
                    toastService.ShowSuccess(MDictionary["Manufacturer is deleted successfully"]);
                }
                }
            catch (Exception error)
            {
                await Error.ProcessError(error, _languageHelper.IsRTL);
            }
        }
    }
}
