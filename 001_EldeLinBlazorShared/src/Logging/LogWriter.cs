namespace EldeLin.Blazor.Shared.Logging
{
    /// <summary>
    /// Puts entries on the shared queue for LoggerJob to send.
    /// </summary>
    public class LogWriter
    {
        private readonly LogQueue queue;

        public LogWriter(LogQueue queue)
        {
            this.queue = queue;
        }

        public void Write(LogEntry entry) => queue.Enqueue(entry);
    }
}
