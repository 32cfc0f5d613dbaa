using System;
using System.Net;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// Keeps the cookies of the search requests in a CookieContainer.
    /// </summary>
    internal class CookieContainerCookieRepository : ICookieRepository
    {
        private readonly CookieContainer _cookieContainer = new CookieContainer();

        public CookieCollection GetCookies(String url)
        {
            return _cookieContainer.GetCookies(new Uri(url));
        }

        public void Add(CookieCollection cookieCollection)
        {
            _cookieContainer.Add(cookieCollection);
        }

        public CookieContainer CookieContainer
        {
            get { return _cookieContainer; }
        }
    }
}
