// Stand-in for SharpRaven (the Sentry error-reporting client): RavenClient, written from LogUtil's calls. Not the maker's code.
// A plain stand-in for the error-reporting service: it checks the DSN and sends nothing.
using System;
using SharpRaven.Data;

namespace SharpRaven
{
    public class RavenClient
    {
        // dsn: scheme://publicKey@host/projectId; anything else is refused
        public RavenClient(string dsn)
        {
            if (!Uri.TryCreate(dsn, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.UserInfo) || uri.AbsolutePath.Trim('/').Length == 0)
                throw new ArgumentException("Invalid DSN: " + dsn, nameof(dsn));
        }

        // the service is not here: the event goes nowhere; its id is returned as the service would
        public string Capture(SentryEvent @event)
        {
            return @event.EventId;
        }
    }
}
