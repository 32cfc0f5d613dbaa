using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    internal class SearchProviderFactory : ISearchProviderFactory
    {
        private IEikonBusConsumer _eikonBusConsumer;
        private IEikonBusWrapper _eikonBusWrapper;

        public ISearchProvider CreateSearchProvider()
        {
            _eikonBusWrapper = new EikonBusWrapper();
            _eikonBusConsumer = new EikonBusConsumer(_eikonBusWrapper);
            return new SearchDataProvider(_eikonBusConsumer);
        }

        public void ReleaseSearchProvider(ISearchProvider searchProvider)
        {
            _eikonBusWrapper.Dispose();
            _eikonBusWrapper = null;
            _eikonBusConsumer = null;
        }
    }
}
