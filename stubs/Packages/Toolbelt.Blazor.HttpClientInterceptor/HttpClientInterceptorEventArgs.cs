// Stand-in for Toolbelt.Blazor.HttpClientInterceptor: the arguments of its BeforeSend and AfterSend events.
namespace Toolbelt.Blazor
{
    public class HttpClientInterceptorEventArgs : EventArgs
    {
        public HttpClientInterceptorEventArgs(HttpRequestMessage request, HttpResponseMessage response, Exception exception)
        {
            Request = request;
            Response = response;
            Exception = exception;
        }

        public HttpRequestMessage Request { get; }

        /// <summary>Null in BeforeSend, and in AfterSend when the send threw.</summary>
        public HttpResponseMessage Response { get; }

        /// <summary>The failure of the send, when it threw; null otherwise.</summary>
        public Exception Exception { get; }
    }
}
