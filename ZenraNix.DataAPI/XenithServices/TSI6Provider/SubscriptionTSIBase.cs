/*
 * Runs the lifecycle of a single TSI request: Subscribe issues it, TSI calls back with messages,
 * and Close ends it. Subclasses supply MakeTSIRequest, CloseTSIRequest, OnTSICallbackHandler, a
 * name and a logger. The base turns their results into state, status and data notifications on the
 * one registered ISubscriptionCallback. HandleRequestError throws DataAccessException, and
 * Subscribe and OnTSICallback catch it and send an error state to the callback. The logger context
 * captured in Subscribe is restored around each callback, so callback log lines stay tied to the
 * same business process.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.Common;
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal abstract class SubscriptionTSIBase<TReqeust, TDataLoadEventArgs>
    {
        /// <summary>
        /// _connectionId comes from the connection data. _requestId is written by MakeTSIRequest,
        /// as in the feed subscription, and reset to 0 by Close.
        /// </summary>
        protected UInt32 _connectionId;
        /// <summary>
        /// Holds the delegate for OnTSICallback, so the same instance is passed with each request
        /// and stays referenced as long as this object is.
        /// </summary>
        protected TSI6.TSI_CALLBACK _tsiCallback;
        protected UInt32 _requestId;

        protected ISubscriptionCallback<TDataLoadEventArgs> _subscriptionCallback;

        public SubscriptionTSIBase()
        {
            _tsiCallback = OnTSICallback;
            _typeName = this.GetType().Name;
            // The state starts as Initial, and no notification is sent for it.
            _currentState = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);
        }
        public SubscriptionTSIBase(IConnectionData connectionData)
            : this()
        {
            // A connection id of 0 skips setting the business process ID in Subscribe.
            _connectionId = (UInt32)connectionData.Data;
        }

        private string _typeName;
        private SubscriptionStateChangedEventArgs _currentState;
        private object _loggerContext;

        public void Subscribe(TReqeust request)
        {
            // set up logger context for business process
            _loggerContext = LoggerContext.GetContext();
            // The business process ID is set on the connection only when a logger context exists
            // and the connection id is nonzero. A failure is only logged, and the request still
            // goes ahead.
            if (_loggerContext != null && _connectionId != 0)
            {
                TSI6.TSI_ICONNECTXML iconnectXml;
                TSI6.TSI6Module.QueryInterface(out iconnectXml);

                TSI6.TSI_RESULT result = iconnectXml.SetBusinessProcessID(_connectionId, _loggerContext.ToString());
                if (result != TSI6.TSI_RESULT.OK)
                {
                    Logger.WarnFormat("Error calling SetBusinessProcessID. TSI_RESULT={0}", result);
                }
            }
            Logger.Info("Begin Subscribe");
            try
            {
                this.Request = request;
                // A non-OK result goes to HandleRequestError, which throws. The catch below turns
                // that into an error state, so Subscribe does not pass the DataAccessException on
                // to its caller.
                TSI6.TSI_RESULT result = MakeTSIRequest(request);
                if (result == TSI6.TSI_RESULT.OK)
                {
                    Logger.Info("TSI request successful");
                    SetState(SubscriptionState.Requesting);
                }
                else
                {
                    HandleRequestError(result);
                }
            }
            catch (DataAccessException ex)
            {
                HandleDataProviderException(ex);
            }
            Logger.Info("End Subscribe");
        }

        public SubscriptionState State
        {
            get { return _currentState.State; }
        }

        public TReqeust Request { get; private set; }

        private void HandleDataProviderException(DataAccessException ex)
        {
            SetState(ex);
        }

        /// <summary>
        /// Returns without calling TSI while _requestId is 0. This covers a Close before any
        /// request id was assigned, and a second Close, since the id is reset at the end.
        /// </summary>
        public void Close()
        {
            // Check to avoid TSI OBJECT NOT FOUND error if OnTSICallbackHandler is called before Subscribe method
            if (_requestId == 0)
            {
                return;
            }

            Logger.Info("Begin Close");
            TSI6.TSI_RESULT result = CloseTSIRequest();
            if (result != TSI6.TSI_RESULT.OK)
            {
                Logger.WarnFormat("Close TSI subscription failed. TSI_RESULT={0}", result);
            }
            else
            {
                Logger.Info("Close TSI subscription succeeded.");
            }

            // Closed is set even when the TSI close call failed; the failure is only logged.
            SetState(SubscriptionState.Closed);
            _requestId = 0;
            Logger.Info("End Close");
        }

        protected void OnTSICallback(UInt32 requestID, TSI6.TSI_MSG msg, TSI6.TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            // SetContext reports whether this call installed the context, and the finally block
            // clears it only in that case.
            bool clearContextRequired = LoggerContext.SetContext(_loggerContext);

            Logger.DebugFormat("TSICallback RequestId={0}, msg={1}, status={2}", requestID, msg, status);
            try
            {
                OnTSICallbackHandler(requestID, msg, status, ipData, tag);
            }
            catch (DataAccessException ex)
            {
                // Only DataAccessException is caught here; other exceptions leave this method.
                HandleDataProviderException(ex);
            }
            finally
            {
                if (clearContextRequired)
                {
                    LoggerContext.ClearContext();
                }
            }
        }

        /// <summary>
        /// Composes TSI Request and call Request API
        /// </summary>      
        protected abstract TSI6.TSI_RESULT MakeTSIRequest(TReqeust request);

        /// <summary>
        /// Calls Close API 
        /// </summary>      
        protected abstract TSI6.TSI_RESULT CloseTSIRequest();

        /// <summary>
        /// Handles callback from TSI
        /// </summary>
        protected abstract void OnTSICallbackHandler(UInt32 requestID, TSI6.TSI_MSG msg, TSI6.TSI_RESULT status, IntPtr ipData, IntPtr tag);

        protected void SendData(TDataLoadEventArgs e)
        {
            Logger.Debug("SendData");
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnDataLoad(e);
            }
        }

        protected void SetState(DataAccessException ex)
        {
            LoggerHelper.LogDataAccessException(Logger, "TSI Error", ex);
            // The new state is built from the exception and replaces the current one, so State
            // reflects the error from here on.
            _currentState = new SubscriptionStateChangedEventArgs(ex);
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnSubscriptionStateChanged(_currentState);
            }
        }

        protected void SetState(SubscriptionState subscriptionStateOption)
        {
            Logger.InfoFormat("SetState {0}", subscriptionStateOption);
            _currentState = new SubscriptionStateChangedEventArgs(subscriptionStateOption);
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnSubscriptionStateChanged(_currentState);
            }
        }

        protected void SetStatus(DataStatus status)
        {
            // The status is not stored, only forwarded, so repeated equal statuses are all sent.
            Logger.InfoFormat("SetStatus {0}", status);
            if (_subscriptionCallback != null)
            {
                _subscriptionCallback.OnDataStatusChanged(new DataStatusChangedEventArgs(status));
            }
        }

        public void SetCallback(ISubscriptionCallback<TDataLoadEventArgs> callback)
        {
            _subscriptionCallback = callback;
        }

        protected void HandleRequestError(TSI6.TSI_RESULT tsiResult)
        {
            Logger.InfoFormat("TSI request failed TSI_RESULT={0}", tsiResult);

            // The message uses the subclass name and the ids, for example "Feeds request failed.
            // ConnectionId=5. RequestId=0". The error code is mapped from the TSI result.
            throw new DataAccessException(
                    String.Format("{0} request failed. ConnectionId={1}. RequestId={2}", 
                                  SubscriptionName, _connectionId, _requestId),
                    TSIConvert.ToDataProviderError(tsiResult),
                    tsiResult.ToString());
        }

        protected void HandleStatusChange(TSI6.TSI_REQUEST_STATUS newStatus)
        {
            Logger.DebugFormat("HandleStatusChange {0}", newStatus);

            // CLOSED is reported as Delayed. A status not listed here sends no notification.
            switch (newStatus)
            {
                case TSI6.TSI_REQUEST_STATUS.LIVE:
                    SetStatus(DataStatus.Live);
                    break;
                case TSI6.TSI_REQUEST_STATUS.STALE:
                    SetStatus(DataStatus.Stale);
                    break;
                case TSI6.TSI_REQUEST_STATUS.CLOSED:
                    SetStatus(DataStatus.Delayed);
                    break;

                case TSI6.TSI_REQUEST_STATUS.RELOAD:
                case TSI6.TSI_REQUEST_STATUS.BLENDING:
                case TSI6.TSI_REQUEST_STATUS.PARTIALDATA:
                case TSI6.TSI_REQUEST_STATUS.LOADFAILED:
                case TSI6.TSI_REQUEST_STATUS.LOADNOTPERMISSIONED:
                case TSI6.TSI_REQUEST_STATUS.LOADPARTIAL:
                    SetStatus(DataStatus.Partial);
                    break;
            }
        }

        protected abstract string SubscriptionName { get; }
        protected abstract ILogger Logger { get; }
    }
}
