/*
 * Drives a price list grid page. On initialization it loads the user's screen permissions, a
 * translation dictionary and the company's price lists, in that order, and then reacts to grid
 * events. A grid save goes straight to the price list service as a create or an update. A grid
 * delete is cancelled and parked in PriceListToDelete until the confirmation modal calls
 * Confirmdelete. After each write the list is reloaded from the service, so PriceLists mirrors
 * stored data, and success toasts are translated through PGDictionary.
 */
#region Directives

using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup
{
    public class PriceListPageBase : ComponentBase
    {
        #region Injected Services

        [Inject]
        public IDictionaryService _DictionaryService { get; set; }

        [Inject]
        public IToastService _ToastService { get; set; }

        [Inject]
        public IPriceListService _PriceListService { get; set; }

        [Inject]
        private SharedAuthService SharedAuthService { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        #endregion

        #region Parameters

        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;

        #endregion

        #region Public Properties

        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> PGDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Passed to the dictionary service to select which translation set PGDictionary receives.
        /// </summary>
        public int screenid { get; set; } = 26;
        public List<PriceListView> PriceLists { get; set; } = new List<PriceListView>();
        public PriceListView PriceListToDelete { get; set; }
        public SfGrid<PriceListView> PageGrid { get; set; } = new SfGrid<PriceListView>();
        public Dictionary<string, string> TPerms { get; set; }
        public List<string> buttons { get; set; } = new List<string>() { "Search" };
        public string[] InitSearch = new string[] { nameof(PriceListView.PriceListName) };
        public DeleteConfirmModal DeleteConfirmation { get; set; }

        #endregion

        #region Lifecycle Methods

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Permissions are requested under the fixed screen code "IPG"; any exception from
                // these three awaits is rethrown, so initialization stops at the first failure.
                TPerms = await authService.GetUserScreenPerms("IPG");

                PGDictionary = await _DictionaryService.GetDictionary(screenid);

                await GetPriceLists();
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion

        #region Data Fetching Methods

        public async Task GetPriceLists()
        {
            PriceLists = (await _PriceListService.GetCompanyPriceLists()).ToList();
        }

        #endregion

        #region Event Handlers

        public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            // Each input event's current value becomes the grid's search text.
            await PageGrid.SearchAsync(args.Value);
        }

        public string TranslateTxt(string txt)
        {
            // A key missing from the dictionary yields null rather than the original text.
            return PGDictionary.GetValueOrDefault(txt);
        }

        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                // Nothing happens unless the user confirmed and a grid delete actually stored a
                // target row.
                if (deletConfirmed && PriceListToDelete != null)
                {
                    await _PriceListService.DeletePriceList(PriceListToDelete);
                    await GetPriceLists();
                    // Reloading PriceLists alone is followed by an explicit grid refresh so the
                    // removed row disappears from view.
                    await PageGrid.Refresh();
                    DeleteConfirmation.close();
                    _ToastService.ShowSuccess(TranslateTxt("Changes Have Been Saved Successfully"));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves an added or edited row through the service; a delete is held back until the
        /// user confirms it in the modal.
        /// </summary>
        public async Task ActionBeginHandler(ActionEventArgs<PriceListView> args)
        {
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                // Only the "Add" action creates; every other save action is sent as an update.
                if (args.Action == "Add")
                {
                    await _PriceListService.CreatePriceList(args.Data);
                }
                else
                {
                    await _PriceListService.UpdatePriceList(args.Data);
                }
                await GetPriceLists();
                _ToastService.ShowSuccess(TranslateTxt("Changes Have Been Saved Successfully"));
            }
            else if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                // Cancelling stops the grid from removing the row itself; the deletion is finished
                // only by Confirmdelete once the modal answers.
                args.Cancel = true;
                PriceListToDelete = args.Data;
                DeleteConfirmation.Show();
            }
        }

        public async Task CellSelectHandler(CellSelectEventArgs<PriceListView> args)
        {

            // Each entry pairs a row index with a column index; only the first selected cell is
            // used, and an empty selection makes select[0] throw.
            var select = await PageGrid.GetSelectedRowCellIndexesAsync();
            int CurrentEditRowIndex = select[0].Item1;
            int CurrentEditCellIndex = select[0].Item2;

            var ColumnsNames = await PageGrid.GetColumnFieldNamesAsync();
            // The column index is turned into a field name through the grid's own field list,
            // because EditCellAsync needs the field name.
            await PageGrid.EditCellAsync(CurrentEditRowIndex, ColumnsNames[CurrentEditCellIndex]);
        }

        #endregion

        #region Helper Methods

        public string GetDateFormat()
        {
            // Falls back to the day-first pattern "dd/MM/yyyy" when the active company's format is
            // empty.
            if (!SharedAuthService.ActiveCompany.DateFormat.IsNullOrEmpty())
            {
                return SharedAuthService.ActiveCompany.DateFormat;
            }
            else
            {
                return "dd/MM/yyyy";
            }
        }

        #endregion
    }
}
