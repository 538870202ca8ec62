/*
 * Records whether the grid holds unsaved changes, then re-renders the page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch
	{
		private bool IsChangesHappend = false;

		private async Task SaveDatatableCahge(bool val)
		{
			IsChangesHappend = val;
			// InvokeAsync runs StateHasChanged through the component's dispatcher, so callers
			// outside the render context can use this method.
			await InvokeAsync(StateHasChanged);
		}
	}
}
