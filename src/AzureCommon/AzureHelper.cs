using System;

namespace AzureCommon
{
    /// <summary>
    /// Addresses of the game's backend. The environment variable GAME_SERVER_URL (for example
    /// http://127.0.0.1:5000/), when set, replaces both the file storage and the mobile service
    /// address, so tests and runs talk to a local server.
    /// </summary>
    public static class AzureHelper
    {
        public const string SERVER_URL_VARIABLE = "GAME_SERVER_URL";
        private const string _STORAGE_URL = "https://game-storage.example/";

        /// <summary>
        /// The address set by GAME_SERVER_URL, with a final '/', or null.
        /// </summary>
        public static string ServerUrl
        {
            get
            {
                var url = Environment.GetEnvironmentVariable(SERVER_URL_VARIABLE);
                return string.IsNullOrEmpty(url) ? null : url.TrimEnd('/') + "/";
            }
        }

        /// <summary>
        /// URL of a file of a storage catalog (container).
        /// </summary>
        public static string GetFileUrl(string catalog, string fileName)
        {
            return (ServerUrl ?? _STORAGE_URL) + catalog + "/" + fileName;
        }
    }
}
