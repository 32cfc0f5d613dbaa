namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	/// <summary>
	/// The AAA status enumeration.
	/// </summary>
	internal enum AAAStatus
	{
		/// <summary>
		/// The Refreshed AAA status.
		/// </summary>
		Refreshed = 0,

		/// <summary>
		/// The Failed AAA status.
		/// </summary>
		Failed = 1,

		/// <summary>
		/// The Entitlements have started current status.
		/// </summary>
		Eso = 2,

		/// <summary>
		/// The login needed AAA status.
		/// </summary>
		LoginNeeded = 3,

		/// <summary>
		/// The force sign out AAA status.
		/// </summary>
		ForceSignOut = 4,

		/// <summary>
		/// The session cleared AAA status.
		/// </summary>
		SessionCleared = 5
	}
}
