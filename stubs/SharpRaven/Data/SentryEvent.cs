// Stand-in for SharpRaven.Data (the Sentry event and its level), written from LogUtil's calls. Not the maker's code.
using System;

namespace SharpRaven.Data
{
    public enum ErrorLevel
    {
        Error,
        Warning,
    }

    public class SentryEvent
    {
        public SentryEvent(string message)
        {
            Level = ErrorLevel.Error;
            EventId = Guid.NewGuid().ToString("N");
        }

        public string EventId { get; }
        public ErrorLevel Level { get; set; }
    }
}
