namespace ZenraNix.DataAPI.XenithServices.Common
{
	using System;

	/// <summary>
	/// Event arguments of <see cref="ThreadQueue.ExceptionOccurred"/>.
	/// </summary>
	internal class ThreadQueueExceptionEventArgs : EventArgs
	{
		public ThreadQueueExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}

		/// <summary>
		/// Gets the exception the chore threw.
		/// </summary>
		public Exception Exception { get; private set; }
	}
}
