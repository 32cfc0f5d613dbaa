using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class UnitSubscriptionTranslateThreads : SubscriptionTranslateThreads<object, IUnitDataLoadEventArgs>, IUnitSubscriptionDataProvider
    {
        public UnitSubscriptionTranslateThreads(IUnitSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
