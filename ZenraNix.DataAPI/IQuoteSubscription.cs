using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
    /// <summary>
    /// IQuoteSubscription interface that implements expected behavior for a quote subscription
    /// </summary>
    [Guid("B48FCDA0-08F7-4AA0-BA35-BD54333797E7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteSubscription {
		/// <summary>
		/// Subscribe a quote.
		/// </summary>
		/// <param name="request">QuoteRequest to subscribe</param>
		void Subscribe(IQuoteRequest request);

		/// <summary>
		/// Close quote subscription
		/// </summary>
		void Close();

        /// <summary>
        /// Subscription state changed handler
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Quote subscription handler to respond to data load
        /// </summary>
        event QuoteDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Quote subscription handler to respond to data status changes
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
