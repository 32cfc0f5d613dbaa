using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TimeSeriesSubscriptionTranslateThreads : SubscriptionTranslateThreads<ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>, ITimeSeriesSubscriptionDataProvider
    {
        public TimeSeriesSubscriptionTranslateThreads(ITimeSeriesSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
