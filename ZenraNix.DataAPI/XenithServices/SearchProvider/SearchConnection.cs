namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// Where the search subscriptions send their requests: the connection data of ConnectionSubscriptionSearch.
    /// </summary>
    internal class SearchConnection
    {
        public SearchConnection(string searchURL, string cookieURL, string uuid)
        {
            SearchURL = searchURL;
            CookieURL = cookieURL;
            UUID = uuid;
        }

        public string SearchURL { get; private set; }

        public string CookieURL { get; private set; }

        /// <summary>
        /// The signed-in user, named in every request.
        /// </summary>
        public string UUID { get; private set; }
    }
}
