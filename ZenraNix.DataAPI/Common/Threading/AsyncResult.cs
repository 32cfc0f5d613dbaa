using System;
using System.Threading;

namespace ZenraNix.DataAPI.Common.Threading
{
    /// <summary>
    /// An <see cref="IAsyncResult"/> that is completed once, with a result or an exception.
    /// </summary>
    internal class AsyncResult<TResult> : IAsyncResult
    {
        private readonly AsyncCallback _asyncCallback;
        private readonly object _asyncState;
        private readonly object _loggerContext;
        private readonly ManualResetEvent _asyncWaitHandle = new ManualResetEvent(false);
        private int _completedState;
        private bool _completedSynchronously;
        private TResult _result;
        private Exception _exception;

        public AsyncResult(AsyncCallback asyncCallback, object state, object loggerContext)
        {
            _asyncCallback = asyncCallback;
            _asyncState = state;
            _loggerContext = loggerContext;
        }

        public object LoggerContext
        {
            get { return _loggerContext; }
        }

        public void SetAsCompleted(TResult result, bool completedSynchronously)
        {
            _result = result;
            SetAsCompleted((Exception)null, completedSynchronously);
        }

        public void SetAsCompleted(Exception exception, bool completedSynchronously)
        {
            if (Interlocked.Exchange(ref _completedState, 1) != 0)
            {
                return;
            }

            _exception = exception;
            _completedSynchronously = completedSynchronously;
            _asyncWaitHandle.Set();

            if (_asyncCallback != null)
            {
                _asyncCallback(this);
            }
        }

        public void Wait()
        {
            _asyncWaitHandle.WaitOne();
        }

        public TResult EndInvoke()
        {
            Wait();
            if (_exception != null)
            {
                throw _exception;
            }
            return _result;
        }

        public object AsyncState
        {
            get { return _asyncState; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return _asyncWaitHandle; }
        }

        public bool CompletedSynchronously
        {
            get { return _completedSynchronously; }
        }

        public bool IsCompleted
        {
            get { return Volatile.Read(ref _completedState) != 0 && _asyncWaitHandle.WaitOne(0); }
        }
    }
}
