using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.DataProvider;
#if EMBEDDED
using ZenraNix.ApplicationFramework;
#endif

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
#if EMBEDDED
    [ServiceRegistration(typeof(ZenraNix.DataAPI.XenithServices.SearchProvider.ServiceLocator), Factory = typeof(ServiceLocatorFactory))]
#endif
    internal static class ServiceLocator
    {
        internal static IConnectionSubscriptionDataProvider CreateConnectionSubscription()
        {
            return new ConnectionSubscriptionSearch();
        }
    }
}
