namespace ZenraNix.DataAPI.XenithServices.Common
{
	using System;

	/// <summary>
	/// The threads of the real-time provider: the data thread calls back into the Data API, one chore at a time and in
	/// the order they were queued; the worker thread does the provider's own work. They run from the first use, and again
	/// from <see cref="DataThreadDispatcher.Initialize"/> after <see cref="Reset"/> stopped them.
	/// </summary>
	internal class DataQueueingManager
	{
		private static readonly DataQueueingManager s_instance = new DataQueueingManager();
		private readonly object _lock = new object();
		private ThreadQueue _dataThreadQueue;
		private ThreadQueue _dataWorkerThreadQueue;
		private bool _isRunning;

		private DataQueueingManager()
		{
			Start();
		}

		public static DataQueueingManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Raised on the thread of the queue when a chore of either thread throws.
		/// </summary>
		public event EventHandler<ThreadQueueExceptionEventArgs> ExceptionOccurred;

		public ThreadQueue DataThreadQueue
		{
			get { return _dataThreadQueue; }
		}

		public ThreadQueue DataWorkerThreadQueue
		{
			get { return _dataWorkerThreadQueue; }
		}

		/// <summary>
		/// Queues a chore that calls back into the Data API on the data thread. Chores queued after <see cref="Reset"/> are dropped.
		/// </summary>
		/// <param name="chore">The chore.</param>
		public void QueueDataBackChore(Action chore)
		{
			_dataThreadQueue.QueueChore(chore);
		}

		/// <summary>
		/// Starts the threads unless they run.
		/// </summary>
		internal void Start()
		{
			lock (_lock)
			{
				if (!_isRunning)
				{
					_dataThreadQueue = CreateQueue("DataAPI PIXL data");
					_dataWorkerThreadQueue = CreateQueue("DataAPI PIXL worker");
					_isRunning = true;
				}
			}
		}

		/// <summary>
		/// Stops the threads once the chores queued so far are done.
		/// </summary>
		/// <param name="removeHandlers">Whether to remove the handlers of <see cref="ExceptionOccurred"/> too (the connection that added them is closed).</param>
		public void Reset(bool removeHandlers)
		{
			lock (_lock)
			{
				if (_isRunning)
				{
					_dataThreadQueue.Dispose();
					_dataWorkerThreadQueue.Dispose();
					_isRunning = false;
				}
				if (removeHandlers)
				{
					ExceptionOccurred = null;
				}
			}
		}

		private ThreadQueue CreateQueue(string name)
		{
			var queue = new ThreadQueue(name);
			queue.ExceptionOccurred += (sender, e) =>
			{
				EventHandler<ThreadQueueExceptionEventArgs> handler = ExceptionOccurred;
				if (handler != null)
				{
					handler(this, e);
				}
			};
			return queue;
		}
	}
}
