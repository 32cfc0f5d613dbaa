using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class ConnectionSubscriptionTranslateThreads : SubscriptionTranslateThreads<object, IConnectionDataLoadEventArgs>, IConnectionSubscriptionDataProvider
    {
        public ConnectionSubscriptionTranslateThreads(IConnectionSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
