/*
 * Renders a paged table like the scroll-loaded layout, but without tabs, scroll classes or Url
 * watching, and it passes RowClicked through to each row. Each item becomes a TableBody, and the
 * last one is observed, so scrolling it into view calls GetNextItems to fetch and append the next
 * page. Nothing here fetches the first page. A caller must invoke Search or GetNextItems, or pass
 * in items, before scrolling can load more.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class TableLayout2<TItem> : ComponentBase
    {
        [Parameter] public int PageSize { get; set; } = 20;
        [Parameter] public string Url { get; set; } = string.Empty;
        [Parameter] public RenderFragment? TableHeader { get; set; }
        /// <summary>
        /// Has no list of its own, so the parent must pass one before the first render, because the
        /// row loop enumerates it.
        /// </summary>
        [Parameter] public List<TItem> Items { get; set; } = null!;
        [Parameter] public EventCallback<TItem> RowClicked { get; set; } = default!;
        [Parameter] public RenderFragment<TItem> TableRow { get; set; } = default!;
        [Parameter] public RenderFragment<TItem> TableRow2 { get; set; } = default!;
        [Parameter] public bool NestedRow { get; set; }

        [Inject] public HttpClientHelper httpClientHelper { get; set; } = default!;
        public MetaData? metaData { get; set; } = null;
        /// <summary>
        /// Starts at page 1, so a first GetNextItems without Search requests page 1.
        /// </summary>
        public PaginationParams paginationParams { get; set; } = new() { PageNumber = 1 };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "table-container");
            builder.OpenElement(2, "table");
            builder.OpenElement(3, "thead");
            builder.OpenElement(4, "tr");
            if (TableRow2 is not null)
            {
                builder.OpenComponent<TableHeaderColumn>(5);
                builder.CloseComponent();
            }
            builder.AddContent(6, TableHeader);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(7, "tbody");
            builder.AddAttribute(8, "class", "curved-bottom curved-top");
            foreach (var (item, index) in Items.Select((row, i) => (row, i)))
            {
                builder.OpenComponent<TableBody<TItem>>(9);
                builder.AddAttribute(10, "RowClicked", RowClicked);
                builder.AddAttribute(11, "value", item);
                builder.AddAttribute(12, "TableRow", TableRow);
                builder.AddAttribute(13, "TableRow2", TableRow2);
                builder.AddAttribute(14, "GetNextItems", EventCallback.Factory.Create(this, GetNextItems));
                builder.AddAttribute(15, "HasNestedData", NestedRow);
                builder.AddAttribute(16, "IsLastRow", index == Items.Count - 1);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        public async Task GetNextItems()
        {
            if (string.IsNullOrEmpty(Url))
                return;
            if (metaData is not null && metaData.HasNext == false)
                return;

            // Url must already contain "?", because PageNumber, PageSize and the escaped
            // SearchString are appended with "&". For example, "api/items?x=1" on page 1 with size
            // 20 becomes "api/items?x=1&PageNumber=1&PageSize=20&SearchString=".
            var res = await httpClientHelper.Get<PagedList<TItem>>($"{Url}&PageNumber={paginationParams.PageNumber}&PageSize={PageSize}&SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}", true);
            if (Items is null)
                Items = res.List;
            else
                Items.AddRange(res.List);
            metaData = res.MetaData;
            // The page counter advances only once the response has been appended.
            paginationParams.PageNumber++;
        }

        public async Task Search(string SearchString)
        {
            paginationParams.PageNumber = 1;
            paginationParams.SearchString = SearchString;
            metaData = null;
            // Empties the parent-supplied list in place before page one is requested again.
            Items.Clear();
            await GetNextItems();
        }
    }
}
