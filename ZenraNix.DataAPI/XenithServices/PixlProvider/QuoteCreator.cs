using System;
using System.Linq;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    /// <summary>
    /// Makes the Data API's quote of the fields PIXL sent: a copy of the requested fields (of all when the request names none),
    /// so that the quote does not change when PIXL sends the next update.
    /// </summary>
    static class QuoteCreator
    {
        public static QuoteDataLoadEventArgs Create(IQuoteRequest request, SubscriptionDataEventArgs e, ILogger logger)
        {
            var items = new QuoteItemDictionary();
            foreach (IQuoteItem item in e.Quote.Values)
            {
                if (request.Fields == null || request.Fields.Length == 0 || request.Fields.Contains(item.Field, StringComparer.OrdinalIgnoreCase))
                {
                    items[item.Field] = item;
                }
            }
            if (logger.IsDebugEnabled)
            {
                logger.DebugFormat("Quote {0}: {1} of {2} fields, image: {3}", request.Symbol, items.Count, e.Quote.Count, e.IsImage);
            }
            return new QuoteDataLoadEventArgs(new QuoteResponse(items, e.IsImage));
        }
    }
}
