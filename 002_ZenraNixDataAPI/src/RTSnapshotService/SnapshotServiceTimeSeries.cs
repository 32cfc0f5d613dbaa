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

        protected override void WireEvents(ITimeSeriesSubscription subscription, ISubscriptionData<ITimeSeriesChunk[], ITimeSeriesDataLoadEventArgs> subscriptionData, bool wire)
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
            private List<ITimeSeriesChunk> _data = new List<ITimeSeriesChunk>();

            public void subscription_DataLoaded(object sender, ITimeSeriesDataLoadEventArgs e)
            {
                lock (this)
                {
                    _data.AddRange(e.History);
                    if (e.DataIsLoaded)
                    {
                        Monitor.PulseAll(this);
                        AsyncResult = new AlwaysCompletedAsyncResult();
                    }
                }
            }

            public ITimeSeriesChunk[] GetData()
            {
                return _data.ToArray();
            }
        }
    }
}
