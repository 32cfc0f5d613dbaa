using System;

namespace ZenraNix.DataAPI.DataProvider
{
    /// <summary>
    /// Realtime data provider.
    /// </summary>
    internal interface IRealTimeProvider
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
        /// Quote, chain and QoS subscriptions come from this realtime provider. Time series and
        /// reference data come from ITimeSeriesDataProvider, and option searches from
        /// ISearchProvider.
        /// </summary>
        IQuoteSubscriptionDataProvider CreateQuoteSubscription();
        IChainSubscriptionDataProvider CreateChainSubscription();
        IQoSSubscriptionDataProvider CreateQoSSubscription();
        #endregion Data Provider
    }
}
