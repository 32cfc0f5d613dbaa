/*
 * Wraps an IInstrumentSubscription with SubscriptionLoggerBase and keeps the
 * IInstrumentSubscription interface. The request given to OnSubscribe goes on unchanged to the
 * inner Subscribe, and OnClose calls the inner Close. Inner events are routed into this wrapper,
 * which raises DataLoaded again with itself as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class InstrumentSubscriptionLogger : SubscriptionLoggerBase<IInstrumentRequest, IInstrumentDataLoadEventArgs>, IInstrumentSubscription
    {
        /// <summary>
        /// Made once when the type is initialized and shared by every instance; the Logger override
        /// hands it to the base.
        /// </summary>
        static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(InstrumentSubscriptionLogger));
        protected override ILogger Logger { get { return _logger; } }

        IInstrumentSubscription _subscriptionInner;

        public InstrumentSubscriptionLogger(IInstrumentSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            // Through these handlers the inner subscription keeps a reference to this logger.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
        }

        protected override void OnSubscribe(IInstrumentRequest request)
        {
            // No parameterless Subscribe is defined here, so the request arriving from the base is
            // the one the inner subscription gets.
            _subscriptionInner.Subscribe(request);
        }

        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }


        public event InstrumentDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IInstrumentDataLoadEventArgs e)
        {
            // Listeners get this logger as sender; with none attached nothing happens.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }
    }
}
