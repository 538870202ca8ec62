/*
 * Backs a page that lists tax types and edits them through a grid inside a dialog. On
 * initialization it opens the dialog and loads the list from the injected service into
 * TaxTypesViewModel. Grid actions reach ActionSaveHandler, which sends a save as an add or an
 * update and sends a delete as a delete. After a save, ActionCompleteHandler reloads the list and
 * re-renders. OkClick and CancelClick both just close the dialog.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.ViewModels;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Pages
{
    public class TaxTypesBase : ComponentBase
    {
        public SfDialog DialogObj;
        protected override async Task OnInitializedAsync()
        {
            // Reached by its route, the page is its dialog: it opens at once.
            IsTaxTypesOpen = true;
            try
            {
                // A load failure is only written to the console, so TaxTypesViewModel stays null
                // because it has no initializer.
                TaxTypesViewModel = (await TaxTypesService.GetTaxTypes()).ToList();
            }
            catch (Exception e)
            { Console.WriteLine(e.Message); }
        }
        public TaxTypesView taxTypesView { get; set; } = new TaxTypesView();

        public List<TaxTypesView> TaxTypesViewModel { get; set; }

        public SfGrid<TaxTypesView> TaxTypesGrid { get; set; }

        [Inject]
        public HttpClient Http { get; set; }

        [Inject]
        public ITaxTypesService TaxTypesService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Parameter]
        public bool IsTaxTypesOpen { get; set; }
        public async Task OpenTaxTypeDialog()
        {
            IsTaxTypesOpen = true;
            // The re-render lets the markup pick up the new IsTaxTypesOpen value.
            StateHasChanged();
        }

        public void OkClick()
        {
            IsTaxTypesOpen = false;
            StateHasChanged();
        }

        public void CancelClick()
        {
            IsTaxTypesOpen = false;
            StateHasChanged();
        }

        public async Task ActionSaveHandler(ActionEventArgs<TaxTypesView> Args)
        {
            // One Save request type covers both new and edited rows. Args.Action tells them apart,
            // and any value other than "Add" is treated as an update.
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                if (Args.Action == "Add")
                {
                    await TaxTypesService.AddTaxTypes(Args.Data);
                }
                else
                {
                    await TaxTypesService.UpdateTaxTypes(Args.Data);
                }
            }
            else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                // The Id is cast to byte for the delete call, so in the default unchecked context
                // an Id of 256 would be sent as 0.
                await TaxTypesService.DeleteTaxType((byte)Args.Data.Id);
            }
        }

        public async void ActionCompleteHandler(ActionEventArgs<TaxTypesView> Args)
        {
            // Only saves trigger a reload here, so deletes leave TaxTypesViewModel as it was.
            if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                try
                {
                    // The whole list is replaced, so the rows show what the service returns after
                    // the save.
                    TaxTypesViewModel = (await TaxTypesService.GetTaxTypes()).ToList();
                    StateHasChanged();
                }
                catch (Exception e)
                { Console.WriteLine(e.Message); }
            }
        }

    }
}
