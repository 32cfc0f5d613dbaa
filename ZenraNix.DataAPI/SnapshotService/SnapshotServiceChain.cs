/*
 * Plugs chain subscriptions into the generic snapshot base. It tells the base how to create a
 * subscription from the injected subscription service, how to attach and detach its events, how to
 * subscribe with a request and how to close it. For each request, a SubscriptionData object
 * collects every chain item that arrives and pulses waiters on itself. Later it hands back all
 * collected items as one ChainItemCollection.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceChain : SnapshotServiceBase<IChainSubscription, IChainRequest, IChainItemCollection, IChainDataLoadEventArgs>
    {
        private readonly ISubscriptionService _subscriptionService;

        public SnapshotServiceChain(ISubscriptionService subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// Passing wire false detaches the same two handlers. Detaching removes the DataLoaded
        /// handler only if the same subscriptionData instance is passed that was used for wiring,
        /// because delegate equality compares the target object.
        /// </summary>
        protected override void WireEvents(IChainSubscription subscription, ISubscriptionData<IChainItemCollection, IChainDataLoadEventArgs> subscriptionData, bool wire)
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

        protected override IChainSubscription CreateSubscription()
        {
            return _subscriptionService.CreateChainSubscription();
        }

        protected override ISubscriptionData<IChainItemCollection, IChainDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IChainSubscription subscription, IChainRequest request)
        {
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(IChainSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IChainItemCollection, IChainDataLoadEventArgs>
        {
            /// <summary>
            /// Each DataLoaded event adds exactly one item, so the list grows in arrival order for
            /// as long as the subscription stays wired.
            /// </summary>
            private List<IChainItem> _chainList = new List<IChainItem>();

            public void subscription_DataLoaded(object sender, IChainDataLoadEventArgs e)
            {
                lock (this)
                {
                    _chainList.Add(e.Data);
                    // Any thread waiting through Monitor.Wait on this object wakes after every
                    // added item, not only after the last one.
                    Monitor.PulseAll(this);
                }
            }

            public IChainItemCollection GetData()
            {
                // Copying into a new array means items that arrive later do not change a
                // collection that has already been returned.
                return new ChainItemCollection(_chainList.ToArray());
            }
        }
    }
}
