using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class ExchangeSubscriptionTranslateThreads : SubscriptionTranslateThreads<object, IExchangeDataLoadEventArgs>, IExchangeSubscriptionDataProvider
    {
        public ExchangeSubscriptionTranslateThreads(IExchangeSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
