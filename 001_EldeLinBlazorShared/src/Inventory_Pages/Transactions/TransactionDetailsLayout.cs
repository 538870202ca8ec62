/*
 * Renders a transaction details page inside PageTemplate, filling its four corner slots and its
 * body from the fragments the caller passes in. Each time parameters are set, it looks up the
 * display name of the document type through PurchaseOrderService, but only when DocumentTypeId is
 * non-zero and differs from the last id looked up. Until a name is found, the title link shows
 * BaseRoute. The body stacks the header info grid, the lines grid and a footer that holds the free
 * footer items beside the totals table.
 */
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Frame of a transaction details page: the document type's name linking back to its list and
    /// the reference, the page's buttons, the header fields, the lines grid and the totals. While
    /// IsEmpty is set, EmptyPageContent takes the place of the header, grid and totals.
    /// </summary>
    public class TransactionDetailsLayout : ComponentBase
    {
        /// <summary>
        /// Used here only to fetch the document types for the name lookup.
        /// </summary>
        [Inject] public IPurchaseOrderService PurchaseOrderService { get; set; }

        /// <summary>
        /// Zero means no document type, and no lookup is made.
        /// </summary>
        [Parameter] public byte DocumentTypeId { get; set; }
        /// <summary>
        /// Defaults to empty, so the title link points to "/" until a route is given.
        /// </summary>
        [Parameter] public string BaseRoute { get; set; } = string.Empty;
        [Parameter] public string RefNo { get; set; }
        [Parameter] public bool IsEmpty { get; set; }

        [Parameter] public RenderFragment LeftButtons { get; set; }
        [Parameter] public RenderFragment RightButtons { get; set; }
        [Parameter] public RenderFragment HeaderLeft { get; set; }
        [Parameter] public RenderFragment HeaderRight { get; set; }
        [Parameter] public RenderFragment HeaderInfo { get; set; }
        [Parameter] public RenderFragment GridDiv { get; set; }
        [Parameter] public RenderFragment FooterTableItems { get; set; }
        [Parameter] public RenderFragment FooterItems { get; set; }
        [Parameter] public RenderFragment EmptyPageContent { get; set; }

        /// <summary>
        /// Stays empty when the lookup finds no matching type.
        /// </summary>
        private string DocumentName { get; set; } = string.Empty;
        /// <summary>
        /// Set before the awaited call, so a second parameter set with the same id during that
        /// await does not fetch the types again.
        /// </summary>
        private byte loadedTypeId;

        protected override async Task OnParametersSetAsync()
        {
            if (DocumentTypeId != 0 && DocumentTypeId != loadedTypeId)
            {
                loadedTypeId = DocumentTypeId;
                var types = await PurchaseOrderService.getDocumentTypes();
                // A null list or an id missing from it resets the name to empty, so the title
                // falls back to BaseRoute.
                DocumentName = types?.FirstOrDefault(t => t.Id == DocumentTypeId)?.DocumentName ?? string.Empty;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTemplate>(0);
            builder.AddAttribute(1, "BodyPadding", "10px");
            builder.AddAttribute(2, "TopLeft", (RenderFragment)(top =>
            {
                top.OpenElement(3, "div");
                top.AddAttribute(4, "class", "d-flex align-items-center gap-2 transaction-header-title-text");
                top.OpenElement(5, "a");
                top.AddAttribute(6, "href", "/" + BaseRoute);
                // For example, with BaseRoute "purchases" and no name found, the link reads
                // "purchases" and points to "/purchases".
                top.AddContent(7, string.IsNullOrEmpty(DocumentName) ? BaseRoute : DocumentName);
                top.CloseElement();
                top.AddContent(8, " / ");
                // When HeaderLeft is given it replaces RefNo entirely, so a caller that wants the
                // reference shown must include it.
                if (HeaderLeft != null)
                {
                    top.AddContent(9, HeaderLeft);
                }
                else
                {
                    top.AddContent(10, RefNo);
                }
                top.CloseElement();
            }));
            builder.AddAttribute(11, "TopRight", HeaderRight);
            builder.AddAttribute(12, "BottomLeft", LeftButtons);
            builder.AddAttribute(13, "BottomRight", RightButtons);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(body =>
            {
                // The early return leaves out the header info, the grid and the footer, so
                // EmptyPageContent is the whole body.
                if (IsEmpty)
                {
                    body.AddContent(15, EmptyPageContent);
                    return;
                }
                body.OpenElement(16, "div");
                body.AddAttribute(17, "class", "transaction-header-info");
                // Columns are at least 320px wide and as many as fit: a 1000px body holds three,
                // because 3×320 plus 2×16 of gap is 992.
                body.AddAttribute(18, "style", "display:grid;grid-template-columns:repeat(auto-fill,minmax(320px,1fr));gap:6px 16px;margin-bottom:10px");
                body.AddContent(19, HeaderInfo);
                body.CloseElement();
                body.OpenElement(20, "div");
                body.AddAttribute(21, "class", "GridTableSfGrid");
                body.AddContent(22, GridDiv);
                body.CloseElement();
                body.OpenElement(23, "div");
                body.AddAttribute(24, "class", "footer-batch d-flex justify-content-between gap-3");
                body.OpenElement(25, "div");
                body.AddContent(26, FooterItems);
                body.CloseElement();
                body.OpenElement(27, "table");
                body.AddAttribute(28, "class", "transaction-totals");
                body.OpenElement(29, "tbody");
                // FooterTableItems is placed directly inside tbody, so it should supply tr rows.
                body.AddContent(30, FooterTableItems);
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
