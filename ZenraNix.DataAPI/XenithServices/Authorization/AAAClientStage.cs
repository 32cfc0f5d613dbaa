namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	/// <summary>
	/// Contains the bootstrap stage descriptions.
	/// </summary>
	internal static class AAAClientStage
	{
		/// <summary>
		/// Starting...
		/// </summary>
		public const string Starting = "Starting...";

		/// <summary>
		/// Loading Providers...
		/// </summary>
		public const string LoadingProviders = "Loading Providers...";

		/// <summary>
		/// Initializing...
		/// </summary>
		public const string InitializingSSO = "Initializing...";

		/// <summary>
		/// Configuring Web Service Clients...
		/// </summary>
		public const string ConfiguringWebServiceClients = "Configuring Web Service Clients...";

		/// <summary>
		/// Complete
		/// </summary>
		public const string Complete = "Complete";
	}
}
