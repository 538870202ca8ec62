/*
 * Renders StockHeadersComponent in asset mode and points it at the AssetsGrn header-list endpoint.
 * Unlike AssetDocHeaders, it takes no extra filters, raises no reference-number event and keeps no
 * child reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    public class AssetStockHeaderV2 : ComponentBase
    {
        [Parameter, EditorRequired] public byte DocumentTypeId { get; set; }
        [Parameter, EditorRequired] public string ScreenCode { get; set; } = string.Empty;
        [Parameter] public int CallerId { get; set; } = 1;
        [Parameter, EditorRequired] public string BaseRoute { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "BaseRoute", BaseRoute);
            builder.AddAttribute(2, "CallerId", CallerId);
            builder.AddAttribute(3, "DocumentTypeId", DocumentTypeId);
            builder.AddAttribute(4, "ScreenCode", ScreenCode);
            // Both values go into the query string. For example, DocumentTypeId 7 with CallerId
            // left at 1 gives "api/AssetsGrn/ListDocumentHeaders?typeId=7&callerId=1".
            builder.AddAttribute(5, "DataUrl", $"api/AssetsGrn/ListDocumentHeaders?typeId={DocumentTypeId}&callerId={CallerId}");
            builder.AddAttribute(6, "IsAssets", true);
            builder.CloseComponent();
        }
    }
}
