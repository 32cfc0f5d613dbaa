/*
 * Implements the lifecycle of one snapshot request on top of a streaming subscription.
 * BeginGetData creates a fresh subscription and data holder, wires events, records the request
 * time, registers the pair in a locked dictionary and starts subscribing on a task. The request
 * ends when the StateChanged handler sees Connected, Error or Closed, or when
 * CleanupTimedOutSubsriptions finds its deadline passed. Whichever path removes the dictionary
 * entry first closes the subscription, unwires events and completes the AsyncResult; the other
 * path finds no entry and does nothing. Subclasses supply how to create, wire, subscribe and close
 * their subscription type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenraNix.DataAPI.Common.Utility;
using ZenraNix.DataAPI.Common.Threading;
using ZenraNix.DataAPI.Logging;
using System.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal abstract class SnapshotServiceBase<TSubscription, TRequest, TResponse, TDataLoadEventArgs> : ISnapshotWithTimeout where TSubscription : class
    {
        /// <summary>
        /// Pending requests, keyed by their subscription object; this dictionary is only read or
        /// changed while holding _lockDictionary.
        /// </summary>
        Dictionary<TSubscription, ISubscriptionData<TResponse, TDataLoadEventArgs>> _subscriptionDictionary;
        /// <summary>
        /// The deadline length added to each request's RequestTime. It is read on every cleanup
        /// pass, so changing it shifts deadlines for pending requests as well.
        /// </summary>
        TimeSpan _timeoutTime;
        object _lockDictionary = new object();

        public SnapshotServiceBase()
        {
            _timeoutTime = TimeSpan.FromSeconds(30);
            _subscriptionDictionary = new Dictionary<TSubscription, ISubscriptionData<TResponse, TDataLoadEventArgs>>();
        }

        protected abstract TSubscription CreateSubscription();

        protected abstract ISubscriptionData<TResponse, TDataLoadEventArgs> CreateSubscriptionData();

        protected abstract void WireEvents(TSubscription subscription, ISubscriptionData<TResponse, TDataLoadEventArgs> subscriptionData, bool wire);

        protected abstract void Subscribe(TSubscription subscription, TRequest request);

        protected abstract void CloseSubscription(TSubscription subscription);

        public IAsyncResult BeginGetData(TRequest request, AsyncCallback requestCallback, object stateObject)
        {
            TSubscription subscription = CreateSubscription();
            var subscriptionData = CreateSubscriptionData();
            // Events are wired and the entry is registered before Subscribe starts. That way, a
            // state change raised as soon as subscribing begins can find its entry instead of
            // being ignored, which would leave the request to end only by timeout.
            WireEvents(subscription, subscriptionData, true);

            var asyncResult = new AsyncResult<TResponse>(requestCallback, stateObject, LoggerContext.GetContext());
            subscriptionData.AsyncResult = asyncResult;
            // RequestTime marks the start of the timeout window checked in
            // CleanupTimedOutSubsriptions.
            subscriptionData.RequestTime = Common.Utility.TimeProvider.Current.UtcNow;

            lock (_lockDictionary)
            {
                // Dictionary.Add throws if this subscription object is already a key.
                _subscriptionDictionary.Add(subscription, subscriptionData);
            }

            // Subscribe runs on a task-pool task, so BeginGetData returns without waiting for it.
            Task.Factory.StartNew(() => Subscribe(subscription, request));

            return asyncResult;
        }

        public TResponse EndGetData(IAsyncResult ar)
        {
            var asyncResult = ar as AsyncResult<TResponse>;
            // The `is` test is false for null, so a null argument is also rejected here.
            if (!(ar is AsyncResult<TResponse>))
            {
                throw new ArgumentException("Invalid IAsyncResult passed to EndGetData", "ar");
            }
            
            return asyncResult.EndInvoke();
        }

        public DateTime CleanupTimedOutSubsriptions()
        {
            var timedOutSubscriptions = new List<KeyValuePair<TSubscription, ISubscriptionData<TResponse, TDataLoadEventArgs>>>();
            // Stays DateTime.MaxValue when no request remains pending.
            DateTime nextTimeOut = DateTime.MaxValue;

            lock (_lockDictionary)
            {
                foreach (var subscriptionData in _subscriptionDictionary)
                {
                    var subscriptionTimeOut = subscriptionData.Value.RequestTime.Add(_timeoutTime);
                    // Example: with a timeout of 30 s and a request at time T, a pass at T+20 s
                    // keeps the request and lowers nextTimeOut to T+30 s. A pass at exactly T+30 s
                    // times it out, because the test is >=.
                    if (Common.Utility.TimeProvider.Current.UtcNow >= subscriptionTimeOut)
                    {
                        timedOutSubscriptions.Add(subscriptionData);
                    }
                    else
                    {
                        if (subscriptionTimeOut < nextTimeOut)
                        {
                            nextTimeOut = subscriptionTimeOut;
                        }
                    }
                }

                foreach (var subscriptionKeyValyePair in timedOutSubscriptions)
                {
                    // Entries are removed inside the lock, so a concurrent StateChanged for the
                    // same subscription finds nothing and cannot complete the request a second
                    // time.
                    _subscriptionDictionary.Remove(subscriptionKeyValyePair.Key);
                }
            }

            // Closing, unwiring and completing happen after the lock is released, so the lock is
            // held only while the dictionary changes.
            foreach (var subscriptionKeyValyePair in timedOutSubscriptions)
            {
                var subscription = subscriptionKeyValyePair.Key;
                var subscriptionData = subscriptionKeyValyePair.Value;

                CloseSubscription(subscription);
                WireEvents(subscription, subscriptionData, false);

                var asyncResult = subscriptionData.AsyncResult as AsyncResult<TResponse>;
                asyncResult.SetAsCompleted(new TimeoutException(), false);
            }

            // The earliest deadline among requests still pending.
            return nextTimeOut;
        }

        public TimeSpan Timeout
        {
            get { return this._timeoutTime; }
            set { this._timeoutTime = value; }
        }

        protected void subscription_StateChanged(object sender, ISubscriptionStateChangedEventArgs e)
        {
            TSubscription subscription = sender as TSubscription;

            // Other states are ignored; the request stays pending until one of these three states
            // arrives or its deadline passes.
            if (e.State == SubscriptionState.Connected || e.State == SubscriptionState.Error || e.State == SubscriptionState.Closed)
            {
                ISubscriptionData<TResponse, TDataLoadEventArgs> subscriptionData = null;

                lock (_lockDictionary)
                {
                    // TryGetValue and Remove run together under the lock, so this handler and the
                    // timeout pass cannot both claim a request; a missing entry means the request
                    // was already completed.
                    if (_subscriptionDictionary.TryGetValue(subscription, out subscriptionData))
                    {
                        _subscriptionDictionary.Remove(subscription);
                    }
                }

                if (subscriptionData != null)
                {
                    CloseSubscription(subscription);
                    WireEvents(subscription, subscriptionData, false);

                    var asyncResult = subscriptionData.AsyncResult as AsyncResult<TResponse>;
                    
                    if (e.State == SubscriptionState.Connected)
                    {
                        // Completes with whatever the data holder last stored from DataLoaded, or
                        // null if no DataLoaded arrived before Connected.
                        asyncResult.SetAsCompleted(subscriptionData.GetData(), false);
                    }
                    else if (e.State == SubscriptionState.Closed)
                    {
                        // A close before connecting is reported as a connect failure.
                        asyncResult.SetAsCompleted(new DataAccessException("Subscription closed", DataAccessErrorType.ConnectFailed, string.Empty), false);
                    }
                    else
                    {
                        // Error completes with the exception carried by the event arguments.
                        asyncResult.SetAsCompleted((Exception)e.Exception, false);
                    }
                }
            }
        }

        protected void subscription_DataStatusChanged(object sender, IDataStatusChangedEventArgs e)
        {
            // empty event handler. don't need DataStatusChanged
        }
    }
}
