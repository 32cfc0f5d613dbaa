using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class FeedSubscriptionTranslateThreads : SubscriptionTranslateThreads<object, IFeedDataLoadEventArgs>, IFeedSubscriptionDataProvider
    {
        public FeedSubscriptionTranslateThreads(IFeedSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
