/*
 * Fetches the time zone list once through a time zone subscription, following the request
 * lifecycle in SnapshotServiceBase. It creates the subscription from the internal subscription
 * service, subscribes without a request object, and closes it when the base class ends the request
 * by state change or timeout. The nested SubscriptionData keeps the collection from the latest
 * DataLoaded event for the base class to return on Connected.
 */
using System;
using ZenraNix.DataAPI.SubscriptionService;


namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceTimeZone : SnapshotServiceBase<ITimeZoneSubscription, object, ITimeZoneCollection, ITimeZoneDataLoadEventArgs>
    {
        ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceTimeZone(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// The same three handlers are added or removed depending on wire. DataLoaded targets the
        /// per-request holder, so the data lands with the right request; StateChanged targets the
        /// base handler, which finds the request by sender.
        /// </summary>
        protected override void WireEvents(ITimeZoneSubscription subscription, ISubscriptionData<ITimeZoneCollection, ITimeZoneDataLoadEventArgs> subscriptionData, bool wire)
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

        protected override ITimeZoneSubscription CreateSubscription()
        {
            return _subscriptionService.CreateTimeZoneSubscription();
        }

        protected override ISubscriptionData<ITimeZoneCollection, ITimeZoneDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        /// <summary>
        /// The request is ignored; callers pass null.
        /// </summary>
        protected override void Subscribe(ITimeZoneSubscription subscription, object request)
        {
            subscription.Subscribe();
        }

        protected override void CloseSubscription(ITimeZoneSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<ITimeZoneCollection, ITimeZoneDataLoadEventArgs>
        {
            ITimeZoneCollection _data;

            public void subscription_DataLoaded(object sender, ITimeZoneDataLoadEventArgs e)
            {
                // The value is overwritten on every event, so GetData returns the last collection
                // received, or null if none arrived.
                _data = e.Data;
            }

            public ITimeZoneCollection GetData()
            {
                return _data;
            }
        }
    }
}
