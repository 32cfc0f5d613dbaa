/*
 * Creates realtime providers and accepts them back through the release method.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IRealTimeProviderFactory
    {
        IRealTimeProvider CreateRealtimeProvider();
        void ReleaseRealtimeProvider(IRealTimeProvider realTimeProvider);
    }
}
