/*
 * Loads a product's references from the API while the loading overlay is shown.
 */
using EldeLin.Application.Shared.Extensions;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch
	{
		private async Task GetProductReferenceByProductId(int ProductId)
		{
			DialogService?.ShowLoadingOverlay();

			var respons = await Http.GetFromJsonAsync<CustomResponse<ResultDataResponse<PoductSKUD>>>($"api/Products/GetProductReferences?ProductId={ProductId}");
			// PODictionary is replaced only when the response reports a count above zero.
			// Otherwise it keeps its previous contents.
			if (respons.Data.Count > 0)
			{
				PODictionary = respons.Data.Data.SKUDs;
			}

			DialogService?.HideLoadingOverlay();
		}

	}
}
