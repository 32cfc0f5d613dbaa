/*
 * Wraps an ICurrencySubscription and exposes the same interface, so callers use it in place of the
 * inner subscription. OnSubscribe and OnClose forward to the inner Subscribe and Close. The inner
 * subscription's events come back through this wrapper, and DataLoaded is raised again with the
 * wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class CurrencySubscriptionLogger : SubscriptionLoggerBase<object, ICurrencyDataLoadEventArgs>, ICurrencySubscription
    {
        /// <summary>
        /// Built once when the type is initialized, so every instance shares this logger; the
        /// Logger override hands it to the base class.
        /// </summary>
        static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(CurrencySubscriptionLogger));
        protected override ILogger Logger { get { return _logger; } }

        ICurrencySubscription _subscriptionInner;

        public CurrencySubscriptionLogger(ICurrencySubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            // Hooks all three events of the inner subscription to this wrapper, which keeps the
            // wrapper reachable for as long as the inner subscription is.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
        }

        public void Subscribe()
        {
            // The null request is never used, because OnSubscribe calls the inner parameterless
            // Subscribe.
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


        public event CurrencyDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(ICurrencyDataLoadEventArgs e)
        {
            // With no listeners nothing is raised; otherwise listeners get this wrapper, not the
            // inner subscription, as sender.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }
    }
}
