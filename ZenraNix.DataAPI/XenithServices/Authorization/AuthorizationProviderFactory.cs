namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	using ZenraNix.DataAPI.DataProvider;
	using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;

	internal class AuthorizationProviderFactory : IAuthorizationProviderFactory
	{
		private IEikonBusWrapper _eikonBusWrapper;

		public IAuthorizationProvider CreateAuthorizationProvider()
		{
			_eikonBusWrapper = new EikonBusWrapper();
			return new AuthorizationProvider(new EikonBusConsumer(_eikonBusWrapper));
		}

		public void ReleaseAuthorizationProvider(IAuthorizationProvider authorizationProvider)
		{
			_eikonBusWrapper.Dispose();
			_eikonBusWrapper = null;
		}
	}
}
