using System;
using System.IO;
using System.Linq;
using CyvaVio.SearchAndNavigation.Services.Search;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// The options of an underlying, expiring between ExpiryStart and ExpiryEnd (both included; DateTime.MinValue
    /// or MaxValue: no bound), the page given by Skip and Top (0: all), with the total count of the options.
    /// </summary>
    internal class OptionListSubscriptionSearch : SearchSubscriptionBase<IOptionListRequest, IOptionListDataLoadEventArgs>, IOptionListSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(OptionListSubscriptionSearch));

        public OptionListSubscriptionSearch(string uuid, string searchURL, string cookieURL)
            : base(uuid, searchURL, cookieURL)
        {
        }

        protected override string CreateRequestUrl(IOptionListRequest request, string searchUrl, string uuid)
        {
            string filter = OptionSearchQuery.UnderlyingFilter(request.Symbol);
            if (request.ExpiryStart != DateTime.MinValue)
                filter += " and ExpiryDate ge " + OptionSearchQuery.DateTimeLiteral(request.ExpiryStart);
            if (request.ExpiryEnd != DateTime.MinValue && request.ExpiryEnd != DateTime.MaxValue)
                filter += " and ExpiryDate le " + OptionSearchQuery.DateTimeLiteral(request.ExpiryEnd);

            string url = OptionSearchQuery.CreateUrl(searchUrl, uuid, filter);
            if (request.Top > 0)
                url += "&$top=" + request.Top;
            if (request.Skip > 0)
                url += "&$skip=" + request.Skip;
            return url;
        }

        protected override IOptionListDataLoadEventArgs ParseData(Stream stream)
        {
            EquityDerivativeQuoteResponse response = OptionSearchQuery.ReadResponse(stream);
            IOptionItem[] options = response.QuoteList.Select(quote => (IOptionItem)new OptionItem(
                quote.RIC,
                quote.CommonName,
                quote.ExpiryDate.GetValueOrDefault(),
                quote.StrikePrice.HasValue ? (double)quote.StrikePrice.Value : double.NaN,
                (OptionType)Enum.Parse(typeof(OptionType), quote.CallPutOption, true),
                ToPeriodicity(quote.PeriodicityCode))).ToArray();
            return new OptionListDataLoadEventArgs(new OptionListResponse(new OptionItemCollection(options), response.TotalCount));
        }

        private static OptionPeriodicity ToPeriodicity(string periodicityCode)
        {
            switch (periodicityCode)
            {
                case "D":
                    return OptionPeriodicity.Daily;
                case "W":
                    return OptionPeriodicity.Weekly;
                case "M":
                    return OptionPeriodicity.Monthly;
                case "Q":
                    return OptionPeriodicity.Quarterly;
                default:
                    return OptionPeriodicity.Undefined;
            }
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
