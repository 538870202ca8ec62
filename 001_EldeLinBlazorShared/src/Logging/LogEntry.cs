using Microsoft.Extensions.Logging;

namespace EldeLin.Blazor.Shared.Logging
{
    /// <summary>
    /// One logged event as it is queued and sent to the server.
    /// </summary>
    public class LogEntry
    {
        public DateTime Time { get; set; }
        public LogLevel Level { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }
        public string Exception { get; set; }
    }
}
