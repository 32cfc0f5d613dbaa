/*
 * Wraps an IFeedSubscription with SubscriptionLoggerBase and exposes the same interface.
 * OnSubscribe and OnClose forward to the inner subscription. The inner subscription's three events
 * are routed into this wrapper, and DataLoaded is raised again with the wrapper, not the inner
 * subscription, as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class FeedSubscriptionLogger : SubscriptionLoggerBase<object, IFeedDataLoadEventArgs>, IFeedSubscription
    {
        /// <summary>
        /// One logger per type, made once when the type is initialized and shared by all instances;
        /// the Logger override returns it to the base.
        /// </summary>
        static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(FeedSubscriptionLogger));
        protected override ILogger Logger { get { return _logger; } }

        IFeedSubscription _subscriptionInner;

        public FeedSubscriptionLogger(IFeedSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            // Routes the inner subscription's events into this wrapper; the handlers keep the
            // wrapper reachable while the inner subscription lives.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
        }


        public void Subscribe()
        {
            // The request stays null because feed subscriptions take no request; OnSubscribe
            // ignores it.
            Subscribe(null);
        }

        protected override void OnSubscribe(object request)
        {
            _subscriptionInner.Subscribe();
        }

        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }


        public event FeedDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IFeedDataLoadEventArgs e)
        {
            // No listeners means nothing is raised; otherwise listeners see this logger as sender.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }
    }
}
