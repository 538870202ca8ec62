using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// A request as a page describes it: the action it stands for and the query it carries.
    /// </summary>
    public class RequestOperation
    {
        public EldeLin.Blazor.Shared.Inventory_Pages.Transactions.HttpMethods Method { get; set; }
        public string RequestQuerystring { get; set; }

        /// <summary>The url with the operation's query added.</summary>
        public string Url(string url) => string.IsNullOrEmpty(RequestQuerystring) ? url
            : url + (url.Contains('?') ? "&" : "?") + RequestQuerystring;
    }

    /// <summary>The answer to a request: its data, or Status false and the server's message when it failed.</summary>
    public class ServiceResponse<T>
    {
        public bool Status { get; set; }
        public T Data { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Reads and writes the documents of one API controller (api/{Controller}): a failed request
    /// shows its message and answers Status false instead of throwing.
    /// </summary>
    public class DocumentApiService
    {
        private readonly HttpClientHelper http;
        private readonly IToastService toast;

        public DocumentApiService(HttpClientHelper http, IToastService toast, string controller)
        {
            this.http = http;
            this.toast = toast;
            Controller = controller;
        }

        public string Controller { get; }

        public Task<ServiceResponse<T>> Get<T>(string url, RequestOperation operation)
            => Send(() => http.Get<T>(operation.Url(url)));

        public Task<ServiceResponse<TResult>> Post<TBody, TResult>(string url, TBody body, RequestOperation operation)
            => Send(() => http.Add<TResult, TBody>(operation.Url(url), body));

        /// <summary>Posts a new document to api/{Controller}.</summary>
        public Task<ServiceResponse<TResult>> Create<TBody, TResult>(TBody body, RequestOperation operation)
            => Post<TBody, TResult>($"api/{Controller}", body, operation);

        /// <summary>Puts the document to api/{Controller}/{id}.</summary>
        public Task<ServiceResponse<TResult>> Update<TBody, TResult>(TBody body, long id, RequestOperation operation)
            => Send(() => http.Update<TResult, TBody>(operation.Url($"api/{Controller}/{id}"), body));

        /// <summary>Asks the server to act on the document: PUT api/{Controller}/{action}/{id} (Approve, UnApprove).</summary>
        public Task<ServiceResponse<TResult>> Change<TResult>(string action, long id, RequestOperation operation)
            => Send(() => http.Update<TResult>(operation.Url($"api/{Controller}/{action}/{id}")));

        public Task<ServiceResponse<TResult>> Delete<TResult>(long id, RequestOperation operation)
            => Send(() => http.Delete<TResult>(operation.Url($"api/{Controller}/{id}")));

        private async Task<ServiceResponse<T>> Send<T>(Func<Task<T>> request)
        {
            try
            {
                return new ServiceResponse<T> { Status = true, Data = await request() };
            }
            catch (Exception exception)
            {
                toast.ShowError(exception.Message);
                return new ServiceResponse<T> { Status = false, Message = exception.Message };
            }
        }
    }

    /// <summary>The numbers of the transaction documents.</summary>
    public class TransactionsService
    {
        private readonly DocumentApiService service;

        public TransactionsService(DocumentApiService service) => this.service = service;

        /// <summary>
        /// The serial and reference numbers the next document of a table takes: POST
        /// api/Transactions/GetInvoiceNumber with the table and its serial column in the query.
        /// </summary>
        public async Task<ServiceResponse<InvoiceNumber>> GetInvoiceNumber(GetInvoiceNumberRequest request, RequestOperation operation)
        {
            return await service.Post<GetInvoiceNumberRequest, InvoiceNumber>("api/Transactions/GetInvoiceNumber", request, operation);
        }
    }
}
