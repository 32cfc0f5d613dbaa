/*
 * Creates time series providers for an application id and a delayed-symbol update setting, and
 * releases them.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ITimeSeriesProviderFactory
    {
        ITimeSeriesDataProvider CreateTimeSeriesProvider(string applicationId, bool enableUpdatesOnDelayedSymbols);
        void ReleaseTimeSeriesProvider(ITimeSeriesDataProvider timeSeriesProvider);
    }
}
