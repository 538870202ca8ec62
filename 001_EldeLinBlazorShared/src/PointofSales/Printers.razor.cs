/*
 * Code-behind for a point-of-sale page that shows printers in a paged grid. It supports loading
 * more pages, searching, a create/edit dialog and a delete confirmation. GetPrinters fetches the
 * page held in pagination from PrinterService, appends it to printers and refreshes Grid.
 * HandleSearch restarts at page 1 and bumps fetchVersion, so older responses still in flight are
 * dropped. Closing the dialog replays every loaded page through RefreshGrid. Remove only records
 * the id and opens the alert, and ConfirmRemove performs the delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.Services.POSServices;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [
        Authorize
        , Layout(typeof(PointofSalesLayout))
    ]
    public partial class Printers
    {
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public List<PrinterView> printers { get; set; } = new List<PrinterView>();
        public PaginationParams pagination { get; set; } = new PaginationParams() { PageNumber = 1 };
        public MetaData metaData { get; set; } = new MetaData();
        [Inject] public PrinterService PrinterService { get; set; }
        [Inject] public NavigationManager navigationManager { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService toastService { get; set; }
        public SfGrid<PrinterView> Grid { get; set; } = new SfGrid<PrinterView>();
        public bool ShowAlertDialogBox { get; set; } = false;
        public int pageSize { get; set; } = 10;
        public bool IsRendered { get; set; } = false;
        private bool _ShowPrinterInfo;
        public bool ShowPrinterInfo
        {
            get => _ShowPrinterInfo;
            set
            {
                // The early return stops a repeated false from triggering a second reload.
                if (_ShowPrinterInfo == value) return;
                _ShowPrinterInfo = value;
                // IsRendered is set only after the first load, so closing before then does not
                // start a refresh.
                if (value == false && IsRendered)
                {
                    // Closing the dialog reloads, with the list cleared, every page loaded so far.
                    RefreshGrid(true);
                }
            }
        }

        public byte TempId { get; set; }
        public int SelectedPrinter { get; set; } = 0;
        public string AlertMessage { get; set; } = "No Alert Found";
        public bool IsRender { get; set; } = false;

        /// <summary>
        /// The dictionary is loaded before the first fetch, and both flags are set only after it
        /// completes.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(240);
            await GetPrinters();
            IsRendered = true;
            IsRender = true;
        }

        private int fetchVersion;

        public async Task GetPrinters(bool IsRefresh = false)
        {
            // The version is captured before the await; if HandleSearch runs meanwhile, this
            // response is discarded without touching metaData or the list. RefreshGrid does not
            // bump it, so its own sequential fetches are kept.
            var version = fetchVersion;
            var response = await PrinterService.GetPrinters(pagination);
            if (version != fetchVersion)
                return;

            metaData = response.MetaData;
            printers ??= new List<PrinterView>();
            if (IsRefresh)
                printers.Clear();
            printers.AddRange(response.List);
            try
            {
                // Any exception from the grid refresh is ignored, so the list stays updated either
                // way.
                await Grid.Refresh();
            }
            catch (Exception) { }
        }

        public async Task RefreshGrid(bool IsRefresh = false)
        {
            // Pages 1 to the last one loaded, so the same rows come back.
            var lastPage = pagination.PageNumber;
            // Example: with pages 1 to 3 loaded, page 1 is fetched with clearing, then pages 2 and
            // 3 are appended, leaving PageNumber at 3 so GetNextSet continues with page 4.
            pagination.PageNumber = 1;
            await GetPrinters(IsRefresh);
            while (pagination.PageNumber < lastPage)
            {
                pagination.PageNumber++;
                await GetPrinters();
            }
        }

        public async Task HandleSearch()
        {
            pagination.PageNumber = 1;
            fetchVersion++;
            await GetPrinters(true);
        }

        public async Task GetNextSet()
        {
            // The page number is advanced without checking metaData, so the call is made even past
            // the last page.
            pagination.PageNumber += 1;
            await GetPrinters();
        }

        public void GoToPrinter(RecordDoubleClickEventArgs<PrinterView> args)
        {
            SelectedPrinter = args.RowData.Id;
            ShowPrinterInfo = true;
        }

        public void CreatenewPrinter()
        {
            // Id 0 is the value this create path passes to the dialog, as opposed to a real row
            // id.
            SelectedPrinter = 0;
            ShowPrinterInfo = true;
        }

        public void Remove(PrinterView args)
        {
            TempId = args.Id;
            AlertMessage = "Are You Sure? You Want To Delete The Printer.";
            ShowAlertDialogBox = true;
        }

        public async Task ConfirmRemove()
        {
            try
            {
                // After the server delete, the row is removed locally by id instead of refetching.
                // If no row matches, the alert stays open and no toast is shown.
                await PrinterService.DeletePrinter(TempId);

                PrinterView printer = printers.SingleOrDefault(v => v.Id == TempId);

                if (printer != null)
                {
                    printers.Remove(printer);
                    await Grid.Refresh();

                    // The indexer throws if the key is missing, which lands in the catch below.
                    toastService.ShowSuccess(langDictionary["Printer Has been Deleted"]);

                    ShowAlertDialogBox = false;
                    AlertMessage = "No Alert Found";
                }
            }
            catch (Exception err)
            {
                // The exception message is used as a dictionary key, so an unknown message yields
                // a null toast text.
                toastService.ShowError(langDictionary.GetValueOrDefault(err.Message));
            }
        }
    }
}
