namespace EldeLin.Blazor.Shared.Logging
{
    /// <summary>
    /// Takes entries off the shared queue in batches.
    /// </summary>
    public class LogReader
    {
        private readonly LogQueue queue;

        public LogReader(LogQueue queue)
        {
            this.queue = queue;
        }

        /// <summary>
        /// Removes and returns up to max entries, oldest first; empty when nothing waits.
        /// </summary>
        public List<LogEntry> ReadBatch(int max)
        {
            var batch = new List<LogEntry>();
            while (batch.Count < max && queue.TryDequeue(out var entry))
            {
                batch.Add(entry);
            }
            return batch;
        }
    }
}
