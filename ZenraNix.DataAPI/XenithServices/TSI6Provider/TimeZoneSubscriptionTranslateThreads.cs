using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TimeZoneSubscriptionTranslateThreads : SubscriptionTranslateThreads<object, ITimeZoneDataLoadEventArgs>, ITimeZoneSubscriptionDataProvider
    {
        public TimeZoneSubscriptionTranslateThreads(ITimeZoneSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
