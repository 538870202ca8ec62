/*
 * Provides an editable grid of barcode setups. On init it loads translations, the setups, and the
 * lists of barcode types and encodings, and it sends any failure to the cascaded Error component.
 * Grid saves go to the service as a create or an update, followed by a full reload. Grid deletes
 * are cancelled and the row is kept in DataToDelete, so that Confirmdelete can delete it through
 * the service, reload the list and remove the grid row once the user confirms.
 */
using Blazored.Toast.Services;

using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Inventory_Pages.SingleBarcodeSetup
{
    public class SingleBarcodeSetupBase : ComponentBase
    {
        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        [Inject]
        public IBarcodeSetupService BarcodeSetupService { get; set; }

        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IToastService toastService { get; set; }

        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;

        public List<BarcodeSetupViewModel> barcodeSetupDto { get; set; }

        public List<BarcodeTypeDto> barcodeTypeDtos { get; set; }

        public List<BarcodeEncodingDto> barcodeEncodingDtos { get; set; }

        public SfGrid<BarcodeSetupViewModel> BarcodeSetupGrid { get; set; } = new SfGrid<BarcodeSetupViewModel>();

        public Dictionary<string, string> OPDictionary { get; set; }

        public bool SpinnerVisible { get; set; } = true;

        public DeleteConfirmModal DeleteConfirmation { get; set; }

        public BarcodeSetupViewModel DataToDelete { get; set; }

        public bool Render { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The spinner is hidden before the loads start, so it stays off while they are
                // pending or if they fail.
                SpinnerVisible = false;
                OPDictionary = await DictionaryService.GetDictionary(206);
                barcodeSetupDto = (await BarcodeSetupService.ReturnBarcodeSetups()).ToList();
                barcodeTypeDtos = (await BarcodeSetupService.GetAllBarcodeTypes()).ToList();
                barcodeEncodingDtos = (await BarcodeSetupService.GetAllBarcodeEncodings()).ToList();
                Render = true;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed dictionary load, leaves Render false.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async void OnInput(InputEventArgs args) => await BarcodeSetupGrid.SearchAsync(args.Value);

        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed)
                {
                    // DataToDelete was captured by ActionBeginHandler when it cancelled the grid's
                    // own delete.
                    await BarcodeSetupService.DeleteBarcodeSetup(DataToDelete.Id);
                    barcodeSetupDto = (await BarcodeSetupService.ReturnBarcodeSetups()).ToList();
                    // After the service delete and reload, the parameterless DeleteRecordAsync
                    // removes the grid's selected row from the display.
                    await BarcodeSetupGrid.DeleteRecordAsync();
                    // The indexer throws KeyNotFoundException if the key is missing, which lands
                    // in the catch after the delete has already happened.
                    toastService.ShowSuccess(OPDictionary["Deleted successfully"]);
                    // The modal is closed here only after a confirmed delete succeeds. On an error
                    // or a false answer, it is not closed here.
                    DeleteConfirmation.close();
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async Task ActionBeginHandler(ActionEventArgs<BarcodeSetupViewModel> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    // Any Action other than "Add" is saved as an update. Both paths reload the
                    // full list and then read "Saved successfully" through the indexer.
                    if (Args.Action == "Add")
                    {
                        await BarcodeSetupService.CreateNewBarcodeSetup(Args.Data);
                        barcodeSetupDto = (await BarcodeSetupService.ReturnBarcodeSetups()).ToList();
                        toastService.ShowSuccess(OPDictionary["Saved successfully"]);
                    }
                    else
                    {
                        await BarcodeSetupService.UpdateBarcodeSetup(Args.Data);
                        barcodeSetupDto = (await BarcodeSetupService.ReturnBarcodeSetups()).ToList();
                        toastService.ShowSuccess(OPDictionary["Saved successfully"]);
                    }
                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // The grid's own delete is stopped. The row is removed later by Confirmdelete
                    // if the user confirms.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
    }
}
