/*
 * Each CreateLogger call returns a new logger bound to its category and to this provider, and all
 * of these loggers pass their entries to the single LogWriter given at construction.
 */
using Microsoft.Extensions.Logging;

namespace EldeLin.Blazor.Shared.Logging
{
    /// <summary>
    /// Logger provider whose loggers write every entry that passes the logging filters onto the
    /// shared queue. LoggerJob sends the queue to the server.
    /// </summary>
    public class ApplicationLoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// Shared by every logger this provider creates; the nested loggers read it through their
        /// provider reference.
        /// </summary>
        private readonly LogWriter writer;

        public ApplicationLoggerProvider(LogWriter writer)
        {
            this.writer = writer;
        }

        public ILogger CreateLogger(string categoryName) => new ApplicationLogger(categoryName, this);

        /// <summary>
        /// Nothing to release, and the writer is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        private sealed class ApplicationLogger : ILogger
        {
            private readonly string category;
            private readonly ApplicationLoggerProvider provider;

            public ApplicationLogger(string category, ApplicationLoggerProvider provider)
            {
                this.category = category;
                this.provider = provider;
            }

            /// <summary>
            /// Scopes are not supported: null is returned and scope state never reaches the
            /// entries.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

            /// <summary>
            /// Every level except None counts as enabled.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                if (!IsEnabled(logLevel))
                {
                    return;
                }
                // Entries are stamped in UTC, and the exception is stored as its ToString text,
                // which includes the stack trace.
                provider.writer.Write(new LogEntry
                {
                    Time = DateTime.UtcNow,
                    Level = logLevel,
                    Category = category,
                    Message = formatter(state, exception),
                    Exception = exception?.ToString(),
                });
            }
        }
    }
}
