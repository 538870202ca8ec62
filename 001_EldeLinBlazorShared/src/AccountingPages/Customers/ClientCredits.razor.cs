/*
 * Renders a paged client aging grid entirely in code. BuildRenderTree gives MdGrid the GetItems
 * loader, which asks DebtAgeService for pages of client debt, along with three render fragments
 * for the toolbar, the columns and the footer sums. The grid instance is captured into MdGrid so
 * the toolbar's Excel export can reach the underlying Syncfusion grid. Column headers are looked
 * up in the langDictionary parameter through Translate, while the four bucket range headers are
 * written as literal text.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Grid;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ViewModels = EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Components.Utilities;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
	[Layout(typeof(AccountsLayout))]
	[Route("/ClientCredit")]
	public class ClientCredits : ComponentBase
	{
		[Inject]
		public DebtAgeService DebtAgeService { get; set; }

		/// <summary>
		/// Assigned by the reference capture in BuildRenderTree once the grid component exists, so
		/// it is null while the render tree is first being built.
		/// </summary>
		public MdGrid<ViewModels.PartnergDebtAge> MdGrid { get; set; }
		[Parameter]
		public string SearchString { get; set; } = string.Empty;

		[Parameter]
		public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

		/// <summary>
		/// Passed to MdGrid as its data loader. The paging parameters the grid supplies go to the
		/// service unchanged, and no filtering is applied here.
		/// </summary>
		public async Task<PagedList< ViewModels.PartnergDebtAge>> GetItems(PaginationParams paginationParams)
		{
			return await DebtAgeService.GetClientsDebt(paginationParams) ;
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MdGrid<ViewModels.PartnergDebtAge>>(0);
			builder.AddAttribute(1, "Route", "ClientStatements");
			builder.AddAttribute(2, "GetItems", new Func<PaginationParams, Task<PagedList<ViewModels.PartnergDebtAge>>>(GetItems));
			builder.AddAttribute(3, "ToolbarTemplate", (RenderFragment)BuildToolbar);
			builder.AddAttribute(4, "MdGridColumns", (RenderFragment)BuildColumns);
			builder.AddAttribute(5, "MdAggregate", (RenderFragment)BuildAggregates);
			// Keeps the rendered grid instance so other code in this class, such as the export
			// toolbar, can reach it later.
			builder.AddComponentReferenceCapture(6, value => MdGrid = (MdGrid<ViewModels.PartnergDebtAge>)value);
			builder.CloseComponent();
		}

		private void BuildToolbar(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PrintReport>(0);
			// The print and export components are both given the same client debt-age endpoint, so
			// they work from the same source as each other.
			builder.AddAttribute(1, "URL", "api/DebtAges/Clients");
			builder.CloseComponent();
			builder.AddMarkupContent(2, "\n");
			builder.OpenComponent<ExcelExport<ViewModels.PartnergDebtAge>>(3);
			builder.AddAttribute(4, "URL", "api/DebtAges/Clients");
			builder.AddAttribute(5, "FileName", "ClientAgingStatement");
			// Wrapped in a lambda so MdGrid.Grid is read when the export runs, not when the
			// toolbar is built and MdGrid may still be null.
			builder.AddAttribute(6, "GetGrid", new Func<SfGrid<ViewModels.PartnergDebtAge>>(() => MdGrid.Grid));
			builder.CloseComponent();
		}

		private void BuildColumns(RenderTreeBuilder builder)
		{
			AddColumn(builder, Translate("Client"), "PartnerName");
			AddColumn(builder, Translate("Total Transactions"), "Transactions");
			AddColumn(builder, Translate("Total Transaction Amount"), "TransactionsAmount");

			builder.OpenComponent<GridColumn>(10);
			builder.AddAttribute(11, "HeaderText", Translate("Credit Values"));
			builder.AddAttribute(12, "TextAlign", TextAlign.Center);
			// Builds a stacked header. This outer column has no Field, and its child GridColumns
			// block places the four bucket columns under the single "Credit Values" header.
			builder.AddAttribute(13, "ChildContent", (RenderFragment)(stacked =>
			{
				stacked.OpenComponent<GridColumns>(0);
				stacked.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
				{
					// These range labels are not passed through Translate, so they appear the same
					// in every language.
					AddColumn(columns, "0 - 30", "Debt30");
					AddColumn(columns, "31 - 60", "Debt60");
					AddColumn(columns, "61 - 90", "Debt90");
					AddColumn(columns, "> 90", "Debt91");
				}));
				stacked.CloseComponent();
			}));
			builder.CloseComponent();

			// Added after the stacked group, so the total appears as the last column, to the right
			// of the buckets.
			AddColumn(builder, Translate("Total Credit Amount"), "DebtAmount");
		}

		private void BuildAggregates(RenderTreeBuilder builder)
		{
			builder.OpenComponent<GridAggregate>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(aggregate =>
			{
				aggregate.OpenComponent<GridAggregateColumns>(0);
				aggregate.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
				{
					// Footer sums are produced only for the four buckets and the total. The
					// transaction count and transaction amount columns get no footer.
					foreach (var field in new[] { "Debt30", "Debt60", "Debt90", "Debt91", "DebtAmount" })
					{
						AddSumColumn(columns, field);
					}
				}));
				aggregate.CloseComponent();
			}));
			builder.CloseComponent();
		}

		private static void AddColumn(RenderTreeBuilder builder, string headerText, string field)
		{
			builder.OpenComponent<GridColumn>(0);
			builder.AddAttribute(1, "HeaderText", headerText);
			builder.AddAttribute(2, "Field", field);
			builder.CloseComponent();
		}

		private static void AddSumColumn(RenderTreeBuilder builder, string field)
		{
			builder.OpenComponent<GridAggregateColumn>(0);
			builder.AddAttribute(1, "Field", field);
			builder.AddAttribute(2, "Type", AggregateType.Sum);
			// The footer context arrives as object and is cast to AggregateTemplateContext. Its
			// Sum is then written inside a p element within a div.
			builder.AddAttribute(3, "FooterTemplate", (RenderFragment<object>)(context => footer =>
			{
				var aggregateContext = context as AggregateTemplateContext;
				footer.OpenElement(0, "div");
				footer.OpenElement(1, "p");
				footer.AddContent(2, aggregateContext.Sum);
				footer.CloseElement();
				footer.CloseElement();
			}));
			builder.CloseComponent();
		}

		private string Translate(string key)
		{
			// The lookup is delegated to DictionaryExtension.GetValueOrDefault, so what a missing
			// key returns is decided there.
			return DictionaryExtension.GetValueOrDefault(langDictionary, key);
		}
	}
}
