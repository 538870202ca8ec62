/*
 * Wraps StockHeadersComponent, passing its parameters straight through and building the list's
 * data address from the document type, caller id and services-only flag. Reference numbers raised
 * by the inner component are re-raised on this component's own callback. A reference captured
 * during rendering lets ClearFiltering reach the inner list, so that call only works after the
 * first render.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using static System.Net.WebRequestMethods;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{ 
    public class InvStockHeaders : ComponentBase
    {
        [Parameter][EditorRequired]public byte DocumentTypeId { get; set; }
        [Parameter] public List<WhereFilter> ExtraFilters { get; set; }
        public StockHeadersComponent HeadersList { get; set; }
        [Parameter] public bool ServicesOnly { get; set; }
        /// <summary>
        /// HeadersList is null until the reference capture has run, so calling this before the
        /// first render throws.
        /// </summary>
        public async Task ClearFiltering()
        {
            await HeadersList.ClearFiltering();
        }
        [Parameter]
        public EventCallback<string> ReferenceNumber { get; set; }

        [Parameter][EditorRequired] public string ScreenCode { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to 1 and ends up in the data address query string.
        /// </summary>
        [Parameter] public int CallerId { get; set; } = 1;
        [Parameter][EditorRequired] public string BaseRoute { get; set; } = string.Empty;
        [Parameter] public bool ShowSupplier { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed constants so the renderer can match attributes between
            // renders.
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "ExtraFilters", ExtraFilters);
            builder.AddAttribute(2, "BaseRoute", BaseRoute);
            builder.AddAttribute(3, "CallerId", CallerId);
            builder.AddAttribute(4, "DocumentTypeId", DocumentTypeId);
            builder.AddAttribute(5, "ScreenCode", ScreenCode);
            builder.AddAttribute(6, "ShowSupplier", ShowSupplier);
            // With DocumentTypeId 13, CallerId 1 and ServicesOnly false this yields
            // "api/Grn/ListDocumentHeaders?typeId=13&callerId=1&ServicesOnly=False", since bool
            // formats as "False".
            builder.AddAttribute(7, "DataUrl", $"api/Grn/ListDocumentHeaders?typeId={DocumentTypeId}&callerId={CallerId}&ServicesOnly={ServicesOnly}");
            builder.AddAttribute(8, "ServicesOnly", ServicesOnly);
            // The wrapping callback uses this component as receiver and forwards each number
            // unchanged; an unbound ReferenceNumber completes without doing anything.
            builder.AddAttribute(9, "ReferenceNumber", EventCallback.Factory.Create<string>(this, async number =>
            {
                await ReferenceNumber.InvokeAsync(number);
            }));
            // Assigned during rendering, which is what makes ClearFiltering usable.
            builder.AddComponentReferenceCapture(10, component => HeadersList = (StockHeadersComponent)component);
            builder.CloseComponent();
        }
    }
}
