namespace ZenraNix.DataAPI.XenithServices.Common
{

	/// <summary>
	/// An interface for a connection data load event arguments.
	/// </summary>
	internal interface IConnectionDataLoadEventArgs
	{
		/// <summary>
		/// Gets the connection data.
		/// </summary>
		IConnectionData ConnectionData { get; }
	}
}
