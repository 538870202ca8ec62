/*
 * Lets the user pick one ledger account per company-level account setup type and saves the choices
 * for `CompanyId`. `OnParametersSetAsync` loads the company's existing rows, all setup types and
 * the company's leaf accounts. Rendering then walks each setup type flagged `ShowInCompany`,
 * narrows the accounts to that type, and binds a combo box to a matching `CompanyAccountDto` row,
 * creating the row first if it is missing. `Save` stamps the company id onto every row and sends
 * the whole list to `Update`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Pages;

[Layout(typeof(AccountingPages.AccountsLayout))]
public class CompanyAccountsComp : ComponentBase
{
	/// <summary>
	/// Holds one row per setup type. Rendering appends any row that is missing, so this list can
	/// grow during a render and not only on load.
	/// </summary>
	public List<CompanyAccountDto> CompanyAccountViews { get; set; } = new();
	public List<AccountChartDto>? accountChartsDto { get; set; }
	public List<AccountSetupTypeDto> accountSetupTypeDtos { get; set; } = new();
	/// <summary>
	/// Keeps the full account list. `accountChartsDto` is overwritten with a per-type subset on
	/// each pass of the render loop, so the filter always has to start from this copy.
	/// </summary>
	public List<AccountChartDto> accountChartsTemp { get; set; } = new();

	[Inject] public CompanyAccountDto _companyAccountDto { get; set; }
	[Inject] public IChartOfAccountsService ChartService { get; set; } = default!;
	[Inject] public IProductAccountSetupService ProductAccountSetupService { get; set; } = default!;
	[Inject] private LanguageHelper _languageHelper { get; set; } = default!;
	[Inject] private SharedAuthService SharedAuthService { get; set; } = default!;
	[Parameter] public byte CompanyId { get; set; }
	[Parameter] public bool EnableEdit { get; set; }

    [Parameter] public string LanguageCode { get; set; } = string.Empty;

    public int? AccountId { get; set; }
	public string CurrentLang { get; set; } = string.Empty;
	public string ActivLang { get; set; } = string.Empty;
	public bool CurrentLangISDefault { get; set; }
	public string AccountName { get; set; } = string.Empty;
	public byte? AccountSetupTypeId { get; set; }
	public bool save { get; set; } = false;

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		if (accountSetupTypeDtos?.Count > 0)
		{
			foreach (var type in accountSetupTypeDtos)
			{
				if (type.ShowInCompany)
				{
					// The filter keeps only accounts whose `AccountTypeId` equals the setup type's
					// `AccountType`. For example, a type with `AccountType` 2 is offered only
					// accounts of type 2.
					accountChartsDto = accountChartsTemp.Where(x => x.AccountTypeId == type.AccountType).ToList();
					var accountsetup = CompanyAccountViews?.FirstOrDefault(x => x.AccountSetupTypeId == type.Id);
					if (accountsetup == null)
					{
						// The new row gives the combo box something to bind to, and because it is
						// added to `CompanyAccountViews` it is included when `Save` runs.
						accountsetup = new CompanyAccountDto(type.Id, AccountId);
						CompanyAccountViews?.Add(accountsetup);
					}
					// Both branches choose the label the same way: `AccountSetupName2` when the
					// language helper reports right-to-left, otherwise `AccountSetupName`.
					if (CurrentLangISDefault)
					{
						if (_languageHelper.IsRTL)
						{
							__builder.OpenElement(1, "div");
							__builder.AddContent(2, type.AccountSetupName2);
							__builder.CloseElement();
						}
						else
						{
							__builder.OpenElement(3, "div");
							__builder.AddContent(4, type.AccountSetupName);
							__builder.CloseElement();
						}
					}
					else if (_languageHelper.IsRTL)
					{
						__builder.OpenElement(5, "div");
						__builder.AddContent(6, type.AccountSetupName2);
						__builder.CloseElement();
					}
					else
					{
						__builder.OpenElement(7, "div");
						__builder.AddContent(8, type.AccountSetupName);
						__builder.CloseElement();
					}
					__builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(9);
					__builder.AddAttribute(10, "Enabled", EnableEdit);
					__builder.AddAttribute(11, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<AccountChartDto>>(accountChartsDto));
					__builder.AddAttribute(12, "Autofill", true);
					// The placeholder is Arabic text only when the company language code
					// lowercases to "ar"; any other code gets English.
					__builder.AddAttribute(13, "Placeholder", ActivLang == "ar" ? "البحث بالأسم/الرمز" : "Search Accounts By Code/name");
					__builder.AddAttribute(14, "AllowFiltering", true);
					__builder.AddAttribute(15, "EnableVirtualization", true);
					__builder.AddAttribute(16, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(accountsetup.AccountId));
					// A selection is written into the row's `AccountId`, which is the value `Save`
					// later sends.
					__builder.AddAttribute(17, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(EventCallback.Factory.Create<int?>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>(this, __value => accountsetup.AccountId = __value, accountsetup.AccountId))));
					__builder.AddAttribute(18, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<int?>>>(() => accountsetup.AccountId));
					__builder.AddAttribute(19, "ChildContent", (RenderFragment)(__builder2 =>
					{
						__builder2.OpenComponent<ComboBoxFieldSettings>(20);
						// The text field name comes from `GetCodeAndNameDIC`, so the combo box
						// shows either `CodeAndName` or `CodeAndName2`.
						__builder2.AddAttribute(21, "Text", CurrentLang);
						__builder2.AddAttribute(22, "Value", "Id");
						__builder2.CloseComponent();
					}));
					__builder.CloseComponent();
				}
			}
		}
		__builder.CloseElement();
	}

	/// <summary>
	/// The temporary list is refilled last. Until the awaits finish, a render sees the previous or
	/// empty `accountChartsTemp`, so the combo boxes have no accounts to offer.
	/// </summary>
	protected override async Task OnParametersSetAsync()
	{
		CompanyAccountViews = (await _companyAccountDto.Get(CompanyId)).ToList();
		accountSetupTypeDtos = (await ProductAccountSetupService.GetAllAccountSetupTypes()).ToList();
		accountChartsDto = (await ChartService.GetAccountLeavesByCompany(CompanyId)).ToList();
		CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
		ActivLang = SharedAuthService.ActiveCompany.LanguageCode.ToLower();
		CurrentLang = GetCodeAndNameDIC();
		accountChartsTemp.Clear();
		accountChartsTemp.AddRange(accountChartsDto);
	}

	/// <summary>
	/// Every row gets the current `CompanyId` before the update, and that includes rows that were
	/// created during rendering.
	/// </summary>
	public async void Save()
	{
		foreach (var item in CompanyAccountViews)
		{
			item.CompanyId = CompanyId;
		}
		await _companyAccountDto.Update(CompanyAccountViews);
	}

	/// <summary>
	/// Returns "CodeAndName" when the lowercased `LanguageCode` and `_languageHelper.LangCode` are
	/// both "ar" or both not "ar", and "CodeAndName2" when they differ. For example, "AR" with "en"
	/// gives "CodeAndName2". An empty `LanguageCode` counts as not "ar", and `LangCode` is compared
	/// case-sensitively.
	/// </summary>
	public string GetCodeAndNameDIC()
	{
		if (LanguageCode.ToLower() == "ar")
		{
			if (_languageHelper.LangCode == "ar")
			{
				return "CodeAndName";
			}
			else
			{
				return "CodeAndName2";
			}
		}
		else
		{
			if (_languageHelper.LangCode == "ar")
			{
				return "CodeAndName2";
			}
			else
			{
				return "CodeAndName";
			}
		}
	}
}
