using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
#if EMBEDDED
using ZenraNix.ApplicationFramework;
#endif

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
#if EMBEDDED
    [ServiceRegistration(typeof(ZenraNix.DataAPI.XenithServices.PixlProvider.ServiceLocator), Factory = typeof(ServiceLocatorFactory))]
#endif
    internal static class ServiceLocator
    {
        private static ConnectionSubscriptionPixl _connectionSubscriptionPixl;
        public static ThreadQueue DataThreadQueue
        {
            get { return DataQueueingManager.Instance.DataThreadQueue; }
        }

        public static ThreadQueue WorkerThreadQueue
        {
            get { return DataQueueingManager.Instance.DataWorkerThreadQueue; }
        }

        internal static IRealTimeProvider CreateDataProvider()
        {
            return new RealTimeProvider();
        }

        internal static IConnectionSubscriptionDataProvider CreateConnectionSubscription()
        {
            _connectionSubscriptionPixl = new ConnectionSubscriptionPixl();
            return _connectionSubscriptionPixl;
        }
        internal static IQuoteSubscriptionDataProvider CreateQuoteSubscription()
        {
            return new QuoteSubscriptionPixl(_connectionSubscriptionPixl.Session);
        }

        internal static IChainSubscriptionDataProvider CreateChainSubscription()
        {
            return new ChainSubscriptionPixl(_connectionSubscriptionPixl.Session);
        }

        internal static IQoSSubscriptionDataProvider CreateQoSSubscription()
        {
            return new QoSSubscriptionPixl(_connectionSubscriptionPixl.Session);
        }
    }
}
