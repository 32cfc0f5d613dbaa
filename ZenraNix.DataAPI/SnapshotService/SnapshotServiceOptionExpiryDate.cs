/*
 * Fills in the hooks SnapshotServiceBase declares for option expiry date subscriptions. It creates
 * subscriptions from the injected subscription service, subscribes them with a request and closes
 * them. WireEvents attaches a nested SubscriptionData to each subscription's DataLoaded event and
 * the inherited StateChanged handler to its StateChanged event. The SubscriptionData keeps the
 * latest delivered collection, which GetData returns.
 */
using System;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.SubscriptionService;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceOptionExpiryDate : SnapshotServiceBase<IOptionExpiryDateSubscription, IOptionExpiryDateRequest, IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs>
    {
        private readonly ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceOptionExpiryDate(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// Pass wire true to attach the handlers and false to detach them. Detaching works only
        /// with the same subscriptionData instance, because the method-group delegate is matched by
        /// target and method. Removing a handler that is not attached does nothing.
        /// </summary>
        protected override void WireEvents(IOptionExpiryDateSubscription subscription, ISubscriptionData<IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs> subscriptionData, bool wire)
        {
            if (wire)
            {
                subscription.DataLoaded += subscriptionData.subscription_DataLoaded;
                subscription.StateChanged += subscription_StateChanged;
            }
            else
            {
                subscription.DataLoaded -= subscriptionData.subscription_DataLoaded;
                subscription.StateChanged -= subscription_StateChanged;
            }
        }
        protected override IOptionExpiryDateSubscription CreateSubscription()
        {
            return _subscriptionService.CreateOptionExpiryDateSubscription();
        }

        #region SubscriptionData class
        /// <summary>
        /// Keeps only the latest payload: each DataLoaded replaces _data. GetData returns null
        /// until the first DataLoaded arrives.
        /// </summary>
        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs>
        {
            private IOptionExpiryDateCollection _data;

            public void subscription_DataLoaded(object sender, IOptionExpiryDateDataLoadEventArgs e)
            {
                _data = e.Data;
            }

            /// <summary>
            /// Returns the loaded data
            /// </summary>
            public IOptionExpiryDateCollection GetData()
            {
                return _data;
            }
        }
        #endregion
        /// <summary>
        /// Returns a new, empty holder on every call, so no collection carries over from an earlier
        /// one.
        /// </summary>
        protected override ISubscriptionData<IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IOptionExpiryDateSubscription subscription, IOptionExpiryDateRequest request)
        {
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(IOptionExpiryDateSubscription subscription)
        {
            // Closing does not detach the handlers; that happens only when WireEvents is called
            // with false.
            subscription.Close();
        }
    }
}
