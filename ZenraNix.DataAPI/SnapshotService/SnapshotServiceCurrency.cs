/*
 * Fetches the currency list once through a currency subscription, using the request lifecycle in
 * SnapshotServiceBase. It creates the subscription from the internal subscription service,
 * subscribes without a request object, and closes the subscription when the base class finishes
 * the request. The nested SubscriptionData keeps the collection from the latest DataLoaded event,
 * so the base class can return it once the subscription reports Connected.
 */
using System;
using ZenraNix.DataAPI.SubscriptionService;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceCurrency : SnapshotServiceBase<ICurrencySubscription, object, ICurrencyCollection, ICurrencyDataLoadEventArgs>
    {
        ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceCurrency(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// Both branches use the same handlers, so unwiring detaches exactly what wiring attached.
        /// DataLoaded goes to this request's own holder, while StateChanged goes to the shared base
        /// handler, which finds the request by its sender.
        /// </summary>
        protected override void WireEvents(ICurrencySubscription subscription, ISubscriptionData<ICurrencyCollection, ICurrencyDataLoadEventArgs> subscriptionData, bool wire)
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

        protected override ICurrencySubscription CreateSubscription()
        {
            return _subscriptionService.CreateCurrencySubscription();
        }

        protected override ISubscriptionData<ICurrencyCollection, ICurrencyDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        /// <summary>
        /// The request argument is ignored; callers pass null.
        /// </summary>
        protected override void Subscribe(ICurrencySubscription subscription, object request)
        {
            subscription.Subscribe();
        }

        protected override void CloseSubscription(ICurrencySubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<ICurrencyCollection, ICurrencyDataLoadEventArgs>
        {
            ICurrencyCollection _data;

            public void subscription_DataLoaded(object sender, ICurrencyDataLoadEventArgs e)
            {
                // Each event overwrites the previous value, so GetData returns only the latest
                // collection.
                _data = e.Data;
            }

            public ICurrencyCollection GetData()
            {
                return _data;
            }
        }
    }
}
