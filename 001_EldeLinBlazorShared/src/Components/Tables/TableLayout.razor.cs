/*
 * Renders a paged table that fetches its rows over HTTP and grows as the user scrolls. It cascades
 * itself to descendants, which lets TableTab set ActiveTab and register names in Tabs. Each item
 * becomes a TableBody, and only the last one is observed. When that row becomes visible,
 * GetNextItems requests the page after the one already loaded and appends it to Items. A change of
 * Url triggers Search, which resets paging and clears the list before loading page one again.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class TableLayout<TItem> : ComponentBase
    {
        [Parameter] public bool Scrollable { get; set; }
        [Parameter] public bool NestedRow { get; set; }
        [Parameter] public int PageSize { get; set; } = 20;
        [Parameter] public string Url { get; set; } = string.Empty;
        [Parameter] public RenderFragment? TabsTemplate { get; set; }
        [Parameter] public RenderFragment? TableHeader { get; set; }
        [Parameter] public List<TItem> Items { get; set; } = new List<TItem>();
        [Parameter] public RenderFragment<TItem> TableRow { get; set; } = default!;
        [Parameter] public RenderFragment<TItem> TableRow2 { get; set; } = default!;

        [Inject] public HttpClientHelper httpClientHelper { get; set; } = default!;
        /// <summary>
        /// Holds paging data from the latest response. Null means nothing has loaded since the last
        /// reset, so GetNextItems does not stop on HasNext.
        /// </summary>
        public MetaData? metaData { get; set; } = null;
        public PaginationParams paginationParams { get; set; } = new();
        public List<string> Tabs { get; set; } = new List<string>();

        public bool HasExtraParams { get; set; } = false;
        /// <summary>
        /// Holds the last Url that triggered a load. Because it starts empty, an empty Url on the
        /// first parameter pass loads nothing.
        /// </summary>
        private string PrevUrl { get; set; } = string.Empty;
        public string? ActiveTab { get; set; } = null;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<TableLayout<TItem>>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // Goes on the section, table and thead alike. A non-scrollable table gets an empty
                // class there and "curved-bottom" on the tbody.
                string scrollClass = Scrollable ? "scroll" : "";
                content.OpenElement(3, "section");
                content.AddAttribute(4, "class", "table-container " + scrollClass);
                content.OpenElement(5, "table");
                content.AddAttribute(6, "class", scrollClass);
                content.OpenElement(7, "thead");
                content.AddAttribute(8, "class", scrollClass);
                if (TabsTemplate is not null)
                {
                    content.OpenElement(9, "tr");
                    content.OpenElement(10, "td");
                    content.AddAttribute(11, "style", "width:100%; flex-wrap: wrap;");
                    content.AddAttribute(12, "class", "d-flex gap-2");
                    content.AddContent(13, TabsTemplate);
                    content.CloseElement();
                    content.CloseElement();
                }
                content.OpenElement(14, "tr");
                // Adds an empty 5% header cell to line up with the toggle cell that each TableBody
                // puts first when HasNestedData is true.
                if (NestedRow)
                {
                    content.OpenComponent<TableHeaderColumn>(15);
                    content.AddAttribute(16, "Width", "5%");
                    content.CloseComponent();
                }
                content.AddContent(17, TableHeader);
                content.CloseElement();
                content.CloseElement();
                content.OpenElement(18, "tbody");
                content.AddAttribute(19, "class", Scrollable ? "scroll" : "curved-bottom");
                foreach (var (item, index) in Items.Select((row, i) => (row, i)))
                {
                    content.OpenComponent<TableBody<TItem>>(20);
                    content.AddAttribute(21, "value", item);
                    content.AddAttribute(22, "TableRow", TableRow);
                    content.AddAttribute(23, "TableRow2", TableRow2);
                    content.AddAttribute(24, "GetNextItems", EventCallback.Factory.Create(this, GetNextItems));
                    content.AddAttribute(25, "HasNestedData", NestedRow);
                    // Only the final item gets the observer; with 20 items that is index 19. With
                    // no items, no row is observed and more pages come only from Search.
                    content.AddAttribute(26, "IsLastRow", index == Items.Count - 1);
                    content.CloseComponent();
                }
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            await InvokeAsync(async () =>
            {
                // Only a Url different from the last one loaded resets and reloads; re-renders
                // with an unchanged Url fetch nothing.
                if (PrevUrl == Url)
                    return;
                // This is recorded before awaiting Search, so a parameter pass that arrives while
                // the request is pending sees the same Url and starts no second load.
                PrevUrl = Url;
                paginationParams.PageSize = PageSize;
                await Search(paginationParams.SearchString);
                StateHasChanged();
            });
        }

        public async Task GetNextItems()
        {
            if (string.IsNullOrEmpty(Url))
                return;
            // Once the server reports no next page, further scroll triggers return without a
            // request until Search clears metaData.
            if (metaData is not null && metaData.HasNext == false)
                return;

            // Url must already contain a query string, because the paging values are appended with
            // '&'. For example, "api/items?x=1" on page 2 with size 20 becomes
            // "api/items?x=1&PageNumber=2&PageSize=20&SearchString=". The search text is escaped.
            var res = await httpClientHelper.Get<PagedList<TItem>>($"{Url}&PageNumber={paginationParams.PageNumber}&PageSize={PageSize}&SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}", true);
            if (Items is null)
                Items = res.List;
            else
                Items.AddRange(res.List);
            metaData = res.MetaData;
            // The page number advances only after the response has been appended, so page 1 is
            // followed by page 2 on the next call.
            paginationParams.PageNumber++;
        }

        public async Task Search(string SearchString)
        {
            paginationParams.PageNumber = 1;
            paginationParams.SearchString = SearchString;
            metaData = null;
            // This clears the list object the parent passed in, so the parent's list is emptied as
            // well.
            Items.Clear();
            await GetNextItems();
        }
    }
}
