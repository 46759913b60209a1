// Stands in for FirebaseAdmin.Messaging (Firebase Cloud Messaging). SendAsync writes each message
// as a JSON file to the outbox folder (environment variable TELREVO_OUTBOX, else "outbox" under the
// current directory), the folder the mail and gateway stand-in writes to, and returns a message name
// as the push service does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FirebaseAdmin.Messaging
{
    public sealed class Notification
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string ImageUrl { get; set; }
    }

    public sealed class Message
    {
        public string Token { get; set; }
        public string Topic { get; set; }
        public Notification Notification { get; set; }
        public IReadOnlyDictionary<string, string> Data { get; set; }
    }

    public sealed class FirebaseMessaging
    {
        private static long lastId;
        private readonly FirebaseApp app;

        private FirebaseMessaging(FirebaseApp app)
        {
            this.app = app;
        }

        // As the real library: there is no messaging instance until the default app is created.
        public static FirebaseMessaging DefaultInstance
        {
            get
            {
                FirebaseApp app = FirebaseApp.DefaultInstance;
                return app == null ? null : new FirebaseMessaging(app);
            }
        }

        public Task<string> SendAsync(Message message)
        {
            return SendAsync(message, CancellationToken.None);
        }

        public Task<string> SendAsync(Message message, CancellationToken cancellationToken)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrEmpty(message.Token) == string.IsNullOrEmpty(message.Topic))
            {
                throw new ArgumentException("Exactly one of Token or Topic is required.");
            }
            long id = DateTime.UtcNow.Ticks;
            long last;
            do
            {
                last = Interlocked.Read(ref lastId);
                if (id <= last) id = last + 1;
            } while (Interlocked.CompareExchange(ref lastId, id, last) != last);

            string project = app.Options.ProjectId ?? "telrevo";
            string name = "projects/" + project + "/messages/" + id;
            var record = new
            {
                kind = "push",
                name = name,
                time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                token = message.Token,
                topic = message.Topic,
                title = message.Notification == null ? null : message.Notification.Title,
                body = message.Notification == null ? null : message.Notification.Body,
                imageUrl = message.Notification == null ? null : message.Notification.ImageUrl,
                data = message.Data
            };
            string folder = Environment.GetEnvironmentVariable("TELREVO_OUTBOX");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Directory.GetCurrentDirectory(), "outbox");
            }
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "push-" + id + ".json"), JsonConvert.SerializeObject(record, Formatting.Indented));
            return Task.FromResult(name);
        }
    }
}
