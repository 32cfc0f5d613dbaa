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
        /// Subscribes without a request.
        /// </summary>
        public void Subscribe()
        {
            Subscribe(null);
        }
        #endregion

        #region ISubscription Members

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
                Subscription.ForceSubscribe(Request);
            }
            #endregion
        }
    }
}
