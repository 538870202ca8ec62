/*
 * Wraps StockHeadersComponent for asset documents and passes its parameters through. It builds the
 * list endpoint from the document type and caller id, and re-raises the child's reference-number
 * event through its own ReferenceNumber callback. It also keeps a reference to the child so a
 * parent can call ClearFiltering on it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    public class AssetDocHeaders : ComponentBase
    {
        [Parameter, EditorRequired] public byte DocumentTypeId { get; set; }
        [Parameter, EditorRequired] public string ScreenCode { get; set; } = string.Empty;
        [Parameter] public int CallerId { get; set; } = 1;
        [Parameter, EditorRequired] public string BaseRoute { get; set; } = string.Empty;
        [Parameter] public EventCallback<string> ReferenceNumber { get; set; }
        [Parameter] public List<WhereFilter>? ExtraFilters { get; set; }

        /// <summary>
        /// Set by the reference capture during rendering, so it is null until the first render
        /// finishes; ClearFiltering must not be called before then.
        /// </summary>
        public StockHeadersComponent HeadersList { get; set; }
        public async Task ClearFiltering()
        {
            await HeadersList.ClearFiltering();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "ExtraFilters", ExtraFilters);
            builder.AddAttribute(2, "BaseRoute", BaseRoute);
            builder.AddAttribute(3, "CallerId", CallerId);
            builder.AddAttribute(4, "DocumentTypeId", DocumentTypeId);
            builder.AddAttribute(5, "ScreenCode", ScreenCode);
            // With DocumentTypeId 14 and CallerId left at 1, this yields
            // "api/AssetsDocument/ListDocumentHeaders?typeId=14&callerId=1".
            builder.AddAttribute(6, "DataUrl", $"api/AssetsDocument/ListDocumentHeaders?typeId={DocumentTypeId}&callerId={CallerId}");
            builder.AddAttribute(7, "IsAssets", true);
            // This component is the receiver, so Blazor re-renders it after the parent's handler
            // completes; if ReferenceNumber has no delegate, the invocation does nothing.
            builder.AddAttribute(8, "ReferenceNumber", EventCallback.Factory.Create<string>(this, async (e) => await ReferenceNumber.InvokeAsync(e)));
            builder.AddComponentReferenceCapture(9, component => HeadersList = (StockHeadersComponent)component);
            builder.CloseComponent();
        }
    }
}
