/*
 * Plugs quote subscriptions into the generic snapshot base. It supplies creation from the injected
 * subscription service, event wiring, Subscribe and Close. For each request, a SubscriptionData
 * object stores the QuoteItems dictionary from the latest DataLoaded event and pulses waiters on
 * itself. GetData returns that dictionary.
 */
using System;
using System.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceQuote : SnapshotServiceBase<IQuoteSubscription, IQuoteRequest, IQuoteItemDictionary, IQuoteDataLoadEventArgs>
    {
        private readonly ISubscriptionService _subscriptionService;

        public SnapshotServiceQuote(ISubscriptionService subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// With wire false, the same handlers are detached. The DataLoaded handler is removed only
        /// if subscriptionData is the same instance used when wiring, because delegates compare
        /// their target.
        /// </summary>
        protected override void WireEvents(IQuoteSubscription subscription, ISubscriptionData<IQuoteItemDictionary, IQuoteDataLoadEventArgs> subscriptionData,
            bool wire)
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

        protected override IQuoteSubscription CreateSubscription()
        {
            return _subscriptionService.CreateQuoteSubscription();
        }

        protected override ISubscriptionData<IQuoteItemDictionary, IQuoteDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IQuoteSubscription subscription, IQuoteRequest request)
        {
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(IQuoteSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IQuoteItemDictionary, IQuoteDataLoadEventArgs>
        {
            /// <summary>
            /// Holds only the QuoteItems of the latest event; an earlier dictionary is replaced,
            /// not merged.
            /// </summary>
            private IQuoteItemDictionary _data;

            public void subscription_DataLoaded(object sender, IQuoteDataLoadEventArgs e)
            {
                lock (this)
                {
                    _data = e.Data.QuoteItems;
                    // Waiters on this object wake after each replacement.
                    Monitor.PulseAll(this);
                }
            }

            public IQuoteItemDictionary GetData()
            {
                // Returns null before any DataLoaded event has been handled.
                return _data;
            }
        }
    }
}
