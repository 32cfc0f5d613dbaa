using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
    /// <summary>
    /// ITimeSeriesSubscription interface that implements expected behavior for a time series subscription
    /// </summary>
    [Guid("DFE4B78C-C1D8-40B4-BF3C-D95A36C1F642")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesSubscription {

		/// <summary>
		/// Subscribe a time series data
		/// </summary>
		/// <param name="request">Time series request</param>
		void Subscribe(ITimeSeriesRequest request);

		/// <summary>
		/// Close time series subscription.
		/// </summary>
		void Close();

        /// <summary>
        /// Subscription state changed handler
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Time series subscription handler to respond to data load
        /// </summary>
        event TimeSeriesDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Time series subscription handler to respond to data status changes
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
