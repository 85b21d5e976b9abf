// Stand-in for SharpRaven (the Sentry error-reporting client): RavenClient, written from LogUtil's calls. Not the maker's code.
using System;
using System.Net;
using SharpRaven.Data;

namespace SharpRaven
{
    public class RavenClient
    {
        private readonly Uri _storeUri;
        private readonly string _publicKey;

        // dsn: scheme://publicKey@host/projectId; anything else is refused
        public RavenClient(string dsn)
        {
            if (!Uri.TryCreate(dsn, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https")
                || string.IsNullOrEmpty(uri.UserInfo) || uri.AbsolutePath.Trim('/').Length == 0)
                throw new ArgumentException("Invalid DSN: " + dsn, nameof(dsn));
            _publicKey = uri.UserInfo.Split(':')[0];
            _storeUri = new Uri(uri.GetLeftPart(UriPartial.Authority) + "/api/" + uri.AbsolutePath.Trim('/') + "/store/");
        }

        // sends the event to the service's store endpoint and returns its id
        public string Capture(SentryEvent @event)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Headers["X-Sentry-Auth"] = "Sentry sentry_version=7, sentry_key=" + _publicKey;
                var body = Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    event_id = @event.EventId,
                    message = @event.Message,
                    level = @event.Level.ToString().ToLowerInvariant(),
                    timestamp = DateTime.UtcNow.ToString("s")
                });
                client.UploadString(_storeUri, body);
            }
            return @event.EventId;
        }
    }
}
