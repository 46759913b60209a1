// Stands in for FirebaseAdmin's FirebaseApp and AppOptions (FirebaseAdmin namespace): the app the
// push service is reached through. Only the members the site calls.
using System;
using Google.Apis.Auth.OAuth2;

namespace FirebaseAdmin
{
    public sealed class AppOptions
    {
        public GoogleCredential Credential { get; set; }
        public string ProjectId { get; set; }
    }

    public sealed class FirebaseApp
    {
        private static readonly object Lock = new object();
        private static FirebaseApp defaultInstance;

        private FirebaseApp(AppOptions options)
        {
            Options = options;
        }

        public AppOptions Options { get; private set; }

        public static FirebaseApp DefaultInstance
        {
            get { lock (Lock) { return defaultInstance; } }
        }

        public static FirebaseApp Create(AppOptions options)
        {
            if (options == null || options.Credential == null)
            {
                throw new ArgumentException("Options must contain a credential.");
            }
            lock (Lock)
            {
                if (defaultInstance != null)
                {
                    throw new ArgumentException("The default FirebaseApp already exists.");
                }
                defaultInstance = new FirebaseApp(options);
                return defaultInstance;
            }
        }
    }
}
