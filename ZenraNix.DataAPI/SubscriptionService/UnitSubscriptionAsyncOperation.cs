using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Decouples the calling thread from that of the thread that services the request</para>
    /// </summary>
    internal class UnitSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<object, IUnitDataLoadEventArgs>, IUnitSubscription
    {
        private IUnitSubscription _subscriptionInner;

        private UnitDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of UnitSubscriptionAsyncOperation.
        /// </summary>
        /// <param name="subscriptionInner"></param>
        public UnitSubscriptionAsyncOperation(IUnitSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            _subscriptionInner.StateChanged += new SubscriptionStateChangedHandler(_subscriptionInner_StateChanged);
            _subscriptionInner.DataLoaded += new UnitDataLoadEventHandler(_subscriptionInner_DataLoaded);
            _subscriptionInner.DataStatusChanged += new DataStatusChangedEventHandler(_subscriptionInner_DataStatusChanged);
        }
        #endregion

        #region IUnitSubscription Members

        /// <summary>
        /// Subscribe from the inner subscription.
        /// </summary>
        public void Subscribe()
        {
            Subscribe(null);
        }
        #endregion
        #region ISubscription Members

        /// <summary>
        /// Passes the request through to the Subscribe method of the inner subscription.
        /// </summary>
        /// <param name="request"></param>
        protected override void OnSubscribe(object request)
        {
            _subscriptionInner.Subscribe();
        }

        /// <summary>
        /// Call is passed through directly to the inner subscription.
        /// </summary>
        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }

        #endregion

        protected override void OnDataLoaded(IUnitDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        #region IUnitSubscription Members

        /// <summary>
        /// Raised when data has been loaded by the inner subscription.
        /// </summary>
        public event UnitDataLoadEventHandler DataLoaded
        {
            add { _dataLoaded += value;} 
            remove { _dataLoaded -= value;}
        }

        #endregion
    }
}
