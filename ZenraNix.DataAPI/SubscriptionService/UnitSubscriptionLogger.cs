using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Implementation of IUnitSubscription that logs events as they occur</para>
    /// </summary>
    internal class UnitSubscriptionLogger : SubscriptionLoggerBase<object, IUnitDataLoadEventArgs>, IUnitSubscription
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(UnitSubscriptionLogger));
        private IUnitSubscription _subscriptionInner;
        private UnitDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes new instance of UnitSubscriptionLogger.
        /// </summary>
        /// <param name="subscriptionInner"></param>
        public UnitSubscriptionLogger(IUnitSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            _subscriptionInner.StateChanged += new SubscriptionStateChangedHandler(_subscriptionInner_StateChanged);
            _subscriptionInner.DataLoaded += new UnitDataLoadEventHandler(_subscriptionInner_DataLoaded);
            _subscriptionInner.DataStatusChanged += new DataStatusChangedEventHandler(_subscriptionInner_DataStatusChanged);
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
