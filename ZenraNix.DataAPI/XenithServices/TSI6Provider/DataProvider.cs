/*
 * Gives access to TSI6 time-series data. It owns one connection subscription, tracks that
 * subscription's state and creates the other subscriptions on top of it. Connect connects the
 * Eikon bus consumer and then subscribes the connection. The subscription reports back through the
 * ISubscriptionCallback methods, which store the connection data and map each subscription state
 * to a DataManagerState raised through StateChanged. The Create methods build subscriptions
 * through ServiceLocator from the stored connection data, and only once the connection reports
 * Connected. Close and Dispose disconnect the bus consumer and close the connection subscription.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;
using ZenraNix.DataAPI.XenithServices.Common;
using System;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class DataProvider: ITimeSeriesDataProvider, ISubscriptionCallback<IConnectionDataLoadEventArgs>, IDisposable
    {
        private IConnectionSubscriptionDataProvider _connectionSubscription;
        /// <summary>
        /// These references are written by the callback methods and read by the Create methods and
        /// State; volatile makes every read see the latest written reference.
        /// </summary>
        private volatile IConnectionData _connectionData;
        private volatile SubscriptionStateChangedEventArgs _subscriptionState = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);
        private volatile DataManagerStateChangedArgs _providerState = new DataManagerStateChangedArgs(DataManagerState.Initial);
        private IEikonBusConsumer _eikonBusConsumer = null;

        public DataProvider(string applicationId, bool enableUpdatesOnDelayedSymbols, IEikonBusConsumer eikonBusConsumer)
        {
            _eikonBusConsumer = eikonBusConsumer;
            _connectionSubscription = ServiceLocator.CreateConnectionSubscription(applicationId, enableUpdatesOnDelayedSymbols, eikonBusConsumer);
            // Registering this object routes the connection's data and state changes to the
            // callback methods below.
            _connectionSubscription.SetCallback(this);
        }

        public void Connect()
        {
            // The bus consumer is connected first; the connection subscription reads its settings
            // and version properties from this same consumer.
            _eikonBusConsumer.Connect(0);
            _connectionSubscription.Subscribe(null);
        }

        public void Close()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Each field is released once and then set to null, so a second Close or Dispose does
        /// nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_eikonBusConsumer != null)
                {
                    _eikonBusConsumer.Disconnect();
                    _eikonBusConsumer = null;
                }

                if (_connectionSubscription != null)
                {
                    _connectionSubscription.Close();
                    _connectionSubscription = null;
                }
            }
        }

        public ITimeSeriesSubscriptionDataProvider CreateTimeSeriesSubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateTimeSeriesSubscription(_connectionData));
        }

        public IInstrumentSubscriptionDataProvider CreateInstrumentSubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateInstrumentSubscription(_connectionData));
        }

        public IFeedSubscriptionDataProvider CreateFeedSubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateFeedSubscription(_connectionData));
        }

        public IUnitSubscriptionDataProvider CreateUnitSubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateUnitSubscription(_connectionData));
        }

        public ICurrencySubscriptionDataProvider CreateCurrencySubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateCurrencySubscription(_connectionData));
        }

        public ITimeZoneSubscriptionDataProvider CreateTimeZoneSubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateTimeZoneSubscription(_connectionData));
        }

        public IExchangeSubscriptionDataProvider CreateExchangeSubscription()
        {
            return CreateTimeSeriesSubscriptionImpl(() => ServiceLocator.CreateExchangeSubscription(_connectionData));
        }

        /// <summary>
        /// Throws InvalidOperationException unless the last state reported by the connection
        /// subscription is Connected.
        /// </summary>
        private T CreateTimeSeriesSubscriptionImpl<T>(Func<T> Creator)
        {
            if (_subscriptionState.State == SubscriptionState.Connected)
            {
                return Creator();
            }
            throw new InvalidOperationException();
        }

        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnDataLoad(IConnectionDataLoadEventArgs e)
        {
            // Holds the connection data that every subscription made by the Create methods
            // receives.
            _connectionData = e.ConnectionData;
        }

        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e)
        {
            // Stored before mapping, so CreateTimeSeriesSubscriptionImpl sees the new state right
            // away.
            _subscriptionState = e;

            DataManagerState state = DataManagerState.Initial;
            // Pending, Loading and Requesting all count as Connecting. For example, a Loading
            // report raises StateChanged with DataManagerState.Connecting.
            switch (e.State)
            {
                case SubscriptionState.Closed:
                    state = DataManagerState.Closed;
                    break;
                case SubscriptionState.Error:
                    state = DataManagerState.Error;
                    break;
                case SubscriptionState.Initial:
                    state = DataManagerState.Initial;
                    break;
                case SubscriptionState.Pending:
                case SubscriptionState.Loading:
                case SubscriptionState.Requesting:
                    state = DataManagerState.Connecting;
                    break;
                case SubscriptionState.Connected:
                    state = DataManagerState.Connected;
                    break;
            }
            DataManagerStateChangedArgs stateChangedArgs;
            // Only the Error case passes the subscription's exception on; the Exception property
            // then returns it.
            if (e.State == SubscriptionState.Error)
            {
                stateChangedArgs = new DataManagerStateChangedArgs(DataManagerState.Error, e.Exception);
            }
            else
            {
                stateChangedArgs = new DataManagerStateChangedArgs(state);
            }
            OnDataProviderStateChanged(stateChangedArgs);
        }

        /// <summary>
        /// Data status changes of the connection are ignored.
        /// </summary>
        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnDataStatusChanged(IDataStatusChangedEventArgs e)
        {
        }

        public DataManagerState State
        {
            get { return _providerState.State; }
        }

        public IDataAccessException Exception
        {
            get { return _providerState.Exception; }
        }

        /// <summary>
        /// The state is stored before the event is raised, so handlers that read State or Exception
        /// see the new values.
        /// </summary>
        protected virtual void OnDataProviderStateChanged(DataManagerStateChangedArgs e)
        {
            _providerState = e;
            if (StateChanged != null)
            {
                StateChanged(this, e);
            }
        }

        public event DataManagerStateChangedEventHandler StateChanged;
    }
}
