/*
 * Authorized inventory page that shows one goods-received record, either new or tied to a purchase
 * order id from the route, by handing fixed settings plus its two parameters to
 * GrnDetailsComponent. Below that it renders ScreenExplantionComp for the same screen, choosing
 * one of two customizations by whether POId is zero. The page holds no state of its own, and the
 * router sets both parameters before each render.
 */
#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    /// <summary>
    /// Both routes reach the same page. /Grns/New supplies no POId segment, so POId keeps its
    /// default of 0, while /Grns/42 sets it to 42. The :int constraint means a non-numeric segment
    /// matches neither route.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Microsoft.AspNetCore.Components.Layout(typeof(EldeLin.Blazor.Shared.Inventory_Pages.InventoryLayout))]
    [Microsoft.AspNetCore.Components.RouteAttribute("/Grns/{POId:int}")]
    [Microsoft.AspNetCore.Components.RouteAttribute("/Grns/New")]
    public class GrnDetails : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Frames are emitted in a fixed order: the details component first, then exactly one
        /// explanation component. Each call carries a constant sequence number that the renderer
        /// uses to match frames between renders, so these numbers must stay unique and unchanged.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<GrnDetailsComponent>(0);
            // Constants identify the document type, screen, route base and module to the shared
            // details component; only POId and RetrieveReferenceNumber vary per request.
            __builder.AddAttribute(1, "DocumentTypeId", (byte)3);
            __builder.AddAttribute(2, "POId", 
#nullable restore
#line (4,84) - (4,89) 1 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
POId

#line default
#line hidden
#nullable disable
            );
            __builder.AddAttribute(3, "ScreenCode", "PGRN");
            __builder.AddAttribute(4, "BaseRoute", "Grns");
            __builder.AddAttribute(5, "RetrieveReferenceNumber", 
#nullable restore
#line (4,186) - (4,213) 1 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
RetrieveReferenceNumber

#line default
#line hidden
#nullable disable
            );
            __builder.AddAttribute(6, "ModuleCode", "INV");
            __builder.CloseComponent();
#nullable restore
#line 6 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
 // Zero stands for a new record, whether reached by /Grns/New or by /Grns/0, and keeps the plain
 // multiline comment; any other id selects the custom variant. The two branches use separate
 // sequence ranges, 7 to 10 and 11 to 14, so switching between them replaces the component rather
 // than patching it.
 if (POId == 0)
{

#line default
#line hidden
#nullable disable
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(7);
            __builder.AddAttribute(8, "Screenid", (
#nullable restore
#line 10 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
                                              (int)GRN.New

#line default
#line hidden
#nullable disable
            ));
            __builder.AddAttribute(9, "Customid", (
#nullable restore
#line 10 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
                                                                 (int?)ScreenCustomization.MultilineComment

#line default
#line hidden
#nullable disable
            ));
            __builder.AddAttribute(10, "CallerId", (
#nullable restore
#line 10 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
                                                                                                (int)Common.GruopButtonCallerId.ViewDoc

#line default
#line hidden
#nullable disable
            ));
            __builder.CloseComponent();
#nullable restore
#line 11 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
}
else
{

#line default
#line hidden
#nullable disable
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(11);
            __builder.AddAttribute(12, "Screenid", (
#nullable restore
#line 14 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
                                              (int)GRN.New

#line default
#line hidden
#nullable disable
            ));
            __builder.AddAttribute(13, "Customid", (
#nullable restore
#line 14 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
                                                                 (int?)ScreenCustomization.MultilineComment_Custom

#line default
#line hidden
#nullable disable
            ));
            __builder.AddAttribute(14, "CallerId", (
#nullable restore
#line 14 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
                                                                                                (int)Common.GruopButtonCallerId.ViewDoc

#line default
#line hidden
#nullable disable
            ));
            __builder.CloseComponent();
#nullable restore
#line 15 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
#nullable restore
#line 22 "D:\Projects\CSharpProj\EldeLin.Blazor.Client\EldeLin.Blazor.Shared\Inventory_Pages\Transactions\Purchases\GrnDetails.razor"
       
    
    /// <summary>
    /// Bound from the {POId:int} route segment; stays 0 on the New route.
    /// </summary>
    [Microsoft.AspNetCore.Components.ParameterAttribute]
    public int POId { get; set; } // PO Id

    /// <summary>
    /// Filled from the query string entry whose key matches this property name, for example
    /// ?RetrieveReferenceNumber=R-7. When the entry is absent the value is null and is passed on to
    /// the details component as null.
    /// </summary>
    [Microsoft.AspNetCore.Components.SupplyParameterFromQueryAttribute, Microsoft.AspNetCore.Components.ParameterAttribute]
    public string RetrieveReferenceNumber { get; set; }

#line default
#line hidden
#nullable disable
    }
}
#pragma warning restore 1591
