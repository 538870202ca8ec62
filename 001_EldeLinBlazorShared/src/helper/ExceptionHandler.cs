using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using EldeLin.Blazor.Shared.Services.InventoryServices;

namespace EldeLin.Blazor.Shared.Helper.Helpers
{
    /// <summary>
    /// Describes a page's request for DocumentApiService, which turns its failure into a shown
    /// message and an answer with Status false.
    /// </summary>
    public static class ExceptionHandler
    {
        public static RequestOperation GetOperations(HttpMethods method, string requestQuerystring = null)
        {
            return new RequestOperation { Method = method, RequestQuerystring = requestQuerystring };
        }
    }
}
