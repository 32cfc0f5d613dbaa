using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.Common;
using System;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// Puts a subscription between two threads: Subscribe and Close go to the provider on the worker thread,
    /// the provider's callbacks go on to the Data API on the data thread, in the order the provider made them.
    /// A callback from another thread (the TSI callback thread) passes the worker thread first, so that it
    /// follows the callbacks the provider makes while the worker thread is still in Subscribe or Close.
    /// </summary>
    internal abstract class SubscriptionTranslateThreads<TRequest, TDataLoadEventArgs> : ISubscriptionCallback<TDataLoadEventArgs>
    {
        private readonly ISubscriptionDataProvider<TRequest, TDataLoadEventArgs> _provider;
        private readonly ThreadQueue _dataThreadQueue;
        private readonly ThreadQueue _workerThreadQueue;
        private ISubscriptionCallback<TDataLoadEventArgs> _callback;
        private SubscriptionState _state = SubscriptionState.Initial;

        protected SubscriptionTranslateThreads(ISubscriptionDataProvider<TRequest, TDataLoadEventArgs> provider,
            ThreadQueue dataThreadQueue, ThreadQueue workerThreadQueue)
        {
            _provider = provider;
            _dataThreadQueue = dataThreadQueue;
            _workerThreadQueue = workerThreadQueue;
        }

        public void Subscribe(TRequest request)
        {
            this.Request = request;
            Queue(_workerThreadQueue, () => _provider.Subscribe(request));
        }

        public void Close()
        {
            Queue(_workerThreadQueue, _provider.Close);
        }

        public void SetCallback(ISubscriptionCallback<TDataLoadEventArgs> callback)
        {
            _callback = callback;
        }

        /// <summary>
        /// Gets the state last passed on to the callback.
        /// </summary>
        public SubscriptionState State
        {
            get { return _state; }
        }

        public TRequest Request { get; private set; }

        void ISubscriptionCallback<TDataLoadEventArgs>.OnDataLoad(TDataLoadEventArgs e)
        {
            Raise(() => Callback(callback => callback.OnDataLoad(e)));
        }

        void ISubscriptionCallback<TDataLoadEventArgs>.OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e)
        {
            Raise(() =>
            {
                _state = e.State;
                Callback(callback => callback.OnSubscriptionStateChanged(e));
            });
        }

        void ISubscriptionCallback<TDataLoadEventArgs>.OnDataStatusChanged(IDataStatusChangedEventArgs e)
        {
            Raise(() => Callback(callback => callback.OnDataStatusChanged(e)));
        }

        private void Callback(Action<ISubscriptionCallback<TDataLoadEventArgs>> call)
        {
            ISubscriptionCallback<TDataLoadEventArgs> callback = _callback;
            if (callback != null)
            {
                call(callback);
            }
        }

        /// <summary>
        /// Queues the chore on the data thread; from a thread other than the worker thread, by way of the worker thread.
        /// </summary>
        private void Raise(Action chore)
        {
            if (_workerThreadQueue.IsQueueThread)
            {
                Queue(_dataThreadQueue, chore);
            }
            else
            {
                Queue(_workerThreadQueue, () => Queue(_dataThreadQueue, chore));
            }
        }

        /// <summary>
        /// Queues the chore to run under the caller's logger context.
        /// </summary>
        private static void Queue(ThreadQueue queue, Action chore)
        {
            object loggerContext = LoggerContext.GetContext();
            queue.QueueChore(() =>
            {
                bool clearContextRequired = LoggerContext.SetContext(loggerContext);
                try
                {
                    chore();
                }
                finally
                {
                    if (clearContextRequired)
                    {
                        LoggerContext.ClearContext();
                    }
                }
            });
        }
    }
}
