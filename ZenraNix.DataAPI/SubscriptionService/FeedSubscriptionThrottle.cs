/*
 * Puts an IFeedSubscription behind SubscriptionThrottleBase and keeps the IFeedSubscription
 * interface. OnSubscribe and OnClose forward to the inner subscription, whose events are routed
 * back here. CreateThrottleData saves a request together with this throttle. MakeRequest on that
 * saved object hands the request to this throttle's ForceSubscribe.
 */
using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class FeedSubscriptionThrottle : SubscriptionThrottleBase<object, IFeedDataLoadEventArgs>, IFeedSubscription
    {
        /// <summary>
        /// Readonly, so the wrapped feed subscription is fixed for the life of the throttle.
        /// </summary>
        readonly IFeedSubscription _innerSubscription;

        public FeedSubscriptionThrottle(IFeedSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;

            // The inner subscription keeps this throttle reachable through these handlers.
            _innerSubscription.StateChanged += _innerSubscription_StateChanged;
            _innerSubscription.DataLoaded += _innerSubscription_DataLoaded;
            _innerSubscription.DataStatusChanged += _innerSubscription_DataStatusChanged;
        }

        public void Subscribe()
        {
            // Hands a null request to the inherited Subscribe; OnSubscribe then calls the inner
            // parameterless Subscribe and ignores it.
            Subscribe(null);
        }

        protected override void OnSubscribe(object request)
        {
            _innerSubscription.Subscribe();
        }

        protected override void OnClose()
        {
            _innerSubscription.Close();
        }


        public event FeedDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IFeedDataLoadEventArgs e)
        {
            // Listeners see this throttle as sender; with none attached the call is skipped.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }

        protected override IThrottleData CreateThrottleData(object request)
        {
            // The request saved here is null when it comes from the parameterless Subscribe above.
            return new ThrottleData(request, this);
        }

        /// <summary>
        /// Ties one request to its owning throttle, so the holder can send it later with no other
        /// context.
        /// </summary>
        class ThrottleData : IThrottleData
        {
            public ThrottleData(object request, FeedSubscriptionThrottle subscription)
            {
                Request = request;
                Subscription = subscription;
            }

            public object Request { get; private set; }

            public FeedSubscriptionThrottle Subscription { get; private set; }

            public void MakeRequest()
            {
                // Sends the stored request through ForceSubscribe on the owner, not through its
                // Subscribe.
                Subscription.ForceSubscribe(Request);
            }
        }
    }
}
