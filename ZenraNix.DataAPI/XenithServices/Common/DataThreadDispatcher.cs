namespace ZenraNix.DataAPI.XenithServices.Common
{
	/// <summary>
	/// The dispatcher of the real-time provider's chores onto its data thread (<see cref="DataQueueingManager"/>).
	/// </summary>
	internal static class DataThreadDispatcher
	{
		/// <summary>
		/// Starts the threads of <see cref="DataQueueingManager"/> (the close of a previous connection stopped them) before the
		/// session starts delivering: the provider queues its state changes back to the Data API on the data thread.
		/// </summary>
		public static void Initialize()
		{
			DataQueueingManager.Instance.Start();
		}
	}
}
