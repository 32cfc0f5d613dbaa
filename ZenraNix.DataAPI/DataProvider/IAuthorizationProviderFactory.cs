/*
 * Creates authorization providers and takes each one back through the paired release call.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IAuthorizationProviderFactory
    {
        IAuthorizationProvider CreateAuthorizationProvider();
        void ReleaseAuthorizationProvider(IAuthorizationProvider authorizationProvider);
    }
}
