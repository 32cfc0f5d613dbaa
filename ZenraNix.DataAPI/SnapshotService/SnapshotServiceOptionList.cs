/*
 * Fills in the hooks SnapshotServiceBase declares for option list subscriptions. Subscriptions
 * come from the injected subscription service and are subscribed with an IOptionListRequest and
 * later closed. WireEvents connects the subscription's DataLoaded event to a nested
 * SubscriptionData and its StateChanged event to the inherited handler. SubscriptionData holds the
 * most recent IOptionListResponse for GetData to return.
 */
using System;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.SubscriptionService;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceOptionList : SnapshotServiceBase<IOptionListSubscription, IOptionListRequest, IOptionListResponse, IOptionListDataLoadEventArgs>
    {
        private readonly ISubscriptionServiceInternal _subscriptionService;

        public SnapshotServiceOptionList(ISubscriptionServiceInternal subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// With wire false, the same handlers are removed. This works only if the same
        /// subscriptionData object is passed, since delegates built from the method group compare
        /// equal only when target and method match.
        /// </summary>
        protected override void WireEvents(IOptionListSubscription subscription, ISubscriptionData<IOptionListResponse, IOptionListDataLoadEventArgs> subscriptionData, bool wire)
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
        protected override IOptionListSubscription CreateSubscription()
        {
            return _subscriptionService.CreateOptionListSubscription();
        }

        #region SubscriptionData class
        /// <summary>
        /// Each DataLoaded overwrites the stored response, so only the last one is kept. Before any
        /// event arrives, GetData returns null.
        /// </summary>
        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IOptionListResponse, IOptionListDataLoadEventArgs>
        {
            private IOptionListResponse _data;

            public void subscription_DataLoaded(object sender, IOptionListDataLoadEventArgs e)
            {
                _data = e.Data;
            }

            /// <summary>
            /// Returns the loaded data
            /// </summary>
            public IOptionListResponse GetData()
            {
                return _data;
            }
        }
        #endregion
        /// <summary>
        /// A new holder starts with no response, so data never carries over between calls.
        /// </summary>
        protected override ISubscriptionData<IOptionListResponse, IOptionListDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IOptionListSubscription subscription, IOptionListRequest request)
        {
            // The request is passed through unchanged, with no checks made here.
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(IOptionListSubscription subscription)
        {
            subscription.Close();
        }
    }
}
