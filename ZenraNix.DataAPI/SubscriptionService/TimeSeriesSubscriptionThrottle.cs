using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Implements the ITimeSeriesSubscription interface
    /// for throttling purposes.</para>
    /// </summary>
    internal class TimeSeriesSubscriptionThrottle : SubscriptionThrottleBase<ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>, ITimeSeriesSubscription
    {
        private readonly ITimeSeriesSubscription _innerSubscription;

        private TimeSeriesDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of TimeSeriesSubscriptionThrottle.
        /// </summary>
        /// <param name="innerSubscription"></param>
        /// <param name="throttleManager"></param>
        public TimeSeriesSubscriptionThrottle(ITimeSeriesSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;

            _innerSubscription.StateChanged += new SubscriptionStateChangedHandler(_innerSubscription_StateChanged);
            _innerSubscription.DataLoaded += new TimeSeriesDataLoadEventHandler(_innerSubscription_DataLoaded);
            _innerSubscription.DataStatusChanged += new DataStatusChangedEventHandler(_innerSubscription_DataStatusChanged);
        }

        #endregion

        #region ISubscription Members

        /// <summary>
        /// Called by the base once the throttle manager has capacity: subscribes the inner subscription.
        /// </summary>
        /// <param name="request"></param>
        protected override void OnSubscribe(ITimeSeriesRequest request)
        {
            _innerSubscription.Subscribe(request);
        }

        /// <summary>
        /// Closes the inner subscription.
        /// </summary>
        protected override void OnClose()
        {
            _innerSubscription.Close();
        }

        #endregion

        #region ITimeSeriesSubscription Members

        /// <summary>
        /// Raised when data has been loaded by the inner subscription.
        /// </summary>
        public event TimeSeriesDataLoadEventHandler DataLoaded
        {
            add { _dataLoaded += value; }
            remove { _dataLoaded -= value; }
        }

        #endregion

        protected override void OnDataLoaded(ITimeSeriesDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

        protected override IThrottleData CreateThrottleData(ITimeSeriesRequest request)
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
            public ThrottleData(ITimeSeriesRequest request, TimeSeriesSubscriptionThrottle subscription)
            {
                Request = request;
                Subscription = subscription;
            }
            #endregion

            #region IThrottleData Members

            /// <summary>
            /// Stores the request.
            /// </summary>
            public ITimeSeriesRequest Request
            {
                get;
                private set;
            }

            /// <summary>
            /// Stores the TimeSeriesSubscriptionThrottle.
            /// </summary>
            public TimeSeriesSubscriptionThrottle Subscription
            {
                get;
                private set;
            }

            /// <summary>
            /// Calls the Subscribe method of the inner subscription passing the stored request.
            /// </summary>
            public void MakeRequest()
            {
                Subscription.ForceSubscribe(Request);
            }
            #endregion
        }
    }
}
