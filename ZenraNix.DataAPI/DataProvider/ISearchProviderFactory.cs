/*
 * Hands out search providers and receives each one back through its release method.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ISearchProviderFactory
    {
        ISearchProvider CreateSearchProvider();
        void ReleaseSearchProvider(ISearchProvider searchProvider);
    }
}
