namespace EldeLin.Blazor.Shared.helper
{
    /// Kind of a notification the server pushes; it decides the toast shown.
    public enum NotificationTypes
    {
        Primary,
        Warning,
        Error,
        Danger
    }
}
