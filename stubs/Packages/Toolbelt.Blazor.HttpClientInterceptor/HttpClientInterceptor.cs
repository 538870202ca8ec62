// Stand-in for Toolbelt.Blazor.HttpClientInterceptor: the service whose events are raised around every request of the app's HttpClient.
using Toolbelt.Blazor;

namespace Toolbelt.Blazor.HttpClientInterceptor
{
    /// <summary>
    /// Events raised before and after each request sent through an HttpClient that carries
    /// <see cref="HttpClientInterceptorHandler"/>. Every instance, in any scope, subscribes to the
    /// one hub the handlers raise on, so a scoped registration still hears all requests.
    /// </summary>
    public class HttpClientInterceptor
    {
        private readonly HttpClientInterceptorHub hub;

        public HttpClientInterceptor(HttpClientInterceptorHub hub)
        {
            this.hub = hub;
        }

        public event EventHandler<HttpClientInterceptorEventArgs> BeforeSend
        {
            add => hub.BeforeSend += value;
            remove => hub.BeforeSend -= value;
        }

        public event EventHandler<HttpClientInterceptorEventArgs> AfterSend
        {
            add => hub.AfterSend += value;
            remove => hub.AfterSend -= value;
        }
    }

    /// <summary>The single place the handlers raise on; registered once as a singleton.</summary>
    public class HttpClientInterceptorHub
    {
        internal event EventHandler<HttpClientInterceptorEventArgs> BeforeSend;
        internal event EventHandler<HttpClientInterceptorEventArgs> AfterSend;

        internal void OnBeforeSend(object sender, HttpClientInterceptorEventArgs args) => BeforeSend?.Invoke(sender, args);
        internal void OnAfterSend(object sender, HttpClientInterceptorEventArgs args) => AfterSend?.Invoke(sender, args);
    }

    /// <summary>
    /// Message handler that raises BeforeSend, sends the request, then raises AfterSend with the
    /// response (or with the exception, when the send failed, before it is rethrown).
    /// </summary>
    public class HttpClientInterceptorHandler : DelegatingHandler
    {
        private readonly HttpClientInterceptorHub hub;

        public HttpClientInterceptorHandler(HttpClientInterceptorHub hub)
        {
            this.hub = hub;
        }

        public HttpClientInterceptorHandler(HttpClientInterceptorHub hub, HttpMessageHandler innerHandler) : base(innerHandler)
        {
            this.hub = hub;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            hub.OnBeforeSend(this, new HttpClientInterceptorEventArgs(request, null, null));
            HttpResponseMessage response;
            try
            {
                response = await base.SendAsync(request, cancellationToken);
            }
            catch (Exception ex)
            {
                hub.OnAfterSend(this, new HttpClientInterceptorEventArgs(request, null, ex));
                throw;
            }
            hub.OnAfterSend(this, new HttpClientInterceptorEventArgs(request, response, null));
            return response;
        }
    }
}
