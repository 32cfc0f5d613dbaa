namespace ZenraNix.DataAPI.XenithServices.Common
{
	/// <summary>
	/// Connection data: the id of a provider connection, which the provider's subscriptions are opened on.
	/// </summary>
	internal class ConnectionData : IConnectionData
	{
		public ConnectionData(object data)
		{
			Data = data;
		}

		/// <summary>
		/// Gets the connection id.
		/// </summary>
		public object Data { get; private set; }
	}
}
