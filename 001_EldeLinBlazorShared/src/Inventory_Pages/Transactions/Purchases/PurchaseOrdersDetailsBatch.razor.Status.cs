/*
 * Asks the server whether the current header is approved, and decides whether the approve button
 * shows.
 */
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch
	{
		private async Task<bool> CheckIfApproved()
		{
			var isApprovedResult = await Http.GetAsync($"api/PurchaseOrder/IsApprovedHeader/{Header.Id}");

			// When the call fails, the server's message is shown and the result is false.
			if (!isApprovedResult.IsSuccessStatusCode)
			{
				// An error body is read as CustomResponse<bool> to get its Message, while a
				// successful body is read as a plain bool.
				var errors = await isApprovedResult.Content.ReadFromJsonAsync<CustomResponse<bool>>();
				DialogService?.ShowExceptionMessage(errors.Message);
				return false;
			}

			bool isApproved = await isApprovedResult.Content.ReadFromJsonAsync<bool>();


			return isApproved;
		}

		private bool ShowApproveButton()
		{
			// The button needs a saved document whose status is not InProgress and which is not
			// yet approved.
			return (!isNew && Header.DocumentStatusId != (byte)OrderBatchStates.InProgress && !IsApproved);
		}
	}
}
