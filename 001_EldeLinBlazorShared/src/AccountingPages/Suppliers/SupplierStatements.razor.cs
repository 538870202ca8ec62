/*
 * Lists supplier statements to signed-in users inside AccountsLayout. StatementsComp pages through
 * the inherited GetStatements with the partner type set to Supplier, and a ScreenExplantionComp
 * follows.
 */
using System;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    /// <summary>
    /// Without an Id segment, this route stays distinct from /SupplierStatements/{Id:int}, which
    /// the single-statement page handles.
    /// </summary>
    [Authorize]
    [Layout(typeof(AccountsLayout))]

    [Route("/SupplierStatements")]
    public class SupplierStatements : SupplierStatementsBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StatementsComp>(0);
            builder.AddAttribute(1, "partnerType", "Supplier");
            builder.AddAttribute(2, "ScreenCode", "PSS");
            // GetStatements is wrapped in a Func so StatementsComp receives a typed delegate. The
            // component calls it with each PaginationParams and gets a PagedList of Statement
            // back.
            builder.AddAttribute(3, "GetPartnersStatements", new Func<PaginationParams, Task<PagedList<Statement>>>(GetStatements));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 49);
            builder.AddAttribute(7, "Customid", (int?)95);
            builder.AddAttribute(8, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
