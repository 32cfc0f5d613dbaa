namespace ZenraNix.DataAPI.XenithServices.Common
{
	using System;
	using System.Collections.Concurrent;
	using System.Threading;

	/// <summary>
	/// A single thread that executes the queued chores one after the other, in the order they were queued.
	/// </summary>
	internal class ThreadQueue : IDisposable
	{
		private readonly BlockingCollection<Action> _chores = new BlockingCollection<Action>();
		private readonly Thread _thread;

		/// <summary>
		/// Starts the thread of the queue.
		/// </summary>
		/// <param name="name">The name of the thread.</param>
		public ThreadQueue(string name)
		{
			_thread = new Thread(Run);
			_thread.Name = name;
			_thread.IsBackground = true;
			_thread.Start();
		}

		/// <summary>
		/// Raised on the thread of the queue when a chore throws; the following chores still run.
		/// </summary>
		public event EventHandler<ThreadQueueExceptionEventArgs> ExceptionOccurred;

		/// <summary>
		/// Gets a value indicating whether the calling thread is the thread of the queue.
		/// </summary>
		public bool IsQueueThread
		{
			get { return Thread.CurrentThread == _thread; }
		}

		/// <summary>
		/// Queues a chore. Chores queued after <see cref="Dispose"/> are dropped.
		/// </summary>
		/// <param name="chore">The chore.</param>
		public void QueueChore(Action chore)
		{
			try
			{
				_chores.Add(chore);
			}
			catch (InvalidOperationException)
			{
				// the queue is stopped
			}
		}

		/// <summary>
		/// Stops the thread once the chores queued so far are done.
		/// </summary>
		public void Dispose()
		{
			_chores.CompleteAdding();
		}

		private void Run()
		{
			foreach (Action chore in _chores.GetConsumingEnumerable())
			{
				try
				{
					chore();
				}
				catch (Exception ex)
				{
					EventHandler<ThreadQueueExceptionEventArgs> handler = ExceptionOccurred;
					if (handler != null)
					{
						handler(this, new ThreadQueueExceptionEventArgs(ex));
					}
				}
			}
		}
	}
}
