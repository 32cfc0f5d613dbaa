using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class InstrumentSubscriptionTranslateThreads : SubscriptionTranslateThreads<IInstrumentRequest, IInstrumentDataLoadEventArgs>, IInstrumentSubscriptionDataProvider
    {
        public InstrumentSubscriptionTranslateThreads(IInstrumentSubscriptionDataProvider provider, ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
            : base(provider, dataThreadQueue, workerThreadQueue)
        {
        }
    }
}
