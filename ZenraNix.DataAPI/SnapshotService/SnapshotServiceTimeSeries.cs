/*
 * Plugs time-series subscriptions into the generic snapshot base. It supplies creation from the
 * injected subscription service, event wiring, Subscribe and Close. For each request, a
 * SubscriptionData object collects the chunks delivered by DataLoad events and pulses waiters on
 * itself for each one. GetData returns the collected chunks as an array in arrival order.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceTimeSeries : SnapshotServiceBase<ITimeSeriesSubscription, ITimeSeriesRequest, ITimeSeriesChunk[], ITimeSeriesDataLoadEventArgs>
    {
        private readonly ISubscriptionService _subscriptionService;

        public SnapshotServiceTimeSeries(ISubscriptionService subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// With wire false, the same two handlers are removed. This works for DataLoaded only when
        /// subscriptionData is the instance that was wired, because delegate equality compares the
        /// target.
        /// </summary>
        protected override void WireEvents(ITimeSeriesSubscription subscription, ISubscriptionData<ITimeSeriesChunk[], ITimeSeriesDataLoadEventArgs> subscriptionData, bool wire)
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

        protected override ITimeSeriesSubscription CreateSubscription()
        {
            return _subscriptionService.CreateTimeSeriesSubscription();
        }

        protected override ISubscriptionData<ITimeSeriesChunk[], ITimeSeriesDataLoadEventArgs> CreateSubscriptionData()
        {
            return new SubscriptionData();
        }

        protected override void Subscribe(ITimeSeriesSubscription subscription, ITimeSeriesRequest request)
        {
            subscription.Subscribe(request);
        }

        protected override void CloseSubscription(ITimeSeriesSubscription subscription)
        {
            subscription.Close();
        }

        internal class SubscriptionData : SubscriptionDataBase, ISubscriptionData<ITimeSeriesChunk[], ITimeSeriesDataLoadEventArgs>
        {
            /// <summary>
            /// One entry per DataLoad event, in the order the events arrive.
            /// </summary>
            private List<ITimeSeriesChunk> _data = new List<ITimeSeriesChunk>();

            public void subscription_DataLoaded(object sender, ITimeSeriesDataLoadEventArgs e)
            {
                lock (this)
                {
                    // Events of any other TimeSeriesDataLoadEventType are ignored completely. They
                    // add nothing and wake no waiter, so only real data can release a thread
                    // waiting on this object.
                    if (e.EventType == TimeSeriesDataLoadEventType.DataLoad)
                    {
                        _data.Add(e.Data);
                        Monitor.PulseAll(this);
                    }
                }
            }

            public ITimeSeriesChunk[] GetData()
            {
                // Returns a new array, so chunks that arrive later do not appear in a result that
                // was already returned. With no DataLoad events, the array is empty.
                return _data.ToArray();
            }
        }
    }
}
