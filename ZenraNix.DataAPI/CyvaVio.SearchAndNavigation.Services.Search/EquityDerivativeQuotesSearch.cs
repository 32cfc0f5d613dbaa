/*
 * Data contracts that the DataContract serializer fills from a search response: the response holds
 * an array of equity derivative quotes, a navigator collection and a total hit count.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace CyvaVio.SearchAndNavigation.Services.Search
{
    [SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses")]
    [DataContract]
    internal class EquityDerivativeQuote
    {
        [DataMember]
        public string RIC { set; get; }

        [DataMember]
        public string CommonName { set; get; }

        /// <summary>
        /// Nullable so that a null or missing expiry in the response gives null here.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { set; get; }

        [DataMember]
        public decimal? StrikePrice { set; get; }

        [DataMember]
        public string CallPutOption { set; get; }

        [DataMember]
        public string PeriodicityCode { set; get; }
    }
    
    [SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses")]
    [DataContract]
    internal class EquityDerivativeQuoteResponse
    {
        /// <summary>
        /// The quote array is read from the JSON key "d", not "QuoteList", so renaming this
        /// property leaves the mapping unchanged.
        /// </summary>
        [DataMember(Name = "d")]
        public EquityDerivativeQuote[] QuoteList { set; get; }

        [DataMember]
        public NavigatorCollection Navigators { set; get; }
        
        /// <summary>
        /// Reads the "InlineCount" key; as a plain int it stays 0 when that key is absent.
        /// </summary>
        [DataMember(Name = "InlineCount")]
        public int TotalCount { set; get; }
    }
}
