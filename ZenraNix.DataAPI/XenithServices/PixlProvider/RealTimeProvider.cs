/*
 * Owns the session-level connection subscription and exposes it as a provider with a coarse state.
 * The constructor creates the connection through ServiceLocator, which also remembers it so later
 * quote, chain and QoS subscriptions share its session; Connect starts it. State changes arrive
 * through the explicit callback methods: Connected maps to provider Connected, while Error maps to
 * provider Error and releases the connection. Provider changes are raised on StateChanged through
 * the data queue, and subscriptions can be created only once the connection is Connected.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using System;

using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class RealTimeProvider : ISubscriptionCallback<IConnectionDataLoadEventArgs>, IRealTimeProvider, IDisposable
    {
        /// <summary>
        /// Latest connection state, written by the callback and read by CreateSubscriptionImpl;
        /// volatile so a reader sees the newest reference.
        /// </summary>
        private volatile SubscriptionStateChangedEventArgs _subscriptionState;
        private volatile DataManagerStateChangedArgs _providerState;
        private IConnectionSubscriptionDataProvider _connectionSubscription;

        public RealTimeProvider()
        {
            _subscriptionState = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);
            _providerState = new DataManagerStateChangedArgs(DataManagerState.Initial);
            _connectionSubscription = ServiceLocator.CreateConnectionSubscription();
            _connectionSubscription.SetCallback(this);
        }

        public void Connect()
        {
            _connectionSubscription.Subscribe(null);
        }

        public void Close()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the connection at most once: the reference is nulled, so a later Close or Dispose
        /// does nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && _connectionSubscription != null)
            {
                _connectionSubscription.Close();
                _connectionSubscription = null;
            }
        }

        public IQuoteSubscriptionDataProvider CreateQuoteSubscription()
        {
            return CreateSubscriptionImpl(() => ServiceLocator.CreateQuoteSubscription());
        }

        public IChainSubscriptionDataProvider CreateChainSubscription()
        {
            return CreateSubscriptionImpl(() => ServiceLocator.CreateChainSubscription());
        }

        public IQoSSubscriptionDataProvider CreateQoSSubscription()
        {
            return CreateSubscriptionImpl(() => ServiceLocator.CreateQoSSubscription());
        }

        /// <summary>
        /// Creator runs only when the last connection state was Connected; in any other state, such
        /// as Initial or Error, the call throws InvalidOperationException.
        /// </summary>
        private T CreateSubscriptionImpl<T>(Func<T> Creator)
        {
            if (_subscriptionState.State == SubscriptionState.Connected)
            {
                return Creator();
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Any data load on the connection subscription closes it and drops the reference.
        /// </summary>
        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnDataLoad(IConnectionDataLoadEventArgs e)
        {
            _connectionSubscription.Close();
            _connectionSubscription = null;
        }

        /// <summary>
        /// States other than Connected and Error are stored but do not change the provider state.
        /// </summary>
        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e)
        {
            _subscriptionState = e;
            switch (e.State)
            {
                case SubscriptionState.Connected:
                    OnDataProviderStateChanged(new DataManagerStateChangedArgs(DataManagerState.Connected));
                    break;

                case SubscriptionState.Error:
                    if ((e != null) && (e.Exception != null))
                    {
                        OnDataProviderStateChanged(new DataManagerStateChangedArgs(DataManagerState.Error, e.Exception));
                    }
                    else
                    {
                        OnDataProviderStateChanged(new DataManagerStateChangedArgs(DataManagerState.Error, null));
                    }
                    // After an error the connection is closed and released, so a later Dispose has
                    // nothing to close.
                    _connectionSubscription.Close();
                    _connectionSubscription = null;
                    break;
            }
        }

        void ISubscriptionCallback<IConnectionDataLoadEventArgs>.OnDataStatusChanged(IDataStatusChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Raises StateChanged only on a real change; for example, Connected followed by Connected
        /// raises once. The handler is read and invoked in a chore queued to DataQueueingManager
        /// rather than inline.
        /// </summary>
        protected virtual void OnDataProviderStateChanged(DataManagerStateChangedArgs e)
        {
            // Only update the state if it really changed
            if (_providerState.State != e.State)
            {
                _providerState = e;
                DataQueueingManager.Instance.QueueDataBackChore(delegate
                {
                    var handler = this.StateChanged;
                    if (handler != null)
                        handler(this, e);
                });
            }
        }

        public DataManagerState State { get { return _providerState.State; } }

        public IDataAccessException Exception { get { return _providerState.Exception; } }

        public event DataManagerStateChangedEventHandler StateChanged;
    }
}
