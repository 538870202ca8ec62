using System.Net;

namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Sends JSON requests to the API through the injected HttpClient and reads the reply as T.
    /// Add posts, Update puts, Delete deletes. With needAuth the stored sign-in token goes along as
    /// a bearer Authorization header; Update also sends the headers it is given. A 204 or an empty
    /// body gives default(T).
    /// A rejected request (400, 409, 422) throws an ApplicationException whose message is the
    /// server's text, which screens look up in their dictionaries; any other failed status throws
    /// an Exception with the server's text. Network failures reach the caller as the
    /// HttpRequestException the client raises.
    /// </summary>
    public class HttpClientHelper
    {
        private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

        private readonly ILocalStorageService localStorage;

        public HttpClient HttpClient { get; }

        public HttpClientHelper(HttpClient httpClient, ILocalStorageService localStorage)
        {
            HttpClient = httpClient;
            this.localStorage = localStorage;
        }

        public async Task<T> Get<T>(string url, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Get, url, null, needAuth);
            return await Send<T>(request);
        }

        public async Task<TResult> Add<TResult, TBody>(string url, TBody body, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Post, url, JsonBody(body), needAuth);
            return await Send<TResult>(request);
        }

        /// <summary>
        /// Posts the object and reads the reply as the same type.
        /// </summary>
        public Task<T> Add<T>(string url, T body, bool needAuth = false) => Add<T, T>(url, body, needAuth);

        /// <summary>
        /// Posts with no body; the route carries everything the server needs.
        /// </summary>
        public async Task<T> Add<T>(string url, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Post, url, null, needAuth);
            return await Send<T>(request);
        }

        public async Task<TResult> Update<TResult, TBody>(string url, TBody body, bool needAuth = false, IDictionary<string, string> headers = null)
        {
            using var request = await CreateRequest(HttpMethod.Put, url, JsonBody(body), needAuth);
            foreach (var (name, value) in headers ?? new Dictionary<string, string>())
            {
                request.Headers.Add(name, value);
            }
            return await Send<TResult>(request);
        }

        /// <summary>
        /// Puts the object and reads the reply as the same type.
        /// </summary>
        public Task<T> Update<T>(string url, T body, bool needAuth = false) => Update<T, T>(url, body, needAuth);

        /// <summary>
        /// Puts with no body; the route carries everything the server needs.
        /// </summary>
        public async Task<T> Update<T>(string url, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Put, url, null, needAuth);
            return await Send<T>(request);
        }

        /// <summary>
        /// Puts with no body and reads no reply; the route carries everything the server needs.
        /// </summary>
        public async Task Update(string url, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Put, url, null, needAuth);
            using var response = await HttpClient.SendAsync(request);
            await EnsureSuccess(response);
        }

        public async Task<T> Delete<T>(string url, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Delete, url, null, needAuth);
            return await Send<T>(request);
        }

        public async Task Delete(string url, bool needAuth = false)
        {
            using var request = await CreateRequest(HttpMethod.Delete, url, null, needAuth);
            using var response = await HttpClient.SendAsync(request);
            await EnsureSuccess(response);
        }

        private static HttpContent JsonBody<TBody>(TBody body)
        {
            return new StringContent(JsonSerializer.Serialize(body, JsonOptions), Encoding.UTF8, "application/json");
        }

        private async Task<HttpRequestMessage> CreateRequest(HttpMethod method, string url, HttpContent content, bool needAuth)
        {
            var request = new HttpRequestMessage(method, url) { Content = content };
            if (needAuth)
            {
                var token = await localStorage.GetItemAsync<string>("token");
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }
            }
            return request;
        }

        private async Task<T> Send<T>(HttpRequestMessage request)
        {
            using var response = await HttpClient.SendAsync(request);
            await EnsureSuccess(response);

            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return default;
            }
            var text = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(text))
            {
                return default;
            }
            // A plain-text reply read as a string is handed back as it is.
            if (typeof(T) == typeof(string) && response.Content.Headers.ContentType?.MediaType != "application/json")
            {
                return (T)(object)text;
            }
            return JsonSerializer.Deserialize<T>(text, JsonOptions);
        }

        private static async Task EnsureSuccess(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                return;
            }
            var message = ReadMessage(await response.Content.ReadAsStringAsync());
            if (string.IsNullOrWhiteSpace(message))
            {
                message = $"Http status code: {response.StatusCode}";
            }
            switch (response.StatusCode)
            {
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.Conflict:
                case HttpStatusCode.UnprocessableEntity:
                    throw new ApplicationException(message);
                default:
                    throw new Exception(message);
            }
        }

        /// <summary>
        /// The server answers errors as plain text, as a JSON string or as an object holding a
        /// message; this returns the text to show.
        /// </summary>
        private static string ReadMessage(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
            {
                return body;
            }
            try
            {
                using var document = JsonDocument.Parse(body);
                var root = document.RootElement;
                if (root.ValueKind == JsonValueKind.String)
                {
                    return root.GetString();
                }
                if (root.ValueKind == JsonValueKind.Object)
                {
                    foreach (var name in new[] { "message", "Message", "detail", "title" })
                    {
                        if (root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String)
                        {
                            return value.GetString();
                        }
                    }
                }
            }
            catch (JsonException)
            {
            }
            return body;
        }
    }
}
