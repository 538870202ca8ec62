/*
 * Shows the bill-entry voucher list to signed-in users inside AccountsLayout. It renders an
 * AdvancedVoucherList that fetches pages through the inherited GetBills, followed by a
 * ScreenExplantionComp.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{

    [Authorize]
	[Layout(typeof(AccountsLayout))]

	[Route("/BillEntries")]
	public class BillEntries : BillEntriesBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Sequence numbers stay fixed literals so Blazor can match frames between renders.
			// Renumbering them makes the diff recreate components instead of updating them.
			builder.OpenComponent<AdvancedVoucherList>(0);
			builder.AddAttribute(1, "Title", "Bill Entries");
			builder.AddAttribute(2, "Route", "BillEntries");
			// The explicit Func gives the method group a concrete delegate type that AddAttribute
			// can take as a value. The list calls it with PaginationParams and awaits a PagedList
			// of Voucher.
			builder.AddAttribute(3, "GetVouchers", new Func<PaginationParams, Task<PagedList<Voucher>>>(GetBills));
			builder.AddAttribute(4, "ScreenCode", "PBE");
			builder.AddAttribute(5, "DataRoute", "api/Bill");
			builder.CloseComponent();
			builder.AddMarkupContent(6, "\n");
			builder.OpenComponent<ScreenExplantionComp>(7);
			builder.AddAttribute(8, "Screenid", 45);
			builder.AddAttribute(9, "Customid", (int?)77);
			builder.AddAttribute(10, "CallerId", 1);
			builder.CloseComponent();
		}
	}
}
