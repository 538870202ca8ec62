/*
 * Loads the chart-of-accounts template for the given TemplateId from the injected service whenever
 * parameters are set, and keeps it as a list for rendering.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace EldeLin.Blazor.Shared.Pages.wizard;

public partial class ChartTemplateTree : ComponentBase
{
	[Inject] public LanguageHelper _languageHelper { set; get; } = null!;
	[Inject] internal IChartOfAccountsService ChartOfAccountsService { get; set; } = null!;

	[Parameter] public byte? TemplateId { get; set; }

	private List<AccountChartTemplateVm> ChartTemplate { get; set; }
		= new();

	protected override async Task OnParametersSetAsync()
	{
		// With no TemplateId the previous list stays unchanged, which is empty on first render.
		if (!TemplateId.HasValue) return;

		var chart = await ChartOfAccountsService.GetChartTemplate(TemplateId.Value);
		ChartTemplate = chart.ToList();
	}
}
