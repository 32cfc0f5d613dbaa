using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Decouples the calling thread from that of the thread that services the request</para>
    /// </summary>
    internal class TimeZoneSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<object, ITimeZoneDataLoadEventArgs>, ITimeZoneSubscription
    {
        private ITimeZoneSubscription _subscriptionInner;

        private TimeZoneDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of TimeZoneSubscriptionAsyncOperation.
        /// </summary>
        /// <param name="subscriptionInner"></param>
        public TimeZoneSubscriptionAsyncOperation(ITimeZoneSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            _subscriptionInner.StateChanged += new SubscriptionStateChangedHandler(_subscriptionInner_StateChanged);
            _subscriptionInner.DataLoaded += new TimeZoneDataLoadEventHandler(_subscriptionInner_DataLoaded);
            _subscriptionInner.DataStatusChanged += new DataStatusChangedEventHandler(_subscriptionInner_DataStatusChanged);
        }
        #endregion

        #region ITimeZoneSubscription Members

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
        /// Subscribes the inner subscription.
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

        protected override void OnDataLoaded(ITimeZoneDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        #region ITimeZoneSubscription Members

        /// <summary>
        /// Raised when data has been loaded by the inner subscription.
        /// </summary>
        public event TimeZoneDataLoadEventHandler DataLoaded
        {
            add { _dataLoaded += value;} 
            remove { _dataLoaded -= value;}
        }

        #endregion
    }
}
