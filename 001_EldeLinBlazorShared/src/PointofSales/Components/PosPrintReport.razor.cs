/*
 * Prints a point-of-sale report on demand and records each retrieval with a reason before the
 * report is fetched. Print asks the retrieval service whether a record already exists for this
 * shift, report type and user. If one exists, it opens a reason box so the user picks a reason
 * type, and for type 6 also types text. If none exists, it saves a record with reason type 7
 * straight away. Saving always ends in FetchReport, which downloads the report as a Base64 string
 * from Url and opens the dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public partial class PosPrintReport
    {
        [Inject]
        public HttpClientHelper httpClient { get; set; } = null!;

        [Inject]
        public LanguageHelper _languageHelper { get; set; } = null!;


        [Inject]
        public PosReportRetrivalRecService posReportRetrivalRecService { get; set; } = null!;

        [Parameter]
        public string Url { get; set; } = string.Empty;

        [Parameter]
        public string UrlName { get; set; } = string.Empty;

        [Parameter]
        public string PdfDialogBosHeader { get; set; } = string.Empty;

        [Parameter]
        public string PlaceHolder { get; set; } = string.Empty;

        [Parameter]
        public double FontSize { get; set; } = 1.5;

        [Parameter]
        public bool IsEnglish { get; set; } = true;

        [Parameter]
        public bool ShowPrintButton { get; set; } = true;

        /// <summary>
        /// Base64 holds the report body returned by Url; FetchReport replaces it on every
        /// successful fetch.
        /// </summary>
        public string Base64 { get; set; } = string.Empty;

        public string PrintReason { get; set; } = string.Empty;

        private bool _showReasonBox;

        private SfDialog Dialog { get; set; } = new SfDialog();

        private SfDropDownButton DropdownBtn { get; set; } = new SfDropDownButton();

        private MdButton PrintButton { get; set; } = new MdButton();

        public List<ReportRetrivalRznTypeView> ReasonTypes { get; set; } = new();


        [Parameter] public int ShiftId { get; set; }
        [Parameter] public int ReportType { get; set; }
        [Parameter] public int UserId_XReport { get; set; }

        [Inject] public IDictionaryService dictionaryService { get; set; }

        /// <summary>
        /// Closing the box resets the reason state, so reopening always starts clean: reason text
        /// empty and reason type back to 7. Setting it to its current value does nothing.
        /// </summary>
        public bool ShowReasonBox
        {
            get { return _showReasonBox; }
            set
            {
                if (_showReasonBox != value)
                {
                    _showReasonBox = value;
                    if (_showReasonBox == false)
                    {
                        IsLoading = false;
                        ShowReasonBox = false;
                        PrintReason = string.Empty;
                        reasonChecked = 7;
                    }
                }
            }
        }
        public string ToolTip
        {
            get
            {
                return _languageHelper.IsRTL ? "طباعة" : "Print";
            }
        }
        public bool IsLoading { get; set; }
        public bool EnableReasonBox { get; set; }
        private int reasonChecked { get; set; }
        public Dictionary<string, string> langDictionary { get; set; }
        public bool IsRender { get; set; }
        /// <summary>
        /// Loads the language dictionary and the selectable reason types before rendering; IsRender
        /// is set only after both awaits finish.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(1336);
            ReasonTypes = await posReportRetrivalRecService.GetReportRetrivalRznTypes();
            IsRender = true;
        }

        /// <summary>
        /// int.Parse throws if the selected value is not numeric. Only reason type 6 enables the
        /// free-text box. Any other choice clears text typed earlier, so it cannot be saved with
        /// the wrong type.
        /// </summary>
        private void ValueChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            var vl = args.Value;
            string value = vl.ToString();
            reasonChecked = int.Parse(value);
            if (reasonChecked == 6)
            {
                EnableReasonBox = true;
            }
            else
            {
                EnableReasonBox = false;
                PrintReason = string.Empty;
            }

        }
        public async Task Print()
        {
            PrintButton.StartLoading();
            // When this returns true, the report was already retrieved, so the user must give a
            // reason before printing again.
            bool check = await posReportRetrivalRecService.CheckretrivalRecordExsistance(ShiftId, ReportType, UserId_XReport);
            if (check)
            {
                // Reason type 0 means no choice has been made yet; the box's controls then set the
                // real value through ValueChange.
                reasonChecked = 0;
                ShowReasonBox = true;
            }
            else
            {
                reasonChecked = 7;
                PrintReason = string.Empty;
                await savePrintReason();
            }
        }
        public async Task savePrintReason()
        {
            // UserAssociationId is filled only for report type 1; for other types it stays null.
            // Id and the name fields are left empty here.
            var reason = new ReportRetrivalHistoryView
            {
                Id = 0,
                ReportTypeid = ReportType,
                ReportName = string.Empty,
                UserId = 0,
                UserName = string.Empty,
                RetrivalDate = DateTime.Now,
                Reason = PrintReason,
                ReasonTypeid = reasonChecked,
                ReasonTypeName = string.Empty,
                ShiftAssocationId = ShiftId,
                UserAssociationId = ReportType == 1 ? UserId_XReport : null,
            };

            await posReportRetrivalRecService.AddNewretrivalRecord(reason);
            await FetchReport();
        }

        /// <summary>
        /// The IsLoading check drops repeated clicks while a fetch is still running.
        /// </summary>
        public async Task FetchReport()
        {
            if (IsLoading)
                return;
            // This must come before IsLoading is set to true. Closing the box resets IsLoading to
            // false, which would clear the guard if the order were reversed.
            ShowReasonBox = false;
            PrintButton.StartLoading();
            IsLoading = true;
            try
            {
                // The finally block stops the button spinner and clears IsLoading even if the
                // download or the dialog throws. The exception still propagates, and the reset
                // lines after the block are then skipped.
                Base64 = await httpClient.Get<string>(Url, true);
                await Dialog.ShowAsync();
            }
            finally
            {
                PrintButton.EndLoading();
                IsLoading = false;
            }
            ShowReasonBox = false;
            reasonChecked = 7;
        }
    }
}
