using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Implements the ITimeZoneSubscription interface
    /// for throttling purposes.</para>
    /// </summary>
    internal class TimeZoneSubscriptionThrottle : SubscriptionThrottleBase<object, ITimeZoneDataLoadEventArgs>, ITimeZoneSubscription
    {
        private readonly ITimeZoneSubscription _innerSubscription;

        private TimeZoneDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of TimeZoneSubscriptionThrottle.
        /// </summary>
        /// <param name="innerSubscription"></param>
        /// <param name="throttleManager"></param>
        public TimeZoneSubscriptionThrottle(ITimeZoneSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;

            _innerSubscription.StateChanged += new SubscriptionStateChangedHandler(_innerSubscription_StateChanged);
            _innerSubscription.DataLoaded += new TimeZoneDataLoadEventHandler(_innerSubscription_DataLoaded);
            _innerSubscription.DataStatusChanged += new DataStatusChangedEventHandler(_innerSubscription_DataStatusChanged);
        }

        #endregion

        #region ISubscription Members

        /// <summary>
        /// Subscribes without a request.
        /// </summary>
        public void Subscribe()
        {
            Subscribe(null);
        }

        /// <summary>
        /// Called by the base once the throttle manager has capacity: subscribes the inner subscription.
        /// </summary>
        /// <param name="request"></param>
        protected override void OnSubscribe(object request)
        {
            _innerSubscription.Subscribe();
        }

        /// <summary>
        /// Closes the inner subscription.
        /// </summary>
        protected override void OnClose()
        {
            _innerSubscription.Close();
        }

        #endregion

        #region ITimeZoneSubscription Members

        /// <summary>
        /// Raised when data has been loaded by the inner subscription.
        /// </summary>
        public event TimeZoneDataLoadEventHandler DataLoaded
        {
            add { _dataLoaded += value; }
            remove { _dataLoaded -= value; }
        }

        #endregion

        protected override void OnDataLoaded(ITimeZoneDataLoadEventArgs e)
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
            public ThrottleData(object request, TimeZoneSubscriptionThrottle subscription)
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
            /// Stores the TimeZoneSubscriptionThrottle.
            /// </summary>
            public TimeZoneSubscriptionThrottle Subscription
            {
                get;
                private set;
            }

            /// <summary>
            /// Calls the Subscribe method of the inner subscription.
            /// </summary>
            public void MakeRequest()
            {
                Subscription.ForceSubscribe(Request);
            }
            #endregion
        }
    }
}
