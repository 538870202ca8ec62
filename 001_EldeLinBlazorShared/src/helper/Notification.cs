/*
 * Carries one notification: its NotificationTypes kind, id, message text and user name.
 */
namespace EldeLin.Blazor.Shared.helper
{
    public class Notification
    {
        public NotificationTypes NotificationType { get; set; }
        public int Id { get; set; }
        public string Message { get; set; }
        public string UserName { get; set; }
    }
}
