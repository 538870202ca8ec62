/*
 * Runs a multi-step company setup wizard as a Blazor component that collects account, company,
 * location, tax and default-account entries into one WizardData object. On start it picks the
 * opening step and loads lookup lists and a translation dictionary. Each step moves forward only
 * after ValidateStep passes. Validators report problems by throwing exceptions, and IncrementStep
 * turns their messages into translated error lines. Submitting hands the collected data to the
 * parent through OnSubmit and then hides the component.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Text.RegularExpressions;

namespace EldeLin.Blazor.Shared.Pages.wizard
{
	[Route("/wizard")]
	public partial class WizardForm : ComponentBase
	{

		/// <summary>
		/// Collects every entry across all steps; the list methods below edit its Locations, Taxes
		/// and DefaultAccounts in place.
		/// </summary>
		public WizardData wizardData { get; set; } = new WizardData();

		[Inject] internal ICountryService? countryService { get; set; }

		[Inject] internal ILocalStorageService localStorageService { get; set; }

		[Inject] internal IChartOfAccountsService ChartOfAccountsService { get; set; }

		[Inject] internal ITaxTypesService? taxTypesService { get; set; }

		[Inject] internal ILocationsService locationsService { get; set; }

		[Inject] internal ICurrencyService CurrencyService { get; set; }

		[Inject] internal HttpClientHelper HttpClientHelper { get; set; }

		[Inject] internal NavigationManager NavigationManager { get; set; } = null!;

		[Inject] internal IDictionaryService? dictionaryService { get; set; }

		[Inject] internal ILanguageService languageService { get; set; }

		[Parameter]
		public bool IsModal { get; set; } = false;

		[Parameter]
		public EventCallback<bool> VisibleChanged { get; set; }

		[Parameter]
		public EventCallback<WizardData> OnSubmit { get; set; }

		[Parameter]
		public bool Visible
		{
			get => _visible;

			// Raises VisibleChanged only on a real change, so assigning the current value again
			// does not notify the parent; the callback's task is not awaited.
			set
			{
				if (_visible == value)
				{
					return;
				}

				_visible = value;
				VisibleChanged.InvokeAsync(_visible);
			}
		}

		private bool _visible { get; set; }

		[Parameter]
		public bool IsUserRequired { get; set; } = true;

		[Parameter]
		public string LangCode { get; set; } = "en";

		IEnumerable<ChartTemplateType> ChartTemplateTypes { get; set; } = new List<ChartTemplateType>();

		IEnumerable<LocationsTypesView> LocationTypes { get; set; } = new List<LocationsTypesView>();

		IEnumerable<TaxTypesView> TaxTypes { get; set; } = new List<TaxTypesView>();

		IEnumerable<CountryView> Countries { get; set; } = new List<CountryView>();

		IEnumerable<LanguagesView> languages { get; set; } = new List<LanguagesView>();

		IEnumerable<MasterCurrency> Currencies { get; set; } = new List<MasterCurrency>();

		public List<string> ErrorSummary { get; set; } = new List<string>();

		public bool ShowChartTemplate { get; set; }

		public int CurrStep { get; set; } = 1;

		public Dictionary<string, string> LangDict { get; set; } = new Dictionary<string, string>()
		{
		};

		/// <summary>
		/// Chooses the opening step before any data loads, for example a "SeenWizard" subdomain
		/// gives step 0. When IsUserRequired is false the user step is skipped and the wizard
		/// starts at 2, which also overrides the step 0 choice.
		/// </summary>
		protected override void OnInitialized()
		{
			var subdomain = NavigationManager.GetSubdomain();
			var subdomainFlag = string.IsNullOrEmpty(subdomain) ? "wizard" : subdomain;

			if (subdomainFlag.ToLower().Equals("seenwizard"))
			{
				CurrStep = 0;
			}

			if (!IsUserRequired)
			{
				CurrStep = 2;
			}
		}

		/// <summary>
		/// All requests start before any is awaited so they run concurrently. LangDict is needed by
		/// IncrementStep to translate validation messages.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			var t = dictionaryService.GetDictionary(300);

			var CAT = ChartOfAccountsService.GetChartTemplateTypes();
			var CNT = countryService.GetCountries();
			var TXT = taxTypesService.GetTaxTypes();
			var LT = locationsService.GetLocationsTypes();

			var MC = CurrencyService.GetMasterCurrencies();
			var langs = languageService.GetLanguages();

			LangDict = await t;

			ChartTemplateTypes = await CAT;
			Countries = await CNT;
			TaxTypes = await TXT;
			LocationTypes = await LT;
			languages = await langs;
			Currencies = await MC;
		}

		public void ChangeLang(string LangCode)
		{
			// Stores the chosen code, then forces a full reload of the base page so the app starts
			// again with the new language.
			localStorageService.SetItemAsync("langcode", LangCode);
			NavigationManager.NavigateTo(NavigationManager.BaseUri, true);
		}

		/// <summary>
		/// Visible is cleared only if the OnSubmit handler completes. If it throws, its message is
		/// shown untranslated, unlike the step errors.
		/// </summary>
		public async Task HandleSubmitClicked()
		{
			try
			{
				await OnSubmit.InvokeAsync(wizardData);
				Visible = false;

			}
			catch (Exception ex)
			{
				var errSummary = ex.Message;
				ErrorSummary = new List<string>
				{
					errSummary,
				};
			}
		}

		public async Task GetChartByTemplate(ChangeEventArgs<byte?, ChartTemplateType> args)
		{
			// Sets the flag on any template change; nothing here sets it back to false.
			ShowChartTemplate = true;
		}

		public void AddLocation()
		{
			wizardData.Locations.Add(new WizardLocation());
		}

		public void RemoveLocation(WizardLocation location)
		{
			wizardData.Locations.Remove(location);
		}

		public void TaxApplicabilityChanged(bool value)
		{
			// Flips the stored flag rather than copying value. Turning it on seeds one empty tax
			// row, and turning it off discards every tax row.
			wizardData.TaxApplicable = !wizardData.TaxApplicable;

			if (wizardData.TaxApplicable)
			{
				wizardData.Taxes.Add(new WizardTax());
			}
			else
			{
				wizardData.Taxes.Clear();
			}
		}

		public void AddTax()
		{
			wizardData.Taxes.Add(new WizardTax());
		}

		public void RemoveTax(WizardTax tax)
		{
			wizardData.Taxes.Remove(tax);
		}

		/// <summary>
		/// Upserts by accountTypeId, so there is at most one default account per type. A repeat
		/// choice only replaces the code of the entry already stored.
		/// </summary>
		public void AccountChosen(WizardAccount wizardAccount)
		{
			var account = wizardData.DefaultAccounts.FirstOrDefault(v => v.accountTypeId == wizardAccount.accountTypeId);
			if(account is not null)
			{
				account.AccountCode = wizardAccount.AccountCode;
			}
			else
			{
				wizardData.DefaultAccounts.Add(wizardAccount);
			}
		}


		public bool IsOnTheFirstStep()
		{
			// Step 1 is first normally, and step 2 is first when the user step is skipped.
			return CurrStep is 1 || (!IsUserRequired && CurrStep is 2);
		}

		public bool IsOnTheLastStep()
		{
			return CurrStep == 5;
		}

		public void DecrementStep()
		{
			if (IsOnTheFirstStep()) return;
			CurrStep--;
			ErrorSummary.Clear();
		}

		/// <summary>
		/// The step advances and old errors clear only when validation throws nothing.
		/// </summary>
		public void IncrementStep()
		{
			try
			{
				ValidateStep();
				CurrStep++;
				ErrorSummary.Clear();
			}
			catch (Exception ex)
			{
				var errSummary = ex.Message;
				// Each newline-separated line is used as a LangDict key, so the password message
				// becomes four translated lines. A line with no key yields a null entry.
				ErrorSummary = errSummary.Split("\n").Select(em => LangDict.GetValueOrDefault(em)).ToList();
			}
		}

		/// <summary>
		/// Only steps 1 to 4 are checked; any other step, including 0 and 5, passes.
		/// </summary>
		public void ValidateStep()
		{
			switch (CurrStep)
			{
				case 1:
					ValidateStep1();
					break;
				case 2:
					ValidateStep2();
					break;
				case 3:
					ValidateStep3();
					break;
				case 4:
					ValidateStep4();
					break;
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first failure. The subdomain must be letters only,
		/// so "acme" passes and "acme-1" fails. The user name needs at least three letters or
		/// digits.
		/// </summary>
		public void ValidateStep1()
		{
			if (string.IsNullOrEmpty(wizardData.SubDomain))
			{
				throw new Exception("Please enter the subdomain name");
			}

			// check if the subdomain should consist only of english letters 
			Regex validateSubDomainRegex = new Regex("^[a-zA-Z]+$");

			var result = validateSubDomainRegex.Match(wizardData.SubDomain);

			if (!result.Success)
			{
				throw new Exception("the subdomain should consist only of english letters");
			}

			Regex validateUsernameRegex = new Regex("^[a-zA-Z0-9]{3,}$");

			result = validateUsernameRegex.Match(wizardData.UserName);

			if (!result.Success)
			{
				throw new Exception("Please Enter a valid UserName");
			}

			Regex validateEmailRegex = new Regex("^[A-Za-z0-9._%-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,4}");

			result = validateEmailRegex.Match(wizardData.Email);

			if (!result.Success)
			{
				throw new Exception("Please Enter a valid email");
			}

			// Needs a letter, a digit and one of @$!%*?&, with length 8 or more and no other
			// characters. "Passw0rd!" passes and "Passw0rd" fails.
			Regex validateRegex = new Regex(@"^(?=.*[a-zA-Z])(?=.*\d)(?=.*[@$!%*?&])[A-Za-z\d@$!%*?&]{8,}$");

			result = validateRegex.Match(wizardData.Password);

			if (!result.Success)
			{
				throw new Exception("Password must have atleast 1 alphabet\nPassword must have atleast 1 number\nPassword must have atleast a length of 8\nPassword must have atleast 1 special character");
			}
		}

		/// <summary>
		/// Fields are checked in order, and the first one missing decides the message.
		/// </summary>
		public void ValidateStep2()
		{
			if (string.IsNullOrEmpty(wizardData.CompanyName))
			{
				throw new Exception("Please enter the company name");
			}

			if (wizardData.CompanyCountry is null)
			{
				throw new Exception("Please select the country");
			}

			if (wizardData.BusinessType is null)
			{
				throw new Exception("Please select your business type");
			}

			if (wizardData.CurrencyId is null)
			{
				throw new Exception("Please select the currency");
			}
		}

		public void ValidateStep3()
		{
			// An empty location list passes; otherwise every location needs both a name and a
			// type.
			if (wizardData.Locations.Any(l => string.IsNullOrEmpty(l.Name) || l.Type is null))
			{
				throw new Exception("Please enter the name and select type for all locations");
			}
		}

		public void ValidateStep4()
		{
			// Only each tax's Type is checked, so an empty list passes.
			if (wizardData.Taxes.Any(l => l.Type is null))
			{
				throw new Exception("Please enter the name and select type for all Taxes");
			}
		}
	}
}
