/*
 * Wraps an IFeedSubscription under SubscriptionAsyncOperationBase and keeps the same interface for
 * callers. OnSubscribe and OnClose forward to the inner subscription. Its StateChanged, DataLoaded
 * and DataStatusChanged events are routed into this wrapper, which raises DataLoaded again with
 * itself as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class FeedSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<object, IFeedDataLoadEventArgs>, IFeedSubscription
    {
        IFeedSubscription _subscriptionInner;

        public FeedSubscriptionAsyncOperation(IFeedSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            // The inner subscription keeps a reference to this wrapper through these three
            // handlers.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
        }


        public void Subscribe()
        {
            // The null request goes to the inherited overload and is dropped, since OnSubscribe
            // calls the inner parameterless Subscribe.
            Subscribe(null);
        }

        protected override void OnSubscribe(object request)
        {
            _subscriptionInner.Subscribe();
        }

        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }




        public event FeedDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IFeedDataLoadEventArgs e)
        {
            // Skipped when no one listens; otherwise listeners get this wrapper as sender.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }
    }
}
