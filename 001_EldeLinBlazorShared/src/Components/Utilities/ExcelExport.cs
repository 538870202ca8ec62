/*
 * Renders a single green Excel button that, when clicked, asks a server endpoint for a spreadsheet
 * and hands the response body to a JavaScript saveAs function. A click runs the optional
 * OnActionBegin callback, then reads the grid returned by GetGrid to build a list of column fields
 * and header spans. It then builds a query string from ObjectPatameter's public properties, the
 * grid filter and those lists, and issues a GET request. An IsLoading flag and the captured
 * button's spinner stop overlapping downloads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using Syncfusion.Blazor.Grids;
using System.Collections;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Application.Shared.Extensions;
using System.Web;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class ExcelExport<TValue> : ComponentBase
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private HttpClient httpClient { get; set; }
        [Inject]
        public LanguageHelper LanguageHelper { get; set; }
        [Inject] private HttpClientHelper httpClientHelper { get; set; }


        [Parameter]
        public bool IsDisabled { get; set; }

        [Parameter]
        [EditorRequired]
        public Func<SfGrid<TValue>> GetGrid { get; set; }
        [Parameter]
        public SfGrid<TValue> Grid { get; set; } = new();

        [Parameter]
        [EditorRequired]
        public string FileName { get; set; } = string.Empty;
        [Parameter]
        [EditorRequired]
        public string URL { get; set; } = string.Empty;
        [Parameter]
        public object ObjectPatameter { get; set; } = new();
        [Parameter]
        public bool MultiPage { get; set; }
        [Parameter]
        public bool ShowPlaceholder { get; set; }
        private string Parameter { get; set; } = string.Empty;
        public string ColumnsName { get; set; } = string.Empty;
        public string HeadersName { get; set; } = string.Empty;

        private SfDropDownButton DropdownBtn { get; set; } = new();

        [Parameter]
        public EventCallback OnActionBegin { get; set; }

        public bool IsLoading { get; set; }
        /// <summary>
        /// The label text switches on LanguageHelper.IsRTL and is shown only when ShowPlaceholder
        /// is true.
        /// </summary>
        public string PlaceholderString => LanguageHelper.IsRTL ? "تصدير اكسل" : "Export Excel";

        private MdButton PrintButton { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "FontSize", 2d);
            builder.AddAttribute(2, "IconClass", "fa-solid fa-file-excel");
            builder.AddAttribute(3, "Color", MdButton.Colors.Green);
            // A button click always asks for 50 rows, which GetUrl sends as $top=50.
            builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create(this, () => DownloadXlsx(50)));
            builder.AddAttribute(5, "IsDisabled", IsDisabled);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(7, ShowPlaceholder ? PlaceholderString : "");
            }));
            // Keeps a reference to the rendered button so that DownloadXlsx can start and end its
            // spinner.
            builder.AddComponentReferenceCapture(8, value => PrintButton = (MdButton)value);
            builder.CloseComponent();
        }

        public async Task getHeader()
        {
            // The grid is fetched again on each call, so the latest grid instance is read rather
            // than the Grid parameter's initial value.
            Grid = GetGrid();
            // loop column sfgrid
            if (Grid is null)
            {
                return;
            }
            var x = await Grid.GetVisibleColumnsAsync();
            // This local shadows the ColumnsName property, which is only assigned from it at the
            // end of the method.
            string ColumnsName = string.Empty;
            foreach (var item in x)
            {
                if (item != null && !string.IsNullOrEmpty(item.HeaderText))
                {
                    // Removes '#' and '/' from the header text. This changes the live grid column,
                    // so the grid shows the stripped text afterwards. These characters are not
                    // passed on to the export request.
                    item.HeaderText = item.HeaderText.Replace("#", "")
                                                .Replace("/", "");
                    // Builds pairs such as "Id=No,Name=Full Name," from each visible column's
                    // field and cleaned header.
                    ColumnsName = ColumnsName + item.Field + "=" + item.HeaderText + ",";
                }
            }

            // Drops the trailing comma left by the loop.
            ColumnsName = ColumnsName[..^1];

            // loop parent column and child for sfgrid
            var y = Grid.Columns;
            string Headers = string.Empty;
            foreach (var item in y)
            {
                if (!string.IsNullOrEmpty(item.HeaderText))
                {
                    item.HeaderText = item.HeaderText.Replace("#", "")
                                           .Replace("/", "");
                    if (item.Columns == null)
                    {
                        // A leaf column spans one cell, so a stacked "Address" column with two
                        // children becomes "Address=2".
                        Headers = Headers + item.HeaderText + "=1,";

                    }
                    else
                    {
                        Headers += $"{item.HeaderText}={item.Columns.Count},";
                    }


                }
            }
            Headers = Headers[..^1];
            this.HeadersName = Headers;
            this.ColumnsName = ColumnsName;
        }
        public class HeadersExcel
        {
            public object Value { get; set; }
            public IEnumerable<HeadersExcel> MyProperty { get; set; }

        }
        private async Task DownloadXlsx(int? Take = 50)
        {
            // Ignores a click while a previous download is still running.
            if (IsLoading)
            {
                return;
            }

            // Starts the button spinner before the awaited work. It is ended whether the work
            // succeeds or throws, so later clicks are not blocked.
            PrintButton.StartLoading();
            IsLoading = true;
            try
            {
            // Runs before the headers are read, so the caller can change the grid before its
            // columns are read.
            await OnActionBegin.InvokeAsync();
            if (GetGrid != null)
            {
                await getHeader();
            }


            var url = GetUrl("IsExcel", Take);
            var reponse = await httpClient.GetAsync(url);
            // The whole response body is read as a string and passed unchanged to the JavaScript
            // saveAs function.
            var fileStream = await reponse.Content.ReadAsStringAsync();

            // Adds the current local time to the file name, so repeated exports get distinct
            // names.
            var fileName = $"{FileName}-{DateTime.Now}";
            var exportType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            var type = "xlsx";
            await JSRuntime.InvokeAsync<object>("saveAs", fileName, fileStream, exportType, type);
            }
            finally
            {
            PrintButton.EndLoading();
            IsLoading = false;
            }
        }
        string GetUrl(string type = "IsExcel", int? Take = 50)
        {

            this.Parameter = string.Empty;
            // Each public property of ObjectPatameter becomes an escaped query pair, for example {
            // Id = 5 } gives "?Id=5".
            var properties = ObjectPatameter.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (string.IsNullOrEmpty(Parameter))
                    Parameter += "?";
                else
                    Parameter += "&";
                Parameter += $"{property.Name}={Uri.EscapeDataString($"{property.GetValue(ObjectPatameter, null)}")}";
            }
            // Ensures the fixed export keys that follow start with "?" when there were no
            // properties, or with "&" otherwise.
            if (Parameter.IsNullOrEmpty())
                Parameter += "?";
            else
                Parameter += "&";
            if (GetGrid is not null)
                Parameter += GetGrid.GetFilterString();
            // A Take of 0 leaves out $top; any other value limits the row count, so 50 gives
            // "...&HeadersName=...&$top=50".
            if (Take == 0)
                return $"{URL}{Parameter}{type}=true&ColumnsName={Uri.EscapeDataString(ColumnsName ?? "")}&NameFile={Uri.EscapeDataString(FileName ?? "")}&HeadersName={Uri.EscapeDataString(HeadersName ?? "")}";
            return $"{URL}{Parameter}{type}=true&ColumnsName={Uri.EscapeDataString(ColumnsName ?? "")}&NameFile={Uri.EscapeDataString(FileName ?? "")}&HeadersName={Uri.EscapeDataString(HeadersName ?? "")}&$top={Take}";
        }

        private async void ItemSelected(MenuEventArgs args)
        {
            // The menu item's Id must be an integer string; int.Parse throws on any other value,
            // and "0" requests the export without a $top limit.
            await DownloadXlsx(int.Parse(args.Item.Id));
        }
    }
}
