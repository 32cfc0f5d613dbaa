namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	/// <summary>
	/// Callback notified when the AAA session status changes.
	/// </summary>
	internal interface IAAASessionCallback
	{
		/// <summary>
		/// Called when the AAA status has been refreshed.
		/// </summary>
		/// <param name="status">The AAA status.</param>
		/// <param name="message">The status message.</param>
		void StatusRefreshed(AAAStatus status, string message);
	}
}
