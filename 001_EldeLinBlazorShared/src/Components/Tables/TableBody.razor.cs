/*
 * Renders one data row of a table and, when expanded, a second detail row built from TableRow2.
 * With HasNestedData, a narrow first cell holds a toggle icon that flips ShowNestedRow, and
 * SetRotaionClass turns the icon to match. The last row of a list is wrapped in an
 * IntersectionObserve component, and once that row scrolls into view AsyncOperation is rendered
 * with GetNextItems, which ties this row to the parent layout's paging. Double-clicking either
 * kind of row invokes RowClicked with the row's value.
 */
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class TableBody<TItem> : ComponentBase
    {
        [Parameter] public bool IsLastRow { get; set; }
        [Parameter] public TItem value { get; set; }
        [Parameter] public bool HasNestedData { get; set; }
        [Parameter] public EventCallback GetNextItems { get; set; }
        [Parameter] public EventCallback<TItem> RowClicked { get; set; }
        [Parameter] public RenderFragment<TItem> TableRow { get; set; }
        [Parameter] public RenderFragment<TItem> TableRow2 { get; set; }

        /// <summary>
        /// This is component state, not a parameter, so each row keeps its own expanded flag across
        /// parent re-renders; it starts collapsed.
        /// </summary>
        public bool ShowNestedRow { get; set; } = false;

        /// <summary>
        /// Gives "fa-rotate-180" while expanded and an empty string while collapsed; the result is
        /// appended to the icon's fixed classes.
        /// </summary>
        public string SetRotaionClass
        {
            get
            {
                if (!ShowNestedRow)
                    return "";
                return "fa-rotate-180";
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both branches build the same row, but the observed one also wraps it and captures
            // its element. Distinct sequence numbers keep the branches apart in Blazor's diff when
            // IsLastRow changes after more items load.
            if (IsLastRow)
            {
                builder.OpenComponent<IntersectionObserve>(0);
                builder.AddAttribute(1, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => rowBuilder =>
                {
                    rowBuilder.OpenElement(2, "tr");
                    rowBuilder.AddAttribute(3, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RowClicked.InvokeAsync(value)));
                    // Hands the rendered tr to the observer's context, so the visibility check
                    // targets this row.
                    rowBuilder.AddElementReferenceCapture(4, elementRef => context.Ref.Current = elementRef);
                    if (HasNestedData)
                    {
                        rowBuilder.OpenComponent<TableColumn>(5);
                        rowBuilder.AddAttribute(6, "Width", "5%");
                        rowBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(cellBuilder =>
                        {
                            cellBuilder.OpenElement(8, "div");
                            // The callback's receiver is this component, so after the toggle it
                            // re-renders and the detail row appears or disappears.
                            cellBuilder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowNestedRow = !ShowNestedRow; }));
                            cellBuilder.OpenElement(10, "i");
                            cellBuilder.AddAttribute(11, "class", "fa-solid fa-sort-down " + SetRotaionClass);
                            cellBuilder.CloseElement();
                            cellBuilder.CloseElement();
                        }));
                        rowBuilder.CloseComponent();
                    }
                    rowBuilder.AddContent(12, TableRow(value));
                    rowBuilder.CloseElement();
                    // This is true only while the observed row is on screen, so AsyncOperation is
                    // rendered only then and dropped otherwise.
                    if (context.IsIntersecting)
                    {
                        rowBuilder.OpenComponent<AsyncOperation>(13);
                        rowBuilder.AddAttribute(14, "AsyncOpertaion", GetNextItems);
                        rowBuilder.CloseComponent();
                    }
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(15, "tr");
                builder.AddAttribute(16, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RowClicked.InvokeAsync(value)));
                if (HasNestedData)
                {
                    builder.OpenComponent<TableColumn>(17);
                    builder.AddAttribute(18, "Width", "5%");
                    builder.AddAttribute(19, "ChildContent", (RenderFragment)(cellBuilder =>
                    {
                        cellBuilder.OpenElement(20, "div");
                        cellBuilder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowNestedRow = !ShowNestedRow; }));
                        cellBuilder.OpenElement(22, "i");
                        cellBuilder.AddAttribute(23, "class", "fa-solid fa-sort-down " + SetRotaionClass);
                        cellBuilder.CloseElement();
                        cellBuilder.CloseElement();
                    }));
                    builder.CloseComponent();
                }
                builder.AddContent(24, TableRow(value));
                builder.CloseElement();
            }

            // Sits outside both branches, so the detail row can follow either kind of row. The
            // empty 5% TableColumn is a blank spacer under the toggle cell.
            if (ShowNestedRow)
            {
                builder.OpenElement(25, "tr");
                builder.OpenComponent<TableColumn>(26);
                builder.AddAttribute(27, "Width", "5%");
                builder.CloseComponent();
                builder.AddContent(28, TableRow2(value));
                builder.CloseElement();
            }
        }
    }
}
