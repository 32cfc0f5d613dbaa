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

        protected override void WireEvents(IOptionExpiryDateSubscription subscription, ISubscriptionData<IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs> subscriptionData, bool wire)
        {
            if (wire)
            {
                subscription.DataLoaded += subscriptionData.subscription_DataLoaded;
            }
            else
            {
                subscription.DataLoaded -= subscriptionData.subscription_DataLoaded;
            }
        }
        protected override IOptionExpiryDateSubscription CreateSubscription()
        {
            return new OptionExpiryDateSubscription();
        }

        #region SubscriptionData class
        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs>
        {
            private IOptionExpiryDateCollection _data;

            public void subscription_DataLoaded(object sender, IOptionExpiryDateDataLoadEventArgs e)
            {
                _data = e.ExpiryDateResponse;

                SetDataEvent.Set();
            }

            /// <summary>
            /// Returns the loaded data
            /// </summary>
            public IOptionExpiryDateCollection GetData()
            {
                SetDataEvent.WaitOne();

                return _data;
            }
        }
        #endregion
        protected override ISubscriptionData<IOptionExpiryDateCollection, IOptionExpiryDateDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IOptionExpiryDateSubscription subscription, IOptionExpiryDateRequest request)
        {
            _subscriptionService.Subscribe(subscription, request);
            subscription.WaitStart(60000);
        }

        protected override void CloseSubscription(IOptionExpiryDateSubscription subscription)
        {
            _subscriptionService.Close(subscription);
        }
    }
}
