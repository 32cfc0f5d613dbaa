using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// The connection to the search web service: its address, the address of its cookies and the user's UUID,
    /// read from the desktop's settings through the IEikonBusConsumer given as the request.
    /// </summary>
    internal class ConnectionSubscriptionSearch : SubscriptionBase<object, IConnectionDataLoadEventArgs>, IConnectionSubscriptionDataProvider
    {
        internal const string SearchUrlSetting = "ZENRANIX.SEARCH.URL";
        internal const string CookieUrlSetting = "ZENRANIX.SEARCH.COOKIEURL";
        internal const string UuidSetting = "ZENRANIX.USER.UUID";

        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ConnectionSubscriptionSearch));

        protected override void MakeRequest(object request)
        {
            SetState(SubscriptionState.Requesting);

            var eikonBusConsumer = (IEikonBusConsumer)request;
            string searchUrl = eikonBusConsumer.GetSettingStringValue(SearchUrlSetting, null);
            if (string.IsNullOrEmpty(searchUrl))
            {
                SetState(new DataAccessException("The desktop names no search service", DataAccessErrorType.ConnectFailed, SearchUrlSetting + " is not set"));
                return;
            }

            var connection = new SearchConnection(searchUrl,
                eikonBusConsumer.GetSettingStringValue(CookieUrlSetting, searchUrl),
                eikonBusConsumer.GetSettingStringValue(UuidSetting, string.Empty));
            Logger.InfoFormat("Search service {0}", connection.SearchURL);
            SendData(new ConnectionDataLoadEventArgs(new ConnectionData(connection)));
            SetState(SubscriptionState.Connected);
        }

        protected override void OnClose()
        {
            SetState(SubscriptionState.Closed);
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
