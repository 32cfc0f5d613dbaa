using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Implements the IUnitSubscription interface
    /// for throttling purposes.</para>
    /// </summary>
    internal class UnitSubscriptionThrottle : SubscriptionThrottleBase<object, IUnitDataLoadEventArgs>, IUnitSubscription
    {
        private readonly IUnitSubscription _innerSubscription;

        private UnitDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of UnitSubscriptionThrottle.
        /// </summary>
        /// <param name="innerSubscription"></param>
        /// <param name="throttleManager"></param>
        public UnitSubscriptionThrottle(IUnitSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;

            _innerSubscription.StateChanged += new SubscriptionStateChangedHandler(_innerSubscription_StateChanged);
            _innerSubscription.DataLoaded += new UnitDataLoadEventHandler(_innerSubscription_DataLoaded);
            _innerSubscription.DataStatusChanged += new DataStatusChangedEventHandler(_innerSubscription_DataStatusChanged);
        }
        #endregion

        #region IUnitSubscription Members

        /// <summary>
        /// Simple unprocessed pass through.
        /// </summary>
        public void Subscribe()
        {
            _innerSubscription.Subscribe();
        }
        #endregion

        #region ISubscription Members

        /// <summary>
        /// Passes the request and itself (this) to a ThrottleData which is queued
        /// with the throttle manager.  The throttle manager then calls the MakeRequest
        /// method on the throttle data once it has capacity to do so.
        /// </summary>
        /// <param name="request"></param>
        protected override void OnSubscribe(object request)
        {
            // Pass to manager
            _throttleManager.QueueRequest(new ThrottleData(request, this));
        }

        /// <summary>
        /// Closes the inner subscription.
        /// </summary>
        protected override void OnClose()
        {
            _innerSubscription.Close();
        }

        #endregion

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

        protected override void OnDataLoaded(IUnitDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        protected override IThrottleData CreateThrottleData(object request)
        {
            return new ThrottleData(request, this);
        }

        private class ThrottleData : IThrottleData
        {
            #region Constructors

            /// <summary>
            /// Sets the Request and Subscription properties to the corresponding 
            /// values of the constructor paramaters.
            /// </summary>
            /// <param name="request"></param>
            /// <param name="subscription"></param>
            public ThrottleData(object request, UnitSubscriptionThrottle subscription)
            {
                Request = request;
                Subscription = subscription;
            }
            #endregion

            #region IThrottleData Members

            /// <summary>
            /// Stores the request.
            /// </summary>
            public object Request
            {
                get;
                private set;
            }

            /// <summary>
            /// Stores the UnitSubscriptionThrottle.
            /// </summary>
            public UnitSubscriptionThrottle Subscription
            {
                get;
                private set;
            }

            /// <summary>
            /// Calls the Subscribe method of the inner subscription passing the stored request.
            /// </summary>
            public void MakeRequest()
            {
                Subscription._innerSubscription.Subscribe();
            }
            #endregion
        }
    }
}
