/*
 * Payment voucher editor for new and existing vouchers: wraps the Disburesment component set up
 * for vendor purchases with document type 32, wiring its save, post and count callbacks to
 * DisbursementService. Below it an explanation panel is shown whose Customid depends on whether Id
 * is zero.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages
{
        /// <summary>
        /// On the /New route no Id comes from the URL, so Id stays 0, which the render treats as a
        /// new voucher.
        /// </summary>
        [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/DisburesmentPurchases/{Id:int}")]
    [Route("/DisburesmentPurchases/New")]
    public class DisburestmentPurchase : ComponentBase
    {
        [Inject]
        public DisbursementService disbursementService { get; set; }

        [Parameter]
        public int Id { get; set; }
        [Parameter]
        public string ScreenCode { get; set; } = "XVCGJ";
        [Parameter]
        public string Title { get; set; } = "Payment Vouchers";
        [Parameter]
        public string BaseRoute { get; set; } = "DisburesmentPurchases";
        [Parameter]
        public System.Func<Task<ListCount>> GetListCount { get; set; }
        /// <summary>
        /// Sends only the voucher's Id to the service and returns the voucher the service gives
        /// back; other fields of the argument are not sent.
        /// </summary>
        public async Task<DisburesmentVoucher> Post(DisburesmentVoucher voucher)
        {
            return await disbursementService.PostDisbursment(voucher.Id);
        }
        /// <summary>
        /// Default count source, used when the parent passes no GetListCount.
        /// </summary>
        public async Task<ListCount> GetList()
        {
            return await disbursementService.GetDisbursmentCount();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Disburesment>(0);
            builder.AddAttribute(1, "PartnerIsVendor", true);
            builder.AddAttribute(2, "ScreenCode", (object)ScreenCode);
            builder.AddAttribute(3, "VoucherName", (object)Title);
            builder.AddAttribute(4, "IsPurchase", true);
            builder.AddAttribute(5, "Id", Id);
            builder.AddAttribute(6, "BackLink", (object)BaseRoute);
            builder.AddAttribute(7, "DocumentType", (byte)32);
            // A caller-supplied GetListCount wins; otherwise GetList is wrapped so the count comes
            // from DisbursementService.
            builder.AddAttribute(8, "GetListCount", (object)(GetListCount ?? new Func<Task<ListCount>>(GetList)));
            builder.AddAttribute(9, "PostFunc", (object)new Func<DisburesmentVoucher, Task<DisburesmentVoucher>>(Post));
            // Saving calls the service's CreateDisbursment directly, with no extra handling in
            // this page.
            builder.AddAttribute(10, "OnSave", (object)new Func<DisburesmentVoucher, Task<DisburesmentVoucher>>(disbursementService.CreateDisbursment));
            builder.CloseComponent();

            // Both panels use Screenid 157; a new voucher (Id 0) shows Customid 69 and an existing
            // one Customid 313. The branches use separate sequence ranges, 11–13 and 14–16.
            if (Id == 0)
            {
                builder.OpenComponent<ScreenExplantionComp>(11);
                builder.AddAttribute(12, "Screenid", 157);
                builder.AddAttribute(13, "Customid", (int?)69);
                builder.CloseComponent();
                return;
            }
            builder.OpenComponent<ScreenExplantionComp>(14);
            builder.AddAttribute(15, "Screenid", 157);
            builder.AddAttribute(16, "Customid", (int?)313);
            builder.CloseComponent();
        }
    }
}
