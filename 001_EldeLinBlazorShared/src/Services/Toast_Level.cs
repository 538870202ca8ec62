/*
 * Toast severities, each pinned to a fixed integer from Info 0 to Error 3.
 */
namespace EldeLin.Blazor.Shared.Services
{
    public enum Toast_Level
    {
        Info = 0,
        Success = 1,
        Warning = 2,
        Error = 3
    }
}
