using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using CyvaVio.SearchAndNavigation.Services.Search;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// The equity derivative quotes query of the search web service (OData style: $filter, $top, $skip,
    /// $inlinecount, navigators) and its JSON answer, an EquityDerivativeQuoteResponse.
    /// </summary>
    internal static class OptionSearchQuery
    {
        /// <summary>
        /// The request URL: the user, the application, the filter; the total count of the hits is asked for.
        /// </summary>
        public static string CreateUrl(string searchUrl, string uuid, string filter)
        {
            return searchUrl + "?uuid=" + Uri.EscapeDataString(uuid) + "&appid=" + Uri.EscapeDataString(SearchSettings.ApplicationInfo)
                + "&$inlinecount=allpages&$filter=" + Uri.EscapeDataString(filter);
        }

        /// <summary>
        /// The options whose underlying is the symbol.
        /// </summary>
        public static string UnderlyingFilter(string symbol)
        {
            return "UnderlyingQuoteRIC eq '" + symbol + "'";
        }

        public static string DateTimeLiteral(DateTime value)
        {
            return "datetime'" + value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        public static EquityDerivativeQuoteResponse ReadResponse(Stream stream)
        {
            return (EquityDerivativeQuoteResponse)new DataContractJsonSerializer(typeof(EquityDerivativeQuoteResponse)).ReadObject(stream);
        }
    }
}
