/*
 * Wraps an IExchangeSubscription and exposes the same interface, so callers use it in place of the
 * inner subscription. OnSubscribe and OnClose forward to the inner Subscribe and Close. Events
 * from the inner subscription are routed into this wrapper, and DataLoaded is raised again with
 * the wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ExchangeSubscriptionLogger : SubscriptionLoggerBase<object, IExchangeDataLoadEventArgs>, IExchangeSubscription
    {
        /// <summary>
        /// Static, so each instance of this type logs through the one logger made when the type is
        /// initialized; the Logger override returns it to the base.
        /// </summary>
        static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ExchangeSubscriptionLogger));
        protected override ILogger Logger { get { return _logger; } }

        IExchangeSubscription _subscriptionInner;

        public ExchangeSubscriptionLogger(IExchangeSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            // The inner subscription holds these handlers, and through them a reference to this
            // wrapper.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
        }

        public void Subscribe()
        {
            // Calls the inherited overload with a null request; the value never reaches the inner
            // subscription, whose Subscribe takes no argument.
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


        public event ExchangeDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IExchangeDataLoadEventArgs e)
        {
            // Listeners see this wrapper as sender; without listeners the call is skipped.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }
    }
}
