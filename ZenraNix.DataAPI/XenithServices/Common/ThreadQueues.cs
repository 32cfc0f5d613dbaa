namespace ZenraNix.DataAPI.XenithServices.Common
{
	using System.Runtime.ExceptionServices;

	/// <summary>
	/// The threads of the time series provider: the worker thread makes the requests,
	/// the data thread raises the callbacks to the Data API, one at a time and in order.
	/// </summary>
	internal static class ThreadQueues
	{
		private static readonly ThreadQueue s_dataThreadQueue = new ThreadQueue("DataAPI TSI data");
		private static readonly ThreadQueue s_workerThreadQueue = new ThreadQueue("DataAPI TSI worker");

		static ThreadQueues()
		{
			// an exception a chore throws on the worker thread goes on to the handlers of the data thread
			s_workerThreadQueue.ExceptionOccurred += (sender, e) => s_dataThreadQueue.QueueChore(() => ExceptionDispatchInfo.Capture(e.Exception).Throw());
		}

		public static ThreadQueue DataThreadQueue
		{
			get { return s_dataThreadQueue; }
		}

		public static ThreadQueue WorkerThreadQueue
		{
			get { return s_workerThreadQueue; }
		}
	}
}
