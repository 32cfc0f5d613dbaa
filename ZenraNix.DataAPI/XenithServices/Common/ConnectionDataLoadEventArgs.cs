namespace ZenraNix.DataAPI.XenithServices.Common
{
	/// <summary>
	/// Connection data load event arguments.
	/// </summary>
	internal class ConnectionDataLoadEventArgs : IConnectionDataLoadEventArgs
	{
		public ConnectionDataLoadEventArgs(IConnectionData connectionData)
		{
			ConnectionData = connectionData;
		}

		/// <summary>
		/// Gets the connection data.
		/// </summary>
		public IConnectionData ConnectionData { get; private set; }
	}
}
