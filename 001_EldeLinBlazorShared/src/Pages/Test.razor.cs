/*
 * Partial code-behind for the Test Razor component that exposes a hard-coded list of voucher
 * detail rows as page data. It has no [Authorize] attribute, so it does not impose the
 * authenticated-user requirement that TaxScopes does.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages
{
	/// <summary>
	/// normal razor page without authorization 
	/// </summary>
	public partial class Test : ComponentBase
	{
		/// <summary>
		/// The initializer runs for every new component instance, so each instance starts with its
		/// own list of 25 identical rows, each setting only an AccountName of "debtors" and a Debit
		/// of 100, which sums to 2500; the public setter lets markup or a parent replace the list.
		/// </summary>
		public List<VoucherDetail> voucherDetails { get; set; } = new List<VoucherDetail>
		{
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100},
			new VoucherDetail{AccountName = "debtors", Debit=100}
		};
	}
}
