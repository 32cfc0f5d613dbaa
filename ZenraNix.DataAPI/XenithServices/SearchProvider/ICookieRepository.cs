using System;
using System.Linq;
using System.Net;
using System.IO;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// Cookie repository interface is used to get/set cookies to be used during http requests.
    /// Source feed should be implemented this interface and called according to the request/response time.
    /// </summary>
    internal interface ICookieRepository
    {
        /// <summary>
        /// This method is used to get cookies from all types of requests restricted by the source feed.
        /// </summary>
        /// <param name="url">search, contextsearch or browse url being used to perform the requests </param>
        /// <returns>relevant cookie collection</returns>
        CookieCollection GetCookies(String url);

        /// <summary>
        /// This method is used to set cookies to the load balancer restricted by the source feed.
        /// </summary>
        /// <param name="cookieCollection"></param>
        void Add(CookieCollection cookieCollection);

        /// <summary>
        /// The cookies the http requests send and receive.
        /// </summary>
        CookieContainer CookieContainer { get; }
    }

    internal interface ISearchRequestorCallback
    {
        void RequestComplete(Stream stream);

        bool ExecuteUnderContext(Action action);

        ICookieRepository CookieRepository{get;}
    }
}
