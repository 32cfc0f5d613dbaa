using System;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// The search provider: option lists and option expiry dates from the search web service the desktop names.
    /// </summary>
    internal class SearchDataProvider : ISearchProvider, ISubscriptionCallback<IConnectionDataLoadEventArgs>, IDisposable
    {
        private IConnectionSubscriptionDataProvider _connectionSubscription;
        private volatile SearchConnection _connection;
        private volatile SubscriptionStateChangedEventArgs _subscriptionState = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);
        private volatile DataManagerStateChangedArgs _providerState = new DataManagerStateChangedArgs(DataManagerState.Initial);
        private IEikonBusConsumer _eikonBusConsumer = null;

        public SearchDataProvider(IEikonBusConsumer eikonBusConsumer)
        {
            _eikonBusConsumer = eikonBusConsumer;
            _connectionSubscription = ServiceLocator.CreateConnectionSubscription();
            _connectionSubscription.SetCallback(this);
        }

        public void Connect()
        {
            _eikonBusConsumer.Connect(0);
            _connectionSubscription.Subscribe(_eikonBusConsumer);
        }

        public void Close()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
        }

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

        public IOptionListSubscriptionDataProvider CreateOptionListSubscription()
        {
            return CreateSubscriptionImpl(() => new OptionListSubscriptionSearch(_connection.UUID, _connection.SearchURL, _connection.CookieURL));
        }

        public IOptionExpiryDateSubscriptionDataProvider CreateOptionExpiryDateSubscription()
        {
            return CreateSubscriptionImpl(() => new OptionExpiryDateSubscriptionSearch(_connection.UUID, _connection.SearchURL, _connection.CookieURL));
        }

        private T CreateSubscriptionImpl<T>(Func<T> Creator)
        {
            if (_subscriptionState.State == SubscriptionState.Connected)
            {
                return Creator();
            }
            throw new InvalidOperationException();
        }

        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnDataLoad(IConnectionDataLoadEventArgs e)
        {
            _connection = (SearchConnection)e.ConnectionData.Data;
        }

        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e)
        {
            _subscriptionState = e;

            DataManagerState state = DataManagerState.Initial;
            switch (e.State)
            {
                case SubscriptionState.Closed:
                    state = DataManagerState.Closed;
                    break;
                case SubscriptionState.Error:
                    state = DataManagerState.Error;
                    break;
                case SubscriptionState.Requesting:
                    state = DataManagerState.Connecting;
                    break;
                case SubscriptionState.Connected:
                    state = DataManagerState.Connected;
                    break;
            }
            OnDataProviderStateChanged(e.State == SubscriptionState.Error ? new DataManagerStateChangedArgs(state, e.Exception) : new DataManagerStateChangedArgs(state));
        }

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
