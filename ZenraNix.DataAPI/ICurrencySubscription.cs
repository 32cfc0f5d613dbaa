namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for currency subscription.
    /// </summary>
    internal interface ICurrencySubscription
    {
        /// <summary>
        /// Subscribes to fetching the instruments for the given symbol
        /// </summary>
        void Subscribe();

        /// <summary>
        /// Close the subscription.
        /// </summary>
        void Close();

        /// <summary>
        /// Event fired when the subscription state changes.
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Event fired when the instrument data is loaded.
        /// </summary>
        event CurrencyDataLoadEventHandler DataLoaded;

        /// <summary>
        /// Event fired when the data status changes.
        /// </summary>
        event DataStatusChangedEventHandler DataStatusChanged;
    }
}
