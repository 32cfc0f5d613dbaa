using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {

    /// <summary>
    /// Provides time series, instrument, feed, quote and chain subscription handlers
    /// </summary>
    [Guid("C1679553-0DF4-49B8-9539-CF312FB52699")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISubscriptionService {
		/// <summary>
		/// Create Time Series Subscription
		/// </summary>
		/// <returns></returns>
		ITimeSeriesSubscription CreateTimeSeriesSubscription();

		/// <summary>
		/// Create Instrument Subscription
		/// </summary>
		/// <returns></returns>
		IInstrumentSubscription CreateInstrumentSubscription();

		/// <summary>
		/// Create Feed Subscription
		/// </summary>
		/// <returns></returns>
		IFeedSubscription CreateFeedSubscription();

		/// <summary>
		/// Create Quote Subscription
		/// </summary>
		/// <returns></returns>
		IQuoteSubscription CreateQuoteSubscription();

		/// <summary>
		/// Create Chain Subscription
		/// </summary>
		/// <returns></returns>
		IChainSubscription CreateChainSubscription();
	}
}
