namespace ZenraNix.DataAPI.XenithServices.Common
{
	/// <summary>
	/// An interface for connection data.
	/// </summary>
	/// <remarks>
	/// <para>ConnectionData object is a simple data transfer object that packages an object to be sent and locally</para>
	/// <para>loaded by a provider.</para>
	/// </remarks>
	internal interface IConnectionData
	{
		/// <summary>
		/// Gets the textual data of the package.
		/// </summary>
		object Data { get; }
	}
}
