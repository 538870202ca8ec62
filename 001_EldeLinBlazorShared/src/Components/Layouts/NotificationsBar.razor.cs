/*
 * Keeps a live list of notifications for a layout bar. On initialisation it attaches handlers for
 * the service's single-item and batch events and then connects. Each handler hands its change to
 * the component's dispatcher before appending and re-rendering. Dispose detaches both handlers.
 * The visible list is trimmed to the five highest-Id entries unless ShowAll is on, and hiding an
 * entry removes it locally before the service is told.
 */
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public partial class NotificationsBar : ComponentBase, IDisposable
    {
        [Inject] public NotificatoinService notificatoinService { get; set; }
        public List<Notification> Notifications { get; set; } = new List<Notification>();
        /// <summary>
        /// Builds a fresh copy on every read. With ShowAll off, ids 1 to 8 yield 8, 7, 6, 5, 4.
        /// With ShowAll on, the backing list comes back in arrival order, unsorted.
        /// </summary>
        public List<Notification> DisplayNotifications { get
            {
                if (!ShowAll)
                {
                    return Notifications.OrderByDescending(v => v.Id).Take(5).ToList();
                }
                else
                {
                    return Notifications;
                }
            } 
        }
        [Inject] public helper.LanguageHelper LanguageHelper { get; set; }
        /// <summary>
        /// Each label picks its text from LanguageHelper.IsRTL. Only an explicit true selects the
        /// right-to-left text.
        /// </summary>
        public string Notification => LanguageHelper.IsRTL == true ? "الأشعارات" : "Notifications";
        public string NotConnectedString => LanguageHelper.IsRTL == true ? "أنت غير متصل" : "You are not connected";
        public string ShowMoreString => LanguageHelper.IsRTL == true ? "عرض المزيد" : "Show More";
        public string ShowLessString => LanguageHelper.IsRTL == true ? "عرض أقل" : "Show Less";
        public string ClearString => LanguageHelper.IsRTL == true ? "مسح" : "Clear";
        public bool ShowAll { get; set; }

        protected async override Task OnInitializedAsync()
        {
            try
            {
                // Handlers are attached before Connect, so notifications raised while connecting
                // already reach the list. A failure in either step is only written to the console
                // and leaves the list empty.
                notificatoinService.OnNotificationReceived += OnNotificationReceived;
                notificatoinService.OnNewNotificationsReceived += OnNewNotificationsReceived;
                await notificatoinService.Connect();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            
        }

        public async void OnNotificationReceived(Notification notification)
        {
            // InvokeAsync runs the list change and re-render in the component's render context,
            // because the service event may fire from elsewhere.
            await InvokeAsync(() =>
            {
                Notifications.Add(notification);
                StateHasChanged();
            });
        }

        public async void OnNewNotificationsReceived(List<Notification> notification)
        {
            await InvokeAsync(() =>
            {
                Notifications.AddRange(notification);
                StateHasChanged();
            });
        }

        public void ShowNotificationChanged()
        {
            this.StateHasChanged();
        }

        public void Dispose()
        {
            notificatoinService.OnNotificationReceived -= OnNotificationReceived;
            notificatoinService.OnNewNotificationsReceived -= OnNewNotificationsReceived;
        }
        public async Task HideNotification(Notification notification)
        {
            // The entry is removed before the service call completes, so if that call throws, the
            // local list stays changed.
            Notifications.Remove(notification);
            await notificatoinService.HideNotification(notification.Id);
        }
        public async Task HideNotifications()
        {
            Notifications.Clear();
            await notificatoinService.HideNotifications();
        }
        public void ToggleShowAll()
        {
            // This does not trigger a render itself; a re-render must come from the calling UI
            // event or from ShowNotificationChanged.
            ShowAll = !ShowAll;
        }
    }
}
