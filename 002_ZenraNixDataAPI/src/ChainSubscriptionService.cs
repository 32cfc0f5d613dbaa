using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionService : SubscriptionServiceBase<IRealTimeProvider, ChainSubscriptionTranslateDataProvider, IChainSubscriptionDataProvider, IChainRequest, IChainDataLoadEventArgs>
    {
        public ChainSubscriptionService()
        { }

        public override ChainSubscriptionTranslateDataProvider CreateSubscription()
        {
            return new ChainSubscriptionTranslateDataProvider(this);
        }

        protected override IChainSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
        {
            return new ChainSubscriptionProxy(destinationState);
        }

        protected override IChainSubscriptionDataProvider CreateSubscriptionDataProvider(IRealTimeProvider dataProvider)
        {
            IChainSubscription subscription = new ChainSubscription(dataProvider);
            subscription = new ChainSubscriptionLogger(subscription);
            subscription = new ChainSubscriptionAsyncOperation(subscription);
            subscription = new ChainSubscriptionThrottle(subscription, this._throttleManager);

            return new ChainSubscriptionDataProvider(subscription);
        }

        internal class ChainSubscriptionProxy : SubscriptionProxyBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscriptionDataProvider
        {
            public ChainSubscriptionProxy(SubscriptionState subscribeState)
                : base(subscribeState)
            { }
        }
    }
}
