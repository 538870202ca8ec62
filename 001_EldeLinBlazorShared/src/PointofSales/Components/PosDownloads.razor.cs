/*
 * Code-behind for a Blazor component that lists point-of-sale download history and shows one entry
 * in a dialog. On initialization it awaits the history fetch, then a language dictionary, and only
 * then sets IsRender. Double-clicking a row stores that record in HistoryData and opens the
 * dialog; Close hides it again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public partial class PosDownloads
    {
        #region Inject
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public PosDownloadsService posDownloadsService { get; set; }

        [Inject] public IAuthService authService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        #endregion

        #region Attributes

        public MetaData metaData { get; set; } = new MetaData();
        public PaginationParams pagination { get; set; } = new PaginationParams();
        public List<PosDownloadsView> PosDownloadData { get; set; } = new List<PosDownloadsView>();

        public SfGrid<PosDownloadsView> Grid { get; set; }

        public PosDownloadsView HistoryData { get; set; }
        public bool ShowDialogBox { get; set; }
        public bool IsRender { get; set; }
        public string ModuleCode
        {
            get { return "YPMZE"; }
        }
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        #endregion

        #region Events

        protected override async Task OnInitializedAsync()
        {
            await GetPosDownloadsHistory();
            langDictionary = await dictionaryService.GetDictionary(245);
            // Set only after both awaits finish, so it becomes true only once the history and the
            // dictionary are loaded.
            IsRender = true;
        }

        public async Task GetPosDownloadsHistory()
        {
            var data = await posDownloadsService.GetPosDownloadsHistory();

            // The list has a public setter, so it could have been set to null; recreate it before
            // appending.
            if (PosDownloadData == null)
            {
                PosDownloadData = new List<PosDownloadsView>();
            }

            // Rows are appended, not replaced, so each further call adds the fetched records after
            // the existing ones.
            PosDownloadData.AddRange(data);
        }

        public void ViewHistory(RecordDoubleClickEventArgs<PosDownloadsView> recordClickEventArgs)
        {
            HistoryData = recordClickEventArgs.RowData;
            ShowDialogBox = true;
        }

        public void Close()
        {
            // Only hides the dialog; HistoryData still holds the last double-clicked row.
            ShowDialogBox = false;
        }
        #endregion
    }
}
