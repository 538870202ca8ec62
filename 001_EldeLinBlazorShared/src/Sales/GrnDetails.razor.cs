/*
 * Sales-return pages host the shared GrnDetailsComponent, fixing its document type, base route,
 * screen code and module code for Sales. The route id and an optional query value pass through
 * unchanged. Below it, one ScreenExplantionComp renders, and its Customid depends on whether a new
 * or an existing record is shown.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;


namespace EldeLin.Blazor.Shared.Sales
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/SReturns/New")]
    [Route("/SAL/SReturns/{POId:int}")]
    public class SalesReturnsDetails : ComponentBase
    {
        /// <summary>
        /// Stays 0 on the /SAL/SReturns/New route, which has no id segment; the {POId:int} route
        /// only matches numeric ids.
        /// </summary>
        [Parameter] public int POId { get; set; }
        /// <summary>
        /// Filled from the query-string key of the same name; null when the URL has no such key.
        /// </summary>
        [SupplyParameterFromQuery]
        [Parameter] public string RetrieveReferenceNumber { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.GrnDetailsComponent>(0);
            __builder.AddAttribute(1, "DocumentTypeId", (Byte)30);
            __builder.AddAttribute(2, "POId", POId);
            __builder.AddAttribute(3, "BaseRoute", "SAL/SReturns");
            __builder.AddAttribute(4, "ScreenCode", "SRTN");
            __builder.AddAttribute(5, "ModuleCode", "SAL");
            __builder.AddAttribute(6, "RetrieveReferenceNumber", RetrieveReferenceNumber);
            __builder.CloseComponent();

            // POId is 0 on the New route, so 128 goes with a new return and 126 with an opened
            // one. The two branches use separate sequence numbers, so the diff sees them as
            // different frames.
            if (POId == 0)
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(7);
                __builder.AddAttribute(8, "Screenid", 25);
                __builder.AddAttribute(9, "Customid", (Int32?)128);
                __builder.AddAttribute(10, "CallerId", 7);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(11);
                __builder.AddAttribute(12, "Screenid", 25);
                __builder.AddAttribute(13, "Customid", (Int32?)126);
                __builder.AddAttribute(14, "CallerId", 7);
                __builder.CloseComponent();
            }
        }
    }
}
