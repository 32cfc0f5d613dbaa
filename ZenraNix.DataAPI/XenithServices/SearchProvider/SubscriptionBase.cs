/*
 * Holds the state, data status and callback for a search subscription and forwards each change to
 * that callback. Subscribe records the caller's logger context, stores the request and calls
 * MakeRequest, turning any exception into an InvalidRequest error state. Close and subclasses
 * later run work under that recorded context through ExecuteUnderLoggerContext. Without a callback
 * set, state and status still change but nothing is notified and data is dropped.
 */
using System;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    abstract class SubscriptionBase<TRequest, TDataLoadEventArgs>
    {
        private ISubscriptionCallback<TDataLoadEventArgs> _subscriptionCallback;
        private SubscriptionStateChangedEventArgs _currentState;
        /// <summary>
        /// Captured in Subscribe; ExecuteUnderLoggerContext restores it on whichever thread later
        /// runs the work.
        /// </summary>
        private object _loggerContext;
        private DataStatus _currentStatus;

        public TRequest Request { get; private set; }

        public SubscriptionBase()
        {
            _currentState = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);
            // Starting at Stale means a first SetStatus(Stale) notifies nothing, while
            // SetStatus(Live) does.
            _currentStatus = DataStatus.Stale;
        }

        public void SetCallback(ISubscriptionCallback<TDataLoadEventArgs> callback)
        {
            _subscriptionCallback = callback;
        }

        public void Subscribe(TRequest request)
        {
            _loggerContext = LoggerContext.GetContext();
            Logger.Info("Begin Subscribe");
            // Request is set before MakeRequest so overrides and handlers can read it.
            Request = request;
            try
            {
                MakeRequest(request);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            Logger.Info("End Subscribe");
        }

        public void Close()
        {
            ExecuteUnderLoggerContext(() =>
                {
                    Logger.Info("Begin Close");
                    OnClose();
                    Logger.Info("End Close");
                });
        }

        protected abstract void MakeRequest(TRequest request);
        protected abstract void OnClose();
        protected abstract ILogger Logger { get; }

        private void HandleException(Exception ex)
        {
            SetState(new DataAccessException("Error Subscribing search subscription", ex, DataAccessErrorType.InvalidRequest, ex.Message));
        }

        public SubscriptionState State
        {
            get
            {
                return this._currentState.State;
            }
        }

        /// <summary>
        /// Stores the error as the current state, logs it and notifies with a separate args
        /// instance carrying the same exception.
        /// </summary>
        protected void SetState(DataAccessException ex)
        {
            _currentState = new SubscriptionStateChangedEventArgs(ex);
            LoggerHelper.LogDataAccessException(Logger, "Search Error", ex);
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnSubscriptionStateChanged(new SubscriptionStateChangedEventArgs(ex));
            }
        }

        /// <summary>
        /// Every call notifies, even when the state is unchanged, unlike SetStatus.
        /// </summary>
        protected void SetState(SubscriptionState subscriptionStateOption)
        {
            Logger.InfoFormat("SetState {0}", subscriptionStateOption);
            _currentState = new SubscriptionStateChangedEventArgs(subscriptionStateOption);
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnSubscriptionStateChanged(new SubscriptionStateChangedEventArgs(subscriptionStateOption));
            }
        }

        protected void SendData(TDataLoadEventArgs e)
        {
            Logger.Debug("SendData");
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnDataLoad(e);
            }
        }

        /// <summary>
        /// Notifies only on an actual change: Stale, then Live, then Live again sends one
        /// notification.
        /// </summary>
        protected void SetStatus(DataStatus status)
        {
            if (_currentStatus != status)
            {
                _currentStatus = status;
                Logger.InfoFormat("SetStatus {0}", status);
                if (_subscriptionCallback != null)
                {
                    _subscriptionCallback.OnDataStatusChanged(new DataStatusChangedEventArgs(status));
                }
            }
        }

        /// <summary>
        /// Clears the logger context afterwards only when SetContext returned true, and does so
        /// even if the action throws.
        /// </summary>
        protected void ExecuteUnderLoggerContext(Action action)
        {
            bool bContext = LoggerContext.SetContext(_loggerContext);
            try
            {
                action();
            }
            finally
            {
                if (bContext)
                    LoggerContext.ClearContext();
            }
        }
    }
}
