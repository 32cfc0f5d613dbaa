using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CyvaVio.SearchAndNavigation.Services.Search;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// The expiry dates of the options of an underlying, each with its count of options: the service's
    /// ExpiryDate navigator (one modifier per date) over the options, none of which is asked for itself.
    /// </summary>
    internal class OptionExpiryDateSubscriptionSearch : SearchSubscriptionBase<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>, IOptionExpiryDateSubscriptionDataProvider
    {
        private const string ExpiryDateNavigator = "ExpiryDate";
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(OptionExpiryDateSubscriptionSearch));

        public OptionExpiryDateSubscriptionSearch(string uuid, string searchURL, string cookieURL)
            : base(uuid, searchURL, cookieURL)
        {
        }

        protected override string CreateRequestUrl(IOptionExpiryDateRequest request, string searchUrl, string uuid)
        {
            return OptionSearchQuery.CreateUrl(searchUrl, uuid, OptionSearchQuery.UnderlyingFilter(request.Symbol))
                + "&$top=0&navigators=" + ExpiryDateNavigator;
        }

        protected override IOptionExpiryDateDataLoadEventArgs ParseData(Stream stream)
        {
            EquityDerivativeQuoteResponse response = OptionSearchQuery.ReadResponse(stream);
            IOptionExpiryDateItem[] expiryDates = response.Navigators.Items
                .Where(navigator => navigator.name == ExpiryDateNavigator)
                .SelectMany(navigator => navigator.Modifiers)
                .Select(modifier => (IOptionExpiryDateItem)new OptionExpiryDateItem(DateTime.ParseExact(modifier.name, "yyyy-MM-dd", CultureInfo.InvariantCulture), modifier.Count))
                .OrderBy(item => item.ExpiryDate)
                .ToArray();
            return new OptionExpiryDateDataLoadEventArgs(new OptionExpiryDateCollection(expiryDates));
        }

        protected override OptionListRequestContext GetRequestContext()
        {
            return Request.RequestContext as OptionListRequestContext;
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }
    }
}
