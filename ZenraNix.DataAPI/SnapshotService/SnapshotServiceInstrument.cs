/*
 * Plugs instrument subscriptions into the generic snapshot base. It supplies creation from the
 * injected subscription service, event wiring and unwiring, Subscribe and Close. For each request,
 * a SubscriptionData object keeps only the most recently delivered instrument and pulses waiters
 * on itself when one arrives. GetData returns that instrument.
 */
using System;
using System.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceInstrument : SnapshotServiceBase<IInstrumentSubscription, IInstrumentRequest, IInstrument, IInstrumentDataLoadEventArgs>
    {
        private readonly ISubscriptionService _subscriptionService;
        public SnapshotServiceInstrument(ISubscriptionService subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// Passing wire false removes the handlers again. Removing the DataLoaded handler works
        /// only with the same subscriptionData instance that was wired, because delegate equality
        /// compares the target object.
        /// </summary>
        protected override void WireEvents(IInstrumentSubscription subscription, ISubscriptionData<IInstrument, IInstrumentDataLoadEventArgs> subscriptionData, bool wire)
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

        protected override IInstrumentSubscription CreateSubscription()
        {
            return _subscriptionService.CreateInstrumentSubscription();
        }

        protected override ISubscriptionData<IInstrument, IInstrumentDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(IInstrumentSubscription subscription, IInstrumentRequest request)
        {
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(IInstrumentSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<IInstrument, IInstrumentDataLoadEventArgs>
        {
            /// <summary>
            /// Every load overwrites this field, so if several DataLoaded events arrive, only the
            /// last instrument remains.
            /// </summary>
            private IInstrument _data;

            public void subscription_DataLoaded(object sender, IInstrumentDataLoadEventArgs e)
            {
                lock (this)
                {
                    _data = e.Data;
                    // Waking every thread that waits on this object lets a snapshot caller
                    // continue as soon as an instrument is present.
                    Monitor.PulseAll(this);
                }
            }

            public IInstrument GetData()
            {
                // This is null until the first DataLoaded event has been handled.
                return _data;
            }
        }
    }
}
