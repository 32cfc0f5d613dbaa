namespace ZenraNix.DataAPI {
    /// <summary>
    /// Internal interface that defines expected behavior for a time zone subscription
    /// </summary>
    internal interface ITimeZoneSubscription {
		/// <summary>
		/// Subscribe time zones
		/// </summary>
		void Subscribe();

		/// <summary>
		/// Close time zone subscription
		/// </summary>
		void Close();

        /// <summary>
        /// Subscription state changed handler
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Time zone subscription handler to respond to data load
        /// </summary>
        event TimeZoneDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Time zone subscription handler to respond to data status changes
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
