/*
 * Wraps StockHeadersComponent for one document type, forwarding its parameters and building the
 * DataUrl query string from them.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

public class DocHeaders:ComponentBase
{
    /// <summary>
    /// EditorRequired only raises an editor warning, so an omitted value still arrives as 0 or an
    /// empty string.
    /// </summary>
    [Parameter, EditorRequired]
    public byte DocumentTypeId { get; set; }

    [Parameter] public bool ServicesOnly { get; set; }

    [Parameter, EditorRequired]
    public string ScreenCode { get; set; } = string.Empty;
    /// <summary>
    /// The Store caller is used whenever a page, such as DeliveryOrders, leaves CallerId unset.
    /// </summary>
    [Parameter] public int CallerId { get; set; } = (int)CallerClSl.Store;
    [Parameter, EditorRequired] public string BaseRoute { get; set; } = string.Empty;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<StockHeadersComponent>(0);
        __builder.AddAttribute(1, "BaseRoute", (object)(BaseRoute));
        __builder.AddAttribute(2, "CallerId", CallerId);
        __builder.AddAttribute(3, "DocumentTypeId", DocumentTypeId);
        __builder.AddAttribute(4, "ScreenCode", (object)(ScreenCode));
        // The query is rebuilt from the current parameters on every render. With DocumentTypeId 3,
        // CallerId 1 and ServicesOnly false it reads typeId=3&callerId=1&ServicesOnly=False,
        // because bool formats with a capital letter.
        __builder.AddAttribute(5, "DataUrl", (object)($"api/PurchaseOrder/ListDocumentHeaders?typeId={DocumentTypeId}&callerId={CallerId}&ServicesOnly={ServicesOnly}"));
        __builder.AddAttribute(6, "ServicesOnly", (object)(ServicesOnly));
        __builder.CloseComponent();
    }
}
