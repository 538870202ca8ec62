/*
 * Counts notifications that arrive while the notification list is hidden, using the service's two
 * events, which are subscribed on init and unsubscribed on dispose. Clicking the icon resets the
 * count and calls the service's ShowNotificationChanged.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
namespace EldeLin.Blazor.Shared.Components.Layouts;

public partial class NotificationIcon : IDisposable
{
	public int NewNotificationCount { get; set; } = 0;
	[Inject] public NotificatoinService notificatoinService { get; set; }
	
	protected override void OnInitialized()
	{
		notificatoinService.OnNotificationReceived += OnNotificationReceived;
		notificatoinService.OnNewNotificationsReceived += OnNewNotificationsReceived;
	}

	public async void OnNotificationReceived(Notification notificatoin)
	{
		// Arrivals while the list is already shown are not counted.
		if (notificatoinService.ShowNotifications)
		{
			return;
		}

		// The event can be raised outside the component's render context, so the increment and
		// re-render run through InvokeAsync.
		await InvokeAsync(() =>
		{
			NewNotificationCount++;
			StateHasChanged();
		});
	}

	public async void OnNewNotificationsReceived(List<Notification> notificatoins)
	{
		if (notificatoinService.ShowNotifications)
		{
			return;
		}

		await InvokeAsync(() =>
		{
			// A batch adds its full size: a count of 2 plus a batch of 3 gives 5.
			NewNotificationCount += notificatoins.Count;
			StateHasChanged();
		});
	}

	public async Task HandleNotificationClicked()
	{
		NewNotificationCount = 0;
		await notificatoinService.ShowNotificationChanged();
	}

	/// <summary>
	/// Removing the handlers stops the service from calling into a disposed component.
	/// </summary>
	public void Dispose()
	{
		notificatoinService.OnNotificationReceived -= OnNotificationReceived;
		notificatoinService.OnNewNotificationsReceived -= OnNewNotificationsReceived;
	}
}
