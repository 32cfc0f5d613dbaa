/*
 * Hands out a new RealTimeProvider on every call; ReleaseRealtimeProvider leaves the provider
 * untouched.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;


namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class RealTimeProviderFactory : IRealTimeProviderFactory
    {
        public IRealTimeProvider CreateRealtimeProvider()
        {
                return new RealTimeProvider();
        }

        public void ReleaseRealtimeProvider(IRealTimeProvider realTimeProvider)
        {
        }
    }
}
