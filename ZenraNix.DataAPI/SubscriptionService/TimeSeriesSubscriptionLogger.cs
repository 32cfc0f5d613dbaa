using System;

using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Implementation of ITimeSeriesSubscription that logs events as they occur</para>
    /// </summary>
    internal class TimeSeriesSubscriptionLogger : SubscriptionLoggerBase<ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>, ITimeSeriesSubscription
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(TimeSeriesSubscriptionLogger));

        private ITimeSeriesSubscription _subscriptionInner;

        private TimeSeriesDataLoadEventHandler _dataLoaded;

        #region Constructors

        /// <summary>
        /// Initializes an instance of TimeSeriesSubscriptionLogger.
        /// </summary>
        /// <param name="subscriptionInner"></param>
        public TimeSeriesSubscriptionLogger(ITimeSeriesSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            _subscriptionInner.StateChanged += new SubscriptionStateChangedHandler(_subscriptionInner_StateChanged);
            _subscriptionInner.DataLoaded += new TimeSeriesDataLoadEventHandler(_subscriptionInner_DataLoaded);
            _subscriptionInner.DataStatusChanged += new DataStatusChangedEventHandler(_subscriptionInner_DataStatusChanged);
        }
        #endregion

        #region ISubscription Members

        /// <summary>
        /// Calls to the inner request are simply passed through to the Subscribe 
        /// method of the inner request.
        /// </summary>
        /// <param name="request"></param>
        protected override void OnSubscribe(ITimeSeriesRequest request)
        {
            _subscriptionInner.Subscribe(request);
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

        protected override void OnDataLoaded(ITimeSeriesDataLoadEventArgs e)
        {
            if (_dataLoaded != null)
                _dataLoaded(this, e);
        }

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
