using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class CurrencySubscriptionTranslateThreads : SubscriptionTranslateThreads<object, ICurrencyDataLoadEventArgs>, ICurrencySubscriptionDataProvider
    {
        public CurrencySubscriptionTranslateThreads(ICurrencySubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
