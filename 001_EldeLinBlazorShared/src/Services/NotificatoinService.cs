/*
 * Keeps one SignalR hub connection to the API's notifications endpoint and turns incoming hub
 * messages into callbacks set by components or into toast messages. Connect builds the connection
 * once, registering a handler for each message name before starting it. Dispose tears the
 * connection down so that a later Connect can build a new one. The ShowNotifications flag is
 * toggled locally and announced through OnShowNotificationChanged, while hiding notifications goes
 * either through the REST API or through the hub.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services
{
    public class NotificatoinService 
    {

        private readonly HttpClient http;
        private readonly ILocalStorageService localStorageService;
        private readonly IToastService toastService;
        private readonly NavigationManager navigationManager;
        private readonly HttpClientHelper httpClientHelper;

        public NotificatoinService( HttpClient http , ILocalStorageService localStorageService , IToastService toastService,NavigationManager navigationManager,HttpClientHelper httpClientHelper)
        {
            this.http = http;
            this.localStorageService = localStorageService;
            this.toastService = toastService;
            this.navigationManager = navigationManager;
            this.httpClientHelper = httpClientHelper;
        }
        private HubConnection hubConnection;
        public Action<Notification> OnNotificationReceived { get; set; }
        public Action<List<Notification>> OnNewNotificationsReceived { get; set; }
        public Action<bool> OnGridRefreshReceived { get; set; }
        public System.Action OnShowNotificationChanged { get; set; }

        /// <summary>
        /// The value is derived from the HttpClient's base address and used as the prefix of the
        /// hub URL; assigned values are discarded.
        /// </summary>
        public string ApiAddress { get => http.BaseAddress.AbsoluteUri; set { } }

        public bool ShowNotifications { get; set; }= false;
        public bool IsConnected => hubConnection?.State == HubConnectionState.Connected;
        public async Task Connect()
        {
            // Repeat calls return here, so the handlers are never registered twice. The field is
            // set before StartAsync runs, so if starting fails, a later call still returns early.
            if (hubConnection != null)
            {
                return;
            }
            var token = await localStorageService.GetItemAsync<string>("token");
           
            // The stored token and the current subdomain travel as query values on the hub URL.
            hubConnection = new HubConnectionBuilder()
               .WithUrl($"{ApiAddress}Notifications?Token={token}&subdomain={navigationManager.GetSubdomain()}")
               .Build();
       
            hubConnection.On<Notification>("notify", async noti =>
            {
                if (OnNotificationReceived != null)
                {
               
                    await Task.Run(() =>
                    {
                        // The callback is read again with ?. inside Task.Run because it may be
                        // cleared between the check above and this call.
                        OnNotificationReceived?.Invoke(noti);
                    });

                }
            });

            hubConnection.On<List<Notification>>("newnotis", async noti =>
            {
                if (OnNewNotificationsReceived != null)
                {
                    await Task.Run(() =>
                    {
                        OnNewNotificationsReceived?.Invoke(noti);
                    });
                }
            });


            hubConnection.On<bool>("Refresh", async refresh =>
            {
                try
                {
                    // Only a true payload triggers the refresh callback, and a false one is
                    // ignored. Exceptions thrown by the callback are caught and discarded so they
                    // do not leave this handler.
                    if (refresh && OnGridRefreshReceived != null)
                    {
                        await Task.Run(() =>
                        {
                            OnGridRefreshReceived?.Invoke(refresh);
                        });
                    }
                }
                catch (Exception)
                {
                }
             });
            
            hubConnection.On<Notification>("toast", (noti) =>
            {
                // Error and Danger both map to an error toast and Primary maps to an info toast;
                // any other type shows nothing.
                if (noti.NotificationType == NotificationTypes.Warning)
                {
                    toastService.ShowWarning(noti.Message);
                }

                if (noti.NotificationType == NotificationTypes.Error)
                {
                    toastService.ShowError(noti.Message);
                }

                if (noti.NotificationType == NotificationTypes.Danger)
                {
                    toastService.ShowError(noti.Message);
                }

                if (noti.NotificationType == NotificationTypes.Primary)
                {
                    toastService.ShowInfo(noti.Message);
                }
               
            });
            
            await hubConnection.StartAsync();
        }

        public async Task ShowNotificationChanged()
        {
            // The flag is toggled before subscribers are notified, so they read the new value.
            ShowNotifications = !ShowNotifications;
            if(OnShowNotificationChanged != null)
            {
                OnShowNotificationChanged();
            }
        }
        public async ValueTask Dispose()
        {
            if (hubConnection != null)
            {
                await hubConnection.DisposeAsync();
                hubConnection = null;
            }
        }


        public async Task HideNotification(int Id)
        {
            await httpClientHelper.Update($"api/notification/{Id}",true);
        }

        public async Task HideNotifications()
        {
            // This requires Connect to have run first, because hubConnection is null before that
            // and after Dispose.
            await hubConnection.SendAsync("FlagNewNotifications");
        }

    }
}
