using System;
using System.Net;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    internal static class HttpWebResponseExtensions
    {
        /// <summary>
        /// Whether the response has been closed already (a closed response refuses its members).
        /// </summary>
        public static bool IsCanceled(this HttpWebResponse response)
        {
            try
            {
                HttpStatusCode statusCode = response.StatusCode;
                return false;
            }
            catch (ObjectDisposedException)
            {
                return true;
            }
        }
    }
}
