/*
 * Puts an IOptionListSubscription behind SubscriptionThrottleBase and keeps its interface.
 * OnSubscribe passes the request to the inner subscription, OnClose closes it, and only its
 * StateChanged and DataLoaded events are routed here. CreateThrottleData pairs a request with this
 * throttle. MakeRequest on that pair later sends the request through this throttle's
 * ForceSubscribe.
 */
using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class OptionListSubscriptionThrottle : SubscriptionThrottleBase<IOptionListRequest, IOptionListDataLoadEventArgs>, IOptionListSubscription
    {
        /// <summary>
        /// Readonly, so the wrapped subscription is fixed after construction.
        /// </summary>
        readonly IOptionListSubscription _innerSubscription;

        public OptionListSubscriptionThrottle(IOptionListSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;

            // Only these two inner events are hooked; the handlers keep this throttle reachable
            // from the inner subscription.
            _innerSubscription.StateChanged += _innerSubscription_StateChanged;
            _innerSubscription.DataLoaded += _innerSubscription_DataLoaded;
        }

        protected override void OnSubscribe(IOptionListRequest request)
        {
            // Passes the request through unchanged.
            _innerSubscription.Subscribe(request);
        }

        protected override void OnClose()
        {
            _innerSubscription.Close();
        }


        public event OptionListDataLoadEventHandler DataLoaded;



        protected override void OnDataLoaded(IOptionListDataLoadEventArgs e)
        {
            // Listeners see this throttle as sender; with none attached the call is skipped.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }


        protected override IThrottleData CreateThrottleData(IOptionListRequest request)
        {
            // Keeps a reference to the request, not a copy, for sending later.
            return new ThrottleData(request, this);
        }

        /// <summary>
        /// One deferred option-list request bound to the throttle that will send it.
        /// </summary>
        class ThrottleData : IThrottleData
        {
            public ThrottleData(IOptionListRequest request, OptionListSubscriptionThrottle subscription)
            {
                Request = request;
                Subscription = subscription;
            }

            public IOptionListRequest Request { get; private set; }

            public OptionListSubscriptionThrottle Subscription { get; private set; }

            public void MakeRequest()
            {
                // Goes through ForceSubscribe on the owning throttle, not Subscribe, with the
                // request saved at creation.
                Subscription.ForceSubscribe(Request);
            }
        }
    }
}
