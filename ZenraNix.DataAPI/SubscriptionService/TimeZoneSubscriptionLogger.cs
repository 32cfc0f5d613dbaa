using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Implementation of ITimeZoneSubscription that logs events as they occur</para>
    /// </summary>
    internal class TimeZoneSubscriptionLogger : SubscriptionLoggerBase<object, ITimeZoneDataLoadEventArgs>, ITimeZoneSubscription
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(TimeZoneSubscriptionLogger));

        private ITimeZoneSubscription _subscriptionInner;

        private TimeZoneDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes an instance of TimeZoneSubscriptionLogger.
        /// </summary>
        /// <param name="subscriptionInner"></param>
        public TimeZoneSubscriptionLogger(ITimeZoneSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            _subscriptionInner.StateChanged += new SubscriptionStateChangedHandler(_subscriptionInner_StateChanged);
            _subscriptionInner.DataLoaded += new TimeZoneDataLoadEventHandler(_subscriptionInner_DataLoaded);
            _subscriptionInner.DataStatusChanged += new DataStatusChangedEventHandler(_subscriptionInner_DataStatusChanged);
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
        /// Calls to the inner request are simply passed through to the Subscribe 
        /// method of the inner request.
        /// </summary>
        /// <param name="request"></param>
        protected override void OnSubscribe(object request)
        {
            _subscriptionInner.Subscribe();
        }

        /// <summary>
        /// Calls to this method are simply passed through to the Close method of the inner
        /// subscription.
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
            add { _dataLoaded += value; }
            remove { _dataLoaded -= value; }
        }

        #endregion

        /// <summary>
        /// Returns the logger instance associated with this class.
        /// </summary>
        protected override ILogger Logger
        {
            get
            {
                return _logger;
            }
        }
    }
}
