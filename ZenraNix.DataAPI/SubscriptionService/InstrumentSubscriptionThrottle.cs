/*
 * Puts an IInstrumentSubscription behind SubscriptionThrottleBase and keeps its interface.
 * OnSubscribe hands the IInstrumentRequest straight to the inner subscription, OnClose calls its
 * Close, and its events are routed back here. CreateThrottleData stores a request with this
 * throttle. Later, MakeRequest on that stored object sends the same request through ForceSubscribe
 * on this throttle.
 */
using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class InstrumentSubscriptionThrottle : SubscriptionThrottleBase<IInstrumentRequest, IInstrumentDataLoadEventArgs>, IInstrumentSubscription
    {
        /// <summary>
        /// Readonly, so the wrapped subscription cannot change after construction.
        /// </summary>
        readonly IInstrumentSubscription _innerSubscription;

        public InstrumentSubscriptionThrottle(IInstrumentSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;

            // These handlers keep this throttle reachable from the inner subscription and deliver
            // its state, data and status changes here.
            _innerSubscription.StateChanged += _innerSubscription_StateChanged;
            _innerSubscription.DataLoaded += _innerSubscription_DataLoaded;
            _innerSubscription.DataStatusChanged += _innerSubscription_DataStatusChanged;
        }

        protected override void OnSubscribe(IInstrumentRequest request)
        {
            // Passes the request through unchanged.
            _innerSubscription.Subscribe(request);
        }

        protected override void OnClose()
        {
            _innerSubscription.Close();
        }


        public event InstrumentDataLoadEventHandler DataLoaded;


        protected override void OnDataLoaded(IInstrumentDataLoadEventArgs e)
        {
            // Skipped when nothing is attached; otherwise listeners see this throttle as sender.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }


        protected override IThrottleData CreateThrottleData(IInstrumentRequest request)
        {
            // Saves a reference to the request, not a copy, so the object sent later is the same
            // one given here.
            return new ThrottleData(request, this);
        }

        /// <summary>
        /// Holds one deferred instrument request together with its owning throttle.
        /// </summary>
        class ThrottleData : IThrottleData
        {
            public ThrottleData(IInstrumentRequest request, InstrumentSubscriptionThrottle subscription)
            {
                Request = request;
                Subscription = subscription;
            }

            public IInstrumentRequest Request { get; private set; }

            public InstrumentSubscriptionThrottle Subscription { get; private set; }

            public void MakeRequest()
            {
                // Sends the saved request through ForceSubscribe on the owner, not through
                // Subscribe.
                Subscription.ForceSubscribe(Request);
            }
        }
    }
}
