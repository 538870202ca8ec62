/*
 * Renders one supplier's statement for signed-in users. The route's Id is handed to StatementComp,
 * which gets statement vouchers and the partner name through two inherited methods passed as
 * delegates. A ScreenExplantionComp follows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.RequestDto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{

    /// <summary>
    /// Anonymous users are refused by Authorize. The :int constraint on the route means only
    /// numeric segments such as /SupplierStatements/12 match this page.
    /// </summary>
    [Authorize]
	[Layout(typeof(AccountsLayout))]

	[Route("/SupplierStatements/{Id:int}")]
	public class SupplierStatement : SupplierStatementbase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<StatementComp>(0);
			builder.AddAttribute(1, "Id", Id);
			builder.AddAttribute(2, "ScreenCode", "PSS");
			builder.AddAttribute(3, "PartnerType", "Supplier");
			// The delegate type fixes the signature GetBills must have: partner id, two DateTime
			// bounds, pagination and a bool, returning StatementVoucher rows.
			builder.AddAttribute(4, "GetVouchers", new Func<int, DateTime, DateTime, PaginationParams, bool, Task<IEnumerable<StatementVoucher>>>(GetBills));
			builder.AddAttribute(5, "GetPartnerName", new Func<int, Task<string>>(GetName));
			builder.AddAttribute(6, "VoucherRoute", "BillEntries");
			builder.CloseComponent();
			builder.AddMarkupContent(7, "\n");
			builder.OpenComponent<ScreenExplantionComp>(8);
			builder.AddAttribute(9, "Screenid", 230);
			builder.AddAttribute(10, "Customid", (int?)96);
			builder.CloseComponent();
		}
	}
}
