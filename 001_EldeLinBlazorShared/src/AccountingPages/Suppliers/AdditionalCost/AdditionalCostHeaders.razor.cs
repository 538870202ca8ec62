/*
 * Builds an additional-cost list screen from a paged list template and a screen-explanation
 * component. The template receives its title, screen code and id, its route, the API data route
 * and a grid-column fragment. The column fragment takes a string dictionary and builds four
 * Syncfusion grid columns. The date and status columns replace the plain cell text with custom
 * templates.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers.AdditionalCost
{
	[Authorize]
	[Layout(typeof(AccountsLayout))]
	[Route("/BatchAdditionalCost")]
	public class AdditionalCostHeaders : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The method group converts to a render fragment. The template decides which
			// dictionary it passes when it renders the columns.
			RenderFragment<Dictionary<string, string>> gridColumns = BuildGridColumns;

			// Sequence numbers stay fixed for each call site, so Blazor's diffing can match frames
			// between renders.
			builder.OpenComponent<PagedListTemplate<AdditionalCostHDto>>(0);
			builder.AddAttribute(1, "Title", "Additional Costs");
			builder.AddAttribute(2, "ScreenCode", "BADC");
			builder.AddAttribute(3, "ScreenId", 322);
			builder.AddAttribute(4, "Route", "BatchAdditionalCost");
			builder.AddAttribute(5, "DataRoute", "api/AdditionalCost");
			builder.AddAttribute(6, "AllowPagination", true);
			builder.AddAttribute(7, "PlGridColumns", gridColumns);
			builder.CloseComponent();
			builder.AddMarkupContent(29, "\n");
			builder.OpenComponent<ScreenExplantionComp>(30);
			builder.AddAttribute(31, "Screenid", 322);
			builder.AddAttribute(32, "Customid", (int?)130);
			builder.AddAttribute(33, "CallerId", 1);
			builder.CloseComponent();
		}

		private RenderFragment BuildGridColumns(Dictionary<string, string> langDictionary)
		{
			return columns =>
			{
				// Each row arrives as object, so both templates cast it back to the DTO.
				RenderFragment<object> dateTemplate = context => content =>
				{
					// If the row is not an AdditionalCostHDto, item is null and the next line
					// throws.
					var item = context as AdditionalCostHDto;
					content.OpenElement(16, "span");
					// ToShortDateString formats the date with the current culture.
					content.AddContent(17, item.DocumentDate.ToShortDateString());
					content.CloseElement();
				};

				RenderFragment<object> statusTemplate = context => content =>
				{
					var item = context as AdditionalCostHDto;
					content.OpenComponent<InventoryStatus>(27);
					content.AddAttribute(28, "StatusId", item.DocumentStatusId);
					content.CloseComponent();
				};

				columns.OpenComponent<GridColumn>(8);
				columns.AddAttribute(9, "Field", "ReferenceNumber");
				// Header texts are looked up in the supplied dictionary by the fixed keys Code,
				// Date, Amount and Status.
				columns.AddAttribute(10, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Code"));
				columns.CloseComponent();
				columns.AddMarkupContent(11, "\n\t\t");
				columns.OpenComponent<GridColumn>(12);
				columns.AddAttribute(13, "Field", "DocumentDate");
				columns.AddAttribute(14, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
				columns.AddAttribute(15, "Template", dateTemplate);
				columns.CloseComponent();
				columns.AddMarkupContent(18, "\n\t\t");
				columns.OpenComponent<GridColumn>(19);
				columns.AddAttribute(20, "Field", "Total");
				columns.AddAttribute(21, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Amount"));
				columns.CloseComponent();
				columns.AddMarkupContent(22, "\n\t\t");
				columns.OpenComponent<GridColumn>(23);
				// The grid still binds this column to StatusName, while each cell shows
				// InventoryStatus built from DocumentStatusId.
				columns.AddAttribute(24, "Field", "StatusName");
				columns.AddAttribute(25, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
				columns.AddAttribute(26, "Template", statusTemplate);
				columns.CloseComponent();
			};
		}
	}
}
