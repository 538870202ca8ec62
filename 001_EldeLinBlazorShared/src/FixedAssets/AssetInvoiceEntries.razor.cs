/*
 * Shows the asset invoice page as two components: a voucher list that loads its pages by calling
 * back into GetBills, which passes the paging parameters to the injected invoice service, followed
 * by a screen explanation panel.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.DropDowns;
using Microsoft.Extensions.DependencyInjection;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.RequestDto;



namespace EldeLin.Blazor.Shared.FixedAssets
{
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]

    [Route("/AssetInvoices")]
    public class AssetInvoiceEntries : ComponentBase
    {
        [Inject]
        public AssetInvoiceService? InvoiceService { get; set; }
        public async Task<PagedList<Voucher>?> GetBills(PaginationParams paginationParams)
        {
            // Returns the service's page as it is, including a null result.
            return await InvoiceService.GetInvoices(paginationParams);
        }

        /// <summary>
        /// Sequence numbers are fixed, increasing literals so that Blazor's diffing matches the
        /// same frames on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdvancedVoucherList>(0);
            builder.AddAttribute(1, "Title", "Invoice Entries");
            builder.AddAttribute(2, "Route", "AssetInvoices");
            builder.AddAttribute(3, "ScreenCode", "RQOQJ");
            // The list invokes this delegate with its own PaginationParams whenever it needs a
            // page, so the list handles paging while this component supplies the data source.
            builder.AddAttribute(4, "GetVouchers", new Func<PaginationParams, Task<PagedList<Voucher>?>>(GetBills));
            builder.AddAttribute(5, "DataRoute", "api/AssetInvoice");
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n");
            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 142);
            builder.AddAttribute(9, "Customid", (int?)278);
            builder.AddAttribute(10, "CallerId", 6);
            builder.CloseComponent();
        }
    }
}
