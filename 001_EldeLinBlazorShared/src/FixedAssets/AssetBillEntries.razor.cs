/*
 * Renders the asset bill list page by placing an AdvancedVoucherList with a fixed title, routes,
 * screen code and a page-loading delegate, followed by a screen explanation component. Each time
 * the list needs a page, it calls back into GetBills, which passes the paging parameters to the
 * injected AssetBillService and returns its result.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.FixedAssets
{
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsBills")]
    public class AssetBillEntries:ComponentBase
    {

        [Inject]
        public AssetBillService? billService { get; set; }

        /// <summary>
        /// Hands the list's paging parameters to the service unchanged, so page size and index are
        /// decided by the caller and the service.
        /// </summary>
        public async Task<PagedList<Voucher>?> GetBills(PaginationParams Params)
        {
            return await billService.GetBills(Params);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Putting GetBills into a typed delegate lets the child list call back into this
            // component for each page it loads.
            Func<PaginationParams, Task<PagedList<Voucher>?>> loadVouchers = GetBills;

            // The sequence numbers 0 to 9 are fixed literals so Blazor's diff can match frames
            // across renders, and any added frame needs its own unique number.
            builder.OpenComponent<AdvancedVoucherList>(0);
            builder.AddAttribute(1, "Title", "Bill Entries");
            builder.AddAttribute(2, "Route", "AssetsBills");
            builder.AddAttribute(3, "GetVouchers", loadVouchers);
            builder.AddAttribute(4, "DataRoute", "api/AssetBills");
            builder.AddAttribute(5, "ScreenCode", "SCCAZ");
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n");
            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 137);
            builder.AddAttribute(9, "Customid", (int?)271);
            builder.CloseComponent();
        }
    }
}
