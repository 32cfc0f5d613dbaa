using System;
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class ChainSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<IChainRequest, IChainDataLoadEventArgs>, IChainSubscription
    {
        private IChainSubscription _subscriptionInner;

        public ChainSubscriptionAsyncOperation(IChainSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;
            _subscriptionInner.StateChanged += (s, e) => OnStateChanged(e);
            _subscriptionInner.DataLoaded += (s, e) => OnDataLoaded(e);
            _subscriptionInner.DataStatusChanged += (s, e) => OnDataStatusChanged(e);
        }

        protected override void OnSubscribe(IChainRequest request)
        {
            _subscriptionInner.Subscribe(request);
        }

        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }

        protected override void OnDataLoaded(IChainDataLoadEventArgs e)
        {
            OnDataLoadedHandler(DataLoaded, e);
        }

        public event ChainDataLoadEventHandler DataLoaded;
    }
}
