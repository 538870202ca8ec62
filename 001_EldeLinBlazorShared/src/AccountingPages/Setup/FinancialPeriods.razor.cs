/*
 * Drives the financial periods page: a grid of financial years, their months, toolbar add, delete,
 * and closing months and years. Initialisation loads translations, the permissions for screen
 * "AFP" and the years. It then sets Render, so later calls to GetDataAndRefreshGrids also refresh
 * both grids. A grid add is posted in ActionBeginHandler, and ActionCompleteHandler reloads the
 * data after any save. A delete the service refuses cancels the grid's delete. CloseMonth and
 * CloseYear call the service and then flip local IsClosed flags.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.helper;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    public class FinancialPeriodsBase : ComponentBase
    {
        #region Properties
        [Inject]
        public IFinancialYearsService FinancialYearsService { get; set; }
        public SfGrid<FinancialMonthsView> FinancialMonthsGrid { get; set; }

        /// <summary>
        /// Defaults to 1 January and 31 December of the local year at the time the component is
        /// constructed, for example 1/1 and 31/12 of that year.
        /// </summary>
        public DateTime startDate = new DateTime(DateTime.Now.Year, 1, 1);

        public DateTime endDate = new DateTime(DateTime.Now.Year, 12, 31);

        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public IDictionaryService Dictionary { get; set; }
        /// <summary>
        /// Uses GetValueOrDefault, so an unknown text gives null instead of throwing as the indexer
        /// would.
        /// </summary>
        public string Translate(string Txt)
        {
            return PDictionary.GetValueOrDefault(Txt);
        }

        [Inject]
        public IAuthService AuthService { get; set; }
        #region Variables

        public List<FinancialYearsView> FinancialYears { get; set; } = new();
        public SfGrid<FinancialYearsView> FinancialYearsGrid { get; set; } = new();
        #endregion
        #endregion
        public Dictionary<string, string> PDictionary { get; set; } = new();
        public Dictionary<string, string> Claims { get; set; }
        public DraftDocumentsModal DraftDocumentsModal { get; set; } = new();
        /// <summary>
        /// Stays false during the first load, so GetDataAndRefreshGrids called from initialisation
        /// only fills FinancialYears and does not refresh the grids.
        /// </summary>
        public bool Render { get; set; } = false;


        protected override async Task OnInitializedAsync()
        {
            try
            {
                PDictionary = await Dictionary.GetDictionary((int)Enums.Dictionary.FinancialPeriods);
                Claims = await AuthService.GetUserScreenPerms("AFP");
                await GetDataAndRefreshGrids();
                Render = true;
            }
            catch (Exception ex)
            {
                ToastService.ShowError(ex.Message);
            }
        }

        public async Task GetDataAndRefreshGrids()
        {
            // Always replaces the whole list with a fresh copy from the service, then refreshes
            // only the grids that exist.
            FinancialYears = (await FinancialYearsService.Get()).ToList();
            if (Render)
            {
                if (FinancialYearsGrid != null)
                {
                    await FinancialYearsGrid.Refresh();
                }
                if (FinancialMonthsGrid != null)
                {
                    await FinancialMonthsGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// To Handle grid toolbar button click events
        /// </summary>
        /// <param name="Args"></param>
        public async Task OnClicked(ClickEventArgs Args)
        {
            // Only the toolbar item with Id "add" is handled. Any other item is ignored here.
            if (Args.Item.Id == "add")
            {
                await FinancialYearsGrid.AddRecordAsync();
            }
        }

        /// <summary>
        /// Actions to be performed before grid action
        /// </summary>
        /// <param name="Args"></param>
        public async Task ActionBeginHandler(ActionEventArgs<FinancialYearsView> Args)
        {
            try
            {
                // A save that is not an add does nothing in this handler. ActionCompleteHandler
                // still reloads after it.
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    // A failed add is reported to the user, but the grid is still refreshed.
                    // ActionCompleteHandler then reloads the data.
                    if (Args.Action == "Add")//In case of Insert
                    {
                        try
                        {
                            await FinancialYearsService.Add(Args.Data);
                            ToastService.ShowSuccess(Translate("Add Successfully"));
                        }
                        catch (Exception ex)
                        {
                            ToastService.ShowError(ex.Message);
                        }
                        await FinancialYearsGrid.Refresh();
                    }
                }
                else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)//In case of delete
                {
                    // Delete reports success as a bool. On false, cancelling the action keeps the
                    // row in the grid, and a warning explains why.
                    var Deleted = await FinancialYearsService.Delete(Args.Data.Id);
                    if (!Deleted)
                    {
                        Args.Cancel = true;
                        ToastService.ShowWarning(Translate("Can not delete this year because it is associated with a transaction"));
                    }
                    else
                    {
                        await GetDataAndRefreshGrids();
                        ToastService.ShowSuccess(Translate("Delete Successfully"));
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception during a save or delete cancels the grid action, so the grid does
                // not apply the change locally.
                Args.Cancel = true;
                ToastService.ShowError(ex.Message);
            }

        }

        /// <summary>
        /// Actions to be performed after grid action
        /// </summary>
        /// <param name="Args"></param>
        public async void ActionCompleteHandler(ActionEventArgs<FinancialYearsView> Args)
        {
            try
            {
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    await GetDataAndRefreshGrids();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowError(ex.Message);
            }
        }

        public async Task CloseMonth(FinancialMonthsView financialMonth)
        {

            try
            {
                // Once the call succeeds, the month's flag is inverted locally without a reload,
                // so the same call both closes and reopens. For example, IsClosed goes from false
                // to true, or from true to false.
                await FinancialYearsService.CloseMonth(financialMonth.Id);

                financialMonth.IsClosed = !financialMonth.IsClosed;

                // If the month's year is marked closed locally, it is marked open. If no year
                // matches, a new empty object takes the change and is discarded.
                var year = FinancialYears.FirstOrDefault(v => v.Id == financialMonth.FinancialYearId) ?? new();

                if (year.IsClosed)
                {
                    year.IsClosed = !year.IsClosed;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Not Closed");
                await DraftDocumentsModal.openDialog(financialMonth.Id);
            }

        }

        /// <summary>
        /// On success the local flag is inverted. Exceptions are swallowed, and the reload runs in
        /// both cases, so the grids end up showing the service's state either way.
        /// </summary>
        public async Task CloseYear(FinancialYearsView financialYear)
        {
            try
            {

                await FinancialYearsService.CloseYear(financialYear.Id);

                financialYear.IsClosed = !financialYear.IsClosed;

            }
            catch (Exception ex)
            {
            }
            await GetDataAndRefreshGrids();

        }

    }
}
