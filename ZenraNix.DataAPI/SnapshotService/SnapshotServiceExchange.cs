/*
 * Fetches the exchange list once through an exchange subscription, following the request lifecycle
 * in SnapshotServiceBase. The subscription comes from the internal subscription service, is
 * subscribed without a request object, and is closed when the base class completes or times out
 * the request. The nested SubscriptionData stores the collection from DataLoaded, so the base
 * class can hand it back when the subscription reaches Connected.
 */
using System;
using ZenraNix.DataAPI.SubscriptionService;


namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceExchange : SnapshotServiceBase<IExchangeSubscription, object, IExchangeCollection, IExchangeDataLoadEventArgs>
    {
        ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceExchange(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// Attach and detach use identical handler references, so the false branch undoes the true
        /// branch. Data goes to this request's holder; state changes go to the base handler, which
        /// looks the request up by sender.
        /// </summary>
        protected override void WireEvents(IExchangeSubscription subscription, ISubscriptionData<IExchangeCollection, IExchangeDataLoadEventArgs> subscriptionData, bool wire)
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

        protected override IExchangeSubscription CreateSubscription()
        {
            return _subscriptionService.CreateExchangeSubscription();
        }

        protected override ISubscriptionData<IExchangeCollection, IExchangeDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        /// <summary>
        /// No request object is needed; the parameter is ignored and receives null from the caller.
        /// </summary>
        protected override void Subscribe(IExchangeSubscription subscription, object request)
        {
            subscription.Subscribe();
        }

        protected override void CloseSubscription(IExchangeSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IExchangeCollection, IExchangeDataLoadEventArgs>
        {
            IExchangeCollection _data;

            public void subscription_DataLoaded(object sender, IExchangeDataLoadEventArgs e)
            {
                // A later DataLoaded replaces the earlier collection; the holder keeps only one
                // value.
                _data = e.Data;
            }

            public IExchangeCollection GetData()
            {
                return _data;
            }
        }
    }
}
