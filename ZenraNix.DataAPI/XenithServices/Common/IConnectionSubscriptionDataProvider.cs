namespace ZenraNix.DataAPI.XenithServices.Common
{
	using ZenraNix.DataAPI.DataProvider;

	/// <summary>
	/// The subscription to a provider's connection: it loads the <see cref="IConnectionData"/> and reports the connection state.
	/// </summary>
	internal interface IConnectionSubscriptionDataProvider : ISubscriptionDataProvider<object, IConnectionDataLoadEventArgs>
	{
	}
}
