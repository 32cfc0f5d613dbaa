/*
 * Bundles the four provider factories a plugin supplies: authorization, time series, realtime and
 * search.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ITimeSeriesProviderPlugin
    {
        IAuthorizationProviderFactory AuthorizationProviderFactory { get; }
        ITimeSeriesProviderFactory TimeSeriesProviderFactory { get; }
        IRealTimeProviderFactory RealTimeProviderFactory { get; }
        ISearchProviderFactory SearchProviderFactory { get; }
    }
}
