/*
 * Fetches the unit list once through a unit subscription, using the request lifecycle in
 * SnapshotServiceBase. The subscription is created from the internal subscription service,
 * subscribed without a request object, and closed when the base class completes or times out the
 * request. The nested SubscriptionData holds the collection from the latest DataLoaded event until
 * the base class reads it on Connected.
 */
using System;
using ZenraNix.DataAPI.SubscriptionService;


namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceUnit : SnapshotServiceBase<IUnitSubscription, object, IUnitCollection, IUnitDataLoadEventArgs>
    {
        ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceUnit(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// Wiring and unwiring pass the same handler references, so unwiring leaves nothing
        /// attached. DataLoaded feeds this request's holder; StateChanged feeds the base handler,
        /// which finds the request by its sender.
        /// </summary>
        protected override void WireEvents(IUnitSubscription subscription, ISubscriptionData<IUnitCollection, IUnitDataLoadEventArgs> subscriptionData, bool wire)
        {
            if (wire)
            {
                subscription.DataLoaded += subscriptionData.subscription_DataLoaded;
                subscription.StateChanged += subscription_StateChanged;
                subscription.DataStatusChanged += subscription_DataStatusChanged;
            }
            else
            {
                subscription.DataLoaded -= subscriptionData.subscription_DataLoaded;
                subscription.StateChanged -= subscription_StateChanged;
                subscription.DataStatusChanged -= subscription_DataStatusChanged;
            }
        }

        protected override IUnitSubscription CreateSubscription()
        {
            return _subscriptionService.CreateUnitSubscription();
        }

        protected override ISubscriptionData<IUnitCollection, IUnitDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        /// <summary>
        /// Units need no request object; the argument is ignored and is null from the caller.
        /// </summary>
        protected override void Subscribe(IUnitSubscription subscription, object request)
        {
            subscription.Subscribe();
        }

        protected override void CloseSubscription(IUnitSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IUnitCollection, IUnitDataLoadEventArgs>
        {
            IUnitCollection _data;

            public void subscription_DataLoaded(object sender, IUnitDataLoadEventArgs e)
            {
                // Only the latest collection is kept; each event overwrites the previous one.
                _data = e.Data;
            }

            public IUnitCollection GetData()
            {
                return _data;
            }
        }
    }
}
