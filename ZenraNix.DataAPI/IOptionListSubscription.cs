namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for OptionListSubscription.
    /// </summary>
    internal interface IOptionListSubscription
    {
        /// <summary>
        /// Subscribes to fetching the option list for the given symbol
        /// </summary>
        /// <param name="request">The option request containing necessary
        /// data for fetching option list for the given instrmuent</param>
        void Subscribe(IOptionListRequest request);

        /// <summary>
        /// Close the subscription.
        /// </summary>
        void Close();

        /// <summary>
        /// Event fired when the subscription state changes.
        /// </summary>
        event SubscriptionStateChangedHandler StateChanged;

        /// <summary>
        /// Event fired when the option list data are loaded.
        /// </summary>
        event OptionListDataLoadEventHandler DataLoaded;
    }
}
