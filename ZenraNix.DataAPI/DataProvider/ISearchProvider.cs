using System;

namespace ZenraNix.DataAPI.DataProvider
{
    /// <summary>
    /// Search provider.
    /// </summary>
    internal interface ISearchProvider
    {
        #region Methods
        /// <summary>
        /// Connects to the server.
        /// </summary>
        void Connect();
        /// <summary>
        /// Closes the connection to the server.
        /// </summary>
        void Close();
        #endregion Methods

        #region Properties
        DataManagerState State { get; }
        IDataAccessException Exception { get; }
        #endregion Properties

        #region Events
        event DataManagerStateChangedEventHandler StateChanged;
        #endregion Events

        #region Data Provider
        /// <summary>
        /// Only option list and option expiry date subscriptions come from here. Quote, chain and
        /// QoS subscriptions come from IRealTimeProvider instead.
        /// </summary>
        IOptionListSubscriptionDataProvider CreateOptionListSubscription();
        IOptionExpiryDateSubscriptionDataProvider CreateOptionExpiryDateSubscription();
        #endregion Data Provider
    }
}
