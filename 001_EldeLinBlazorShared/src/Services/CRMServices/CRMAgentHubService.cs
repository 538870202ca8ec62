using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Services.CRMServices
{
    /// <summary>
    /// A support agent's SignalR connection to the CRMAgentHub. The hub sends "NewSession" when a
    /// customer opens a support session, and NewSessionReceived passes that on.
    /// </summary>
    public class CRMAgentHubService
    {
        private readonly HttpClient http;
        private readonly ILocalStorageService localStorageService;
        private readonly NavigationManager navigationManager;
        private HubConnection hubConnection;

        public CRMAgentHubService(HttpClient http, ILocalStorageService localStorageService, NavigationManager navigationManager)
        {
            this.http = http;
            this.localStorageService = localStorageService;
            this.navigationManager = navigationManager;
        }

        public event Action<bool> NewSessionReceived;

        public bool IsConnected => hubConnection?.State == HubConnectionState.Connected;

        /// <summary>
        /// The stored token and the tenant go along in the hub address, as for the notifications
        /// hub.
        /// </summary>
        public async Task Connect()
        {
            if (hubConnection is null)
            {
                var token = await localStorageService.GetItemAsync<string>("token");
                hubConnection = new HubConnectionBuilder()
                    .WithUrl($"{http.BaseAddress.AbsoluteUri}CRMAgentHub?Token={token}&subdomain={navigationManager.GetSubdomain()}")
                    .WithAutomaticReconnect()
                    .Build();
                hubConnection.On<bool>("NewSession", state => NewSessionReceived?.Invoke(state));
            }
            if (hubConnection.State == HubConnectionState.Disconnected)
            {
                await hubConnection.StartAsync();
            }
        }

        public async Task Disconnect()
        {
            if (hubConnection is null)
            {
                return;
            }
            await hubConnection.StopAsync();
            await hubConnection.DisposeAsync();
            hubConnection = null;
        }
    }
}
