using System;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.SubscriptionService;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceQoS : SnapshotServiceBase<IQoSSubscription, IQoSRequest, IQoSResponse, IQoSDataLoadEventArgs>
    {
        private readonly ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceQoS(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        protected override void WireEvents(IQoSSubscription subscription, ISubscriptionData<IQoSResponse, IQoSDataLoadEventArgs> subscriptionData, bool wire)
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
        protected override IQoSSubscription CreateSubscription()
        {
            return new QoSSubscription();
        }

        #region SubscriptionData class
        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IQoSResponse, IQoSDataLoadEventArgs>
        {
            private IQoSResponse _data;

            public void subscription_DataLoaded(object sender, IQoSDataLoadEventArgs e)
            {
                _data = e.QoSResponse;

                SetDataEvent.Set();
            }

            /// <summary>
            /// Returns the loaded data
            /// </summary>
            public IQoSResponse GetData()
            {
                SetDataEvent.WaitOne();

                return _data;
            }
        }
        #endregion
        protected override ISubscriptionData<IQoSResponse, IQoSDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IQoSSubscription subscription, IQoSRequest request)
        {
            _subscriptionService.Subscribe(subscription, request);
            subscription.WaitStart(60000);
        }

        protected override void CloseSubscription(IQoSSubscription subscription)
        {
            _subscriptionService.Close(subscription);
        }
    }
}
