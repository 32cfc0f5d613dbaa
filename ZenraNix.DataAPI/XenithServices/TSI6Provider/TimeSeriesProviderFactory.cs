/*
 * Creates a time series provider together with the bus wrapper and consumer it needs, and disposes
 * that wrapper on release.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Authorization;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TimeSeriesProviderFactory : ITimeSeriesProviderFactory
    {
        private IEikonBusConsumer _eikonBusConsumer;
        private IEikonBusWrapper _eikonBusWrapper;

        public ITimeSeriesDataProvider CreateTimeSeriesProvider(string applicationId, bool enableUpdatesOnDelayedSymbols)
        {
            // Each call replaces both fields, so Release disposes only the wrapper from the most
            // recent call.
            _eikonBusWrapper = new EikonBusWrapper();
            _eikonBusConsumer = new EikonBusConsumer(_eikonBusWrapper);
            return ServiceLocator.CreateTimeSeriesDataProvider(applicationId, enableUpdatesOnDelayedSymbols, _eikonBusConsumer);
        }

        public void ReleaseTimeSeriesProvider(ITimeSeriesDataProvider timeSeriesProvider)
        {
            // Disposes the stored wrapper; the argument is not used. Called before
            // CreateTimeSeriesProvider, it finds the field null.
            _eikonBusWrapper.Dispose();
            _eikonBusWrapper = null;
            _eikonBusConsumer = null;
        }
    }
}
