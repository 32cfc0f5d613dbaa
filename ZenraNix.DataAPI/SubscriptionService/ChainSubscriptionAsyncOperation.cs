/*
 * Wraps another chain subscription as an asynchronous-operation layer: Subscribe and Close
 * requests go straight to the inner subscription, its state, data and data-status events feed
 * handlers inherited from the base class, and loaded data is raised again from this object.
 */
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
            // Because the inner events are hooked in the constructor, every event the inner
            // subscription raises after construction reaches this wrapper.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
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
            // Listeners see this wrapper as the sender, not the inner subscription; with no
            // listeners attached nothing happens.
            DataLoaded?.Invoke(this, e);
        }

        public event ChainDataLoadEventHandler DataLoaded;
    }
}
