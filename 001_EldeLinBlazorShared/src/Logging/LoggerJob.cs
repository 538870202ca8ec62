namespace EldeLin.Blazor.Shared.Logging
{
    /// <summary>
    /// Sends the queued log entries to the server (POST api/Logs) through the "LoggerJob" client,
    /// in batches, every few seconds while started. A batch the server does not take is dropped,
    /// and nothing here logs, so a failing send cannot feed itself.
    /// </summary>
    public class LoggerJob
    {
        private static readonly TimeSpan Interval = TimeSpan.FromSeconds(10);
        private const int BatchSize = 100;

        private readonly LogReader reader;
        private readonly IHttpClientFactory httpClientFactory;
        private CancellationTokenSource cancellation;

        public LoggerJob(LogReader reader, IHttpClientFactory httpClientFactory)
        {
            this.reader = reader;
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Starts the sending loop and returns at once; a second call while running does nothing.
        /// </summary>
        public Task Start()
        {
            if (cancellation is not null)
            {
                return Task.CompletedTask;
            }
            cancellation = new CancellationTokenSource();
            _ = Run(cancellation.Token);
            return Task.CompletedTask;
        }

        public void Stop()
        {
            cancellation?.Cancel();
            cancellation = null;
        }

        private async Task Run(CancellationToken token)
        {
            using var timer = new PeriodicTimer(Interval);
            try
            {
                while (await timer.WaitForNextTickAsync(token))
                {
                    await SendPending(token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task SendPending(CancellationToken token)
        {
            var client = httpClientFactory.CreateClient("LoggerJob");
            var batch = reader.ReadBatch(BatchSize);
            while (batch.Count > 0)
            {
                try
                {
                    using var response = await client.PostAsJsonAsync("api/Logs", batch, token);
                    if (!response.IsSuccessStatusCode)
                    {
                        return;
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    return;
                }
                batch = reader.ReadBatch(BatchSize);
            }
        }
    }
}
