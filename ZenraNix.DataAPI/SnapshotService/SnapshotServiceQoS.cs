/*
 * Fills in the hooks SnapshotServiceBase declares for QoS subscriptions. It gets subscriptions
 * from the injected subscription service, subscribes them with an IQoSRequest and closes them.
 * WireEvents links each subscription's DataLoaded event to a nested SubscriptionData, which keeps
 * the latest IQoSResponse for GetData. It also links the StateChanged event to the inherited
 * handler.
 */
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

        /// <summary>
        /// The detach branch mirrors the attach branch, and it succeeds only for the same
        /// subscriptionData instance. Removing an unattached handler is silently ignored.
        /// </summary>
        protected override void WireEvents(IQoSSubscription subscription, ISubscriptionData<IQoSResponse, IQoSDataLoadEventArgs> subscriptionData, bool wire)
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
        protected override IQoSSubscription CreateSubscription()
        {
            return _subscriptionService.CreateQoSSubscription();
        }

        #region SubscriptionData class
        /// <summary>
        /// Only the newest response is held, because every DataLoaded replaces it. GetData returns
        /// null if none has arrived.
        /// </summary>
        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IQoSResponse, IQoSDataLoadEventArgs>
        {
            private IQoSResponse _data;

            public void subscription_DataLoaded(object sender, IQoSDataLoadEventArgs e)
            {
                _data = e.Data;
            }

            /// <summary>
            /// Returns the loaded data
            /// </summary>
            public IQoSResponse GetData()
            {
                return _data;
            }
        }
        #endregion
        /// <summary>
        /// Returns a fresh, empty holder on each call.
        /// </summary>
        protected override ISubscriptionData<IQoSResponse, IQoSDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IQoSSubscription subscription, IQoSRequest request)
        {
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(IQoSSubscription subscription)
        {
            // Close does not remove the event handlers, which is done separately by WireEvents
            // with false.
            subscription.Close();
        }
    }
}
