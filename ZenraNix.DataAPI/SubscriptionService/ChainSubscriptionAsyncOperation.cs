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
            _subscriptionInner.StateChanged += (s, e) => _subscriptionInner_StateChanged(s, e);
            _subscriptionInner.DataLoaded += (s, e) => _subscriptionInner_DataLoaded(s, e);
            _subscriptionInner.DataStatusChanged += (s, e) => _subscriptionInner_DataStatusChanged(s, e);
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
            DataLoaded?.Invoke(this, e);
        }

        public event ChainDataLoadEventHandler DataLoaded;
    }
}
