/*
 * Blazor's dependency injection fills these three properties on the TrialBalanceWithPdf component
 * before it first renders.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
	public partial class TrialBalanceWithPdf
	{
		/// <summary>
		/// With no access modifier, this property defaults to private, like the other two.
		/// </summary>
		[Inject] TrialBalanceViewModel trialBalanceViewModel { get; set; }
		[Inject] private LanguageHelper _languageHelper { get; set; }
		[Inject] private NavigationManager NavigationManager { get; set; }
	}
}
