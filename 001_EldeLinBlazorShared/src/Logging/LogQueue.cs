using System.Collections.Concurrent;

namespace EldeLin.Blazor.Shared.Logging
{
    /// <summary>
    /// The entries waiting to be sent. One instance is shared by the writers and the reader. When
    /// the server is unreachable for long, the oldest entries are dropped beyond Capacity.
    /// </summary>
    public class LogQueue
    {
        public const int Capacity = 1000;

        private readonly ConcurrentQueue<LogEntry> entries = new();

        public void Enqueue(LogEntry entry)
        {
            entries.Enqueue(entry);
            while (entries.Count > Capacity && entries.TryDequeue(out _))
            {
            }
        }

        public bool TryDequeue(out LogEntry entry) => entries.TryDequeue(out entry);
    }
}
