/*
 * Chain-specific factory for the generic subscription service, supplying the three objects the
 * base class asks for: the translating subscription handed to callers, a proxy that only carries a
 * destination state, and the real subscription obtained from a real-time provider.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionService : SubscriptionServiceBase<IRealTimeProvider, ChainSubscriptionTranslateDataProvider, IChainSubscriptionDataProvider, IChainRequest, IChainDataLoadEventArgs>
    {
        public ChainSubscriptionService()
        { }

        public override ChainSubscriptionTranslateDataProvider CreateSubscription()
        {
            // Passing this service as the parent ties each new subscription back to the service
            // that created it.
            return new ChainSubscriptionTranslateDataProvider(this);
        }

        protected override IChainSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
        {
            return new ChainSubscriptionProxy(destinationState);
        }

        protected override IChainSubscriptionDataProvider CreateSubscriptionDataProvider(IRealTimeProvider dataProvider)
        {
            return dataProvider.CreateChainSubscription();
        }

        internal class ChainSubscriptionProxy : SubscriptionProxyBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscriptionDataProvider
        {
            public ChainSubscriptionProxy(SubscriptionState subscribeState)
                : base(subscribeState)
            { }
        }
    }
}
