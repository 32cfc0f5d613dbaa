/*
 * Builds the provider objects for each kind of subscription and wires them to the shared thread
 * queues. Most methods follow one pattern: create the TSI provider, wrap it in the matching
 * TranslateThreads object with the data and worker queues, register that wrapper as the provider's
 * callback, and return the wrapper. Time series subscriptions get an extra
 * TimeSeriesSubscriptionSort layer, and instrument subscriptions first combine an asset provider
 * with a view-list provider. One TSI table reader is created and shared by every time series
 * subscription.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal static class ServiceLocator
    {
        /// <summary>
        /// Created on first use in CreateTimeSeriesSubscription and not replaced afterwards.
        /// </summary>
        private static ITSITableReader _tableReader = null;
        private static object _lock = new object();

        internal static IConnectionSubscriptionDataProvider CreateConnectionSubscription(string applicationId, bool enableUpdatesOnDelayedSymbols, IEikonBusConsumer eikonBusConsumer)
        {
            ConnectionSubscriptionTSI subscriptionProvider = new ConnectionSubscriptionTSI(applicationId, enableUpdatesOnDelayedSymbols, eikonBusConsumer);

            // The connection provider handles exceptions raised on the data queue. The queue keeps
            // a reference to the provider for as long as this handler stays attached.
            DataThreadQueue.ExceptionOccurred += subscriptionProvider.OnDataThreadQueueExceptionOccurred;

            ConnectionSubscriptionTranslateThreads subscriptionTranslatesThreads = 
                new ConnectionSubscriptionTranslateThreads(subscriptionProvider, DataThreadQueue, WorkerThreadQueue);
            // Because the wrapper is set as callback after construction, events raised by the
            // provider pass through the wrapper before they reach the caller.
            subscriptionProvider.SetCallback(subscriptionTranslatesThreads);
            return subscriptionTranslatesThreads;
        }

        internal static ITimeSeriesDataProvider CreateTimeSeriesDataProvider(string applicationId, bool enableUpdatesOnDelayedSymbols,
            IEikonBusConsumer eikonBusConsumer)
        {
            // Unlike the other methods, this one adds no thread wrapper and returns the
            // DataProvider as it is.
            return new DataProvider(applicationId, enableUpdatesOnDelayedSymbols, eikonBusConsumer);
        }

        internal static ITimeSeriesSubscriptionDataProvider CreateTimeSeriesSubscription(IConnectionData connectionData)
        {
            // Double-checked locking. The unlocked test skips the lock once the reader exists, and
            // the second test inside the lock stops two threads that both saw null from creating
            // two readers.
            if (_tableReader == null)
            {
                lock (_lock)
                {
                    if (_tableReader == null)
                    {
                        _tableReader = EikonServiceLocator.CreateTSITableReader();
                    }
                }
            }
            
            TimeSeriesSubscriptionTSI subscriptionTSI = new TimeSeriesSubscriptionTSI(connectionData, _tableReader);
            TimeSeriesSubscriptionTranslateThreads subscriptionTranslateThreads;
            subscriptionTranslateThreads = new TimeSeriesSubscriptionTranslateThreads(
                subscriptionTSI,
                DataThreadQueue,
                WorkerThreadQueue);

            subscriptionTSI.SetCallback(subscriptionTranslateThreads);

            // The caller gets the sort wrapper. It sits on the thread wrapper, which is the
            // callback of the TSI provider.
            return new TimeSeriesSubscriptionSort(subscriptionTranslateThreads);
        }

        internal static IInstrumentSubscriptionDataProvider CreateInstrumentSubscription(IConnectionData connectionData)
        {
            var providerAsset = new AssetSubscriptionTSI(connectionData);
            var providerView = new ViewListSubscriptionTSI(connectionData);
            // Both children use the same connection. The thread wrapper becomes the callback of
            // the group, not of the children, because the children already report to the group
            // through its handlers.
            InstrumentSubscriptionTSI providerGroup = new InstrumentSubscriptionTSI(providerAsset, providerView);

            InstrumentSubscriptionTranslateThreads subscriptionTranslateThreads;
            subscriptionTranslateThreads = new InstrumentSubscriptionTranslateThreads(
                providerGroup,
                DataThreadQueue,
                WorkerThreadQueue);

            providerGroup.SetCallback(subscriptionTranslateThreads);

            return subscriptionTranslateThreads;
        }

        internal static IFeedSubscriptionDataProvider CreateFeedSubscription(IConnectionData connectionData)
        {
            var provider = new FeedSubscriptionTSI(connectionData);

            var subscriptionTranslateThreads = new FeedSubscriptionTranslateThreads(
                provider,
                DataThreadQueue,
                WorkerThreadQueue);

            provider.SetCallback(subscriptionTranslateThreads);

            return subscriptionTranslateThreads;
        }

        internal static IUnitSubscriptionDataProvider CreateUnitSubscription(IConnectionData connectionData)
        {
            UnitSubscriptionTSI subscriptionTSI = new UnitSubscriptionTSI(connectionData);

            UnitSubscriptionTranslateThreads subscriptionTranslateThreads;
            subscriptionTranslateThreads = new UnitSubscriptionTranslateThreads(
                subscriptionTSI,
                DataThreadQueue,
                WorkerThreadQueue);

            subscriptionTSI.SetCallback(subscriptionTranslateThreads);

            return subscriptionTranslateThreads;
        }

        internal static ICurrencySubscriptionDataProvider CreateCurrencySubscription(IConnectionData connectionData)
        {
            CurrencySubscriptionTSI subscriptionTSI = new CurrencySubscriptionTSI(connectionData);
            CurrencySubscriptionTranslateThreads subscriptionTranslateThreads;
            subscriptionTranslateThreads = new CurrencySubscriptionTranslateThreads(
                subscriptionTSI,
                DataThreadQueue,
                WorkerThreadQueue);

            subscriptionTSI.SetCallback(subscriptionTranslateThreads);

            return subscriptionTranslateThreads;
        }

        internal static ITimeZoneSubscriptionDataProvider CreateTimeZoneSubscription(IConnectionData connectionData)
        {
            TimeZoneSubscriptionTSI subscriptionTSI = new TimeZoneSubscriptionTSI(connectionData);
            TimeZoneSubscriptionTranslateThreads subscriptionTranslateThreads;
            subscriptionTranslateThreads = new TimeZoneSubscriptionTranslateThreads(
                subscriptionTSI,
                DataThreadQueue,
                WorkerThreadQueue);

            subscriptionTSI.SetCallback(subscriptionTranslateThreads);

            return subscriptionTranslateThreads;
        }

        internal static IExchangeSubscriptionDataProvider CreateExchangeSubscription(IConnectionData connectionData)
        {
            ExchangeSubscriptionTSI subscriptionTSI = new ExchangeSubscriptionTSI(connectionData);
            ExchangeSubscriptionTranslateThreads subscriptionTranslateThreads;
            subscriptionTranslateThreads = new ExchangeSubscriptionTranslateThreads(
                subscriptionTSI,
                DataThreadQueue,
                WorkerThreadQueue);

            subscriptionTSI.SetCallback(subscriptionTranslateThreads);

            return subscriptionTranslateThreads;
        }

        /// <summary>
        /// Both queues are read from ThreadQueues on every access, so every provider built here
        /// uses the same two queues.
        /// </summary>
        internal static ThreadQueue DataThreadQueue { get { return ThreadQueues.DataThreadQueue; } }
        internal static ThreadQueue WorkerThreadQueue { get { return ThreadQueues.WorkerThreadQueue; } }
    }
}
