namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
	/// <summary>
	/// A class which holds all constants used in the PIXL.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// The item's service name.
		/// </summary>
		public const string SERVICE_NAME = "IDN_RDF";
	}
}
