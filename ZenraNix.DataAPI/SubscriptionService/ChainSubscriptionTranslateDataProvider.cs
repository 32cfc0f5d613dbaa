/*
 * Chain version of the translating subscription that ChainSubscriptionService hands out from
 * CreateSubscription; it is bound to its parent at construction and raises loaded chain data again
 * with itself as sender.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionTranslateDataProvider : SubscriptionTranslateDataProviderBase<IChainSubscriptionDataProvider, IChainRequest, IChainDataLoadEventArgs, ChainSubscriptionTranslateDataProvider>, IChainSubscription
    {
        public ChainSubscriptionTranslateDataProvider(ISubscriptionParent<ChainSubscriptionTranslateDataProvider> parent)
            : base(parent)
        { }

        protected override void OnDataLoaded(IChainDataLoadEventArgs e)
        {
            this.DataLoaded?.Invoke(this, e);
        }

        public event ChainDataLoadEventHandler DataLoaded;
    }
}
