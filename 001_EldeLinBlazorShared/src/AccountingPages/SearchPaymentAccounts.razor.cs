/*
 * Backs a Syncfusion combo box for picking a bank or cash account, with the account id kept as a
 * two-way bound parameter. The active company's decimal places are read once at initialisation to
 * build a number format for amounts. Clearing the box also reports a null account to listeners.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Threading.Tasks;
using Syncfusion.Blazor.Data;
using System.Collections.Generic;
using System.Linq;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.AuthProvider;

namespace EldeLin.Blazor.Shared.AccountingPages
{
	public partial class SearchPaymentAccounts : ComponentBase
    {
        public SfComboBox<short?, BankAndCash> ComboBox { get; set; }

        [Parameter]
		public string Id { get; set; } = "FuncAccountName";

		[Parameter]
		public byte CurrencyId { get; set; }

		[Parameter]
		public byte TypeId { get; set; }

		[Parameter]
		public short? AccountIdValue { get; set; }

        public string formatSpecifier { get; set; } = string.Empty;

        [Parameter]
		public EventCallback<short?> AccountIdValueChanged { get; set; }

		[Parameter]
		public EventCallback<BankAndCash> AccountChosen { get; set; }


		[Inject]
		private LanguageHelper _languageHelper { get; set; }

		[Inject]
		public SharedAuthService sharedAuthService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            var activeCompany = await sharedAuthService.GetActiveUserCompany();
            byte decimals = activeCompany.DecimalPlaces;
            // With DecimalPlaces of 2 this yields "#,##0.00", grouping thousands and always
            // showing two decimals.
            formatSpecifier = "#,##0." + new string('0', decimals);
        }
        public async Task valueChanged(short? value)
		{
			AccountIdValue = value;
			// The value is stored before the changed callback is raised, so a parent bound with
			// @bind-AccountIdValue receives the new id.
			await AccountIdValueChanged.InvokeAsync(AccountIdValue);

            // This method raises AccountChosen only for a cleared selection, and then passes null.
            if (value == null)
            {
                await AccountChosen.InvokeAsync(null);
            }
        }

		/// <summary>
		/// Data requests select only AccountName, take at most 20 rows and ask the source for a
		/// total count.
		/// </summary>
		public Query Query = new Query().Select(new List<string>() { "AccountName" }).Take(20).RequiresCount();
	}
}
