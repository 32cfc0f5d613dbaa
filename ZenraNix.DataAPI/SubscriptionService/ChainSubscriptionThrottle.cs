/*
 * Throttling layer around another chain subscription, whose ThrottleManager goes to the base
 * class. Subscribe and Close reach the inner subscription through the OnSubscribe and OnClose
 * overrides. For a request the base asks for a ThrottleData object, and its MakeRequest later
 * issues that request through ForceSubscribe. Data from the inner subscription is raised again
 * with this object as sender.
 */
using System;
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionThrottle : SubscriptionThrottleBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscription
    {
        private readonly IChainSubscription _innerSubscription;

        public ChainSubscriptionThrottle(IChainSubscription innerSubscription, ThrottleManager throttleManager)
            : base(throttleManager)
        {
            _innerSubscription = innerSubscription;
            _innerSubscription.StateChanged += _innerSubscription_StateChanged;
            // Inner data is routed through OnDataLoaded so the event leaves this layer with the
            // throttle as its sender.
            _innerSubscription.DataLoaded += (s, e) => OnDataLoaded(e);
            _innerSubscription.DataStatusChanged += _innerSubscription_DataStatusChanged;
        }

        protected override void OnSubscribe(IChainRequest request)
        {
            _innerSubscription.Subscribe(request);
        }

        protected override void OnClose()
        {
            _innerSubscription.Close();
        }


        public event ChainDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IChainDataLoadEventArgs e)
        {
            this.DataLoaded?.Invoke(this, e);
        }

        protected override IThrottleData CreateThrottleData(IChainRequest request)
        {
            return new ThrottleData(request, this);
        }


        /// <summary>
        /// Holds one request together with the subscription that owns it, so MakeRequest needs no
        /// arguments and submits exactly that request again.
        /// </summary>
        private class ThrottleData : IThrottleData
        {
            public ThrottleData(IChainRequest request, ChainSubscriptionThrottle subscription)
            {
                this.Request = request;
                this.Subscription = subscription;
            }

            public IChainRequest Request { get; private set; }

            public ChainSubscriptionThrottle Subscription { get; private set; }

            public void MakeRequest()
            {
                this.Subscription.ForceSubscribe(this.Request);
            }
        }        
    }
}
