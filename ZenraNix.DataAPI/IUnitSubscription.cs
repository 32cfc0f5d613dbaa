namespace ZenraNix.DataAPI {
    /// <summary>
    /// Internal interface that defines expected behavior for a unit subscription
    /// </summary>
    internal interface IUnitSubscription {
		/// <summary>
		/// Subscribe units
		/// </summary>
		void Subscribe();

		/// <summary>
		/// Close units subscription
		/// </summary>
		void Close();

        /// <summary>
        /// Subscription state changed handler
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Unit subscription handler to respond to data load
        /// </summary>
        event UnitDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Unit subscription handler to respond to data status changes
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
