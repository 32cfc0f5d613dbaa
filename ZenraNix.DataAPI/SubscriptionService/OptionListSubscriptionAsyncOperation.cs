/*
 * Wraps an IOptionListSubscription under SubscriptionAsyncOperationBase and keeps the same
 * interface. The request given to OnSubscribe goes unchanged to the inner Subscribe, and OnClose
 * calls the inner Close. Only the inner StateChanged and DataLoaded events are hooked, and
 * DataLoaded is raised again with this wrapper as sender.
 */
using System;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class OptionListSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<IOptionListRequest, IOptionListDataLoadEventArgs>, IOptionListSubscription
    {
        IOptionListSubscription _subscriptionInner;

        public OptionListSubscriptionAsyncOperation(IOptionListSubscription subscriptionInner)
        {
            _subscriptionInner = subscriptionInner;

            // DataStatusChanged of the inner subscription is not hooked here, only these two
            // events.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
        }

        protected override void OnSubscribe(IOptionListRequest request)
        {
            // Forwards the request unchanged to the inner subscription.
            _subscriptionInner.Subscribe(request);
        }

        protected override void OnClose()
        {
            _subscriptionInner.Close();
        }




        public event OptionListDataLoadEventHandler DataLoaded;

        protected override void OnDataLoaded(IOptionListDataLoadEventArgs e)
        {
            // Raised only when someone listens, with this wrapper as sender.
            if (DataLoaded != null)
                DataLoaded(this, e);
        }
    }
}
