using System;

namespace ZenraNix.DataAPI.Common
{
    /// <summary>
    /// The settings of the provider plug-in that come from the process environment.
    /// </summary>
    internal static class Configuration
    {
        /// <summary>
        /// The environment variable naming the folder of files that serve the real-time subscriptions in place of the desktop's PIXL client.
        /// </summary>
        public const string FILE_SUBSCRIPTION_FOLDER = "ZENRANIX_PIXL_FILES";

        /// <summary>
        /// Gets whether the real-time subscriptions are served from files (the folder <see cref="FileSubscriptionFolder"/>).
        /// </summary>
        public static bool UseFileSubscription()
        {
            return !string.IsNullOrEmpty(FileSubscriptionFolder());
        }

        /// <summary>
        /// Gets the folder of files that serve the real-time subscriptions; null when they are not served from files.
        /// </summary>
        public static string FileSubscriptionFolder()
        {
            return Environment.GetEnvironmentVariable(FILE_SUBSCRIPTION_FOLDER);
        }
    }
}
