/*
 * Connects to a time series server, reports its DataManagerState through State and the
 * StateChanged event, exposes a failure through Exception, and creates seven kinds of subscription
 * data providers: time series, instrument, feed, unit, currency, time zone and exchange.
 */
using System;

namespace ZenraNix.DataAPI.DataProvider
{
    /// <summary>
    /// Time Series data provider.
    /// </summary>
    internal interface ITimeSeriesDataProvider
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
        /// Each Create method hands back one subscription data provider of its kind.
        /// </summary>
        ITimeSeriesSubscriptionDataProvider CreateTimeSeriesSubscription();
        IInstrumentSubscriptionDataProvider CreateInstrumentSubscription();
        IFeedSubscriptionDataProvider CreateFeedSubscription();
        IUnitSubscriptionDataProvider CreateUnitSubscription();
        ICurrencySubscriptionDataProvider CreateCurrencySubscription();
        ITimeZoneSubscriptionDataProvider CreateTimeZoneSubscription();
        IExchangeSubscriptionDataProvider CreateExchangeSubscription();
        #endregion Data Provider
    }
}
