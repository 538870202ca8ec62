/*
 * Prepares the account choices for a setup wizard. Each time parameters are set, it loads the
 * account setup types meant for companies and the leaf accounts of the chosen chart template. When
 * a value is selected, it reports the setup type and account code to the parent through
 * AccountChosen.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace EldeLin.Blazor.Shared.Pages.wizard;

[Layout(typeof(AccountsLayout))]
public partial class WizardAccounts
{
	/* Inject */
	[Parameter] public byte ChartTemplateId { get; set; }
	[CascadingParameter] public string LangCode { get; set; } = null!;
	[Inject] public IChartOfAccountsService ChartService { get; set; } = null!;
	[Inject] public IProductAccountSetupService ProductAccountSetupService { get; set; } = null!;
	protected override async Task OnParametersSetAsync()
	{
		var resultType = await ProductAccountSetupService.GetAllAccountSetupTypes();
		accountSetupTypeDtos = resultType.Where(a => a.ShowInCompany).ToList();
		// Leaves are requested for ChartTemplateId, which is 0 when the parent does not set it.
		accountChartsDto = (await ChartService.GetChartTemplateLeaves(ChartTemplateId)).ToList();
	}

	public List<CompanyAccountDto> CompanyAccountViews { get; set; } = new();
	public List<AccountSetupTypeDto> accountSetupTypeDtos { get; set; } = new();
	public List<AccountChartTemplateVm> accountChartsDto { get; set; } = new();

	[Parameter]
	public EventCallback<WizardAccount> AccountChosen { get; set; }


	public void HandleValueSelected(byte AccountTypeId, AccountChartDto account)
	{
		// Only the type id and account code are passed on, and the returned task is not awaited.
		AccountChosen.InvokeAsync(new WizardAccount
		{
			accountTypeId = AccountTypeId,
			AccountCode = account.AccountCode,
		});
	}
}
