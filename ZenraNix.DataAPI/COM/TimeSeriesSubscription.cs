/*
 * Exposes a time-series subscription to COM clients by wrapping an inner subscription from the
 * shared data manager and re-raising its three events as COM connection-point events. The
 * constructor creates the inner subscription and hooks its events. A client then calls Subscribe
 * to start the feed, receives StateChanged, DataLoaded and DataStatusChanged callbacks, and calls
 * Close to end it. The inner object holds all the subscription state; this class only forwards
 * calls and events.
 */
using System;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;


namespace ZenraNix.DataAPI.COM
{
    /// <summary>
    /// Wrapper over TimeSeriesSubscription for conforming to COM
    /// </summary>
    [ComVisible(true)]
    [Guid("DF44C832-B06B-4DDC-99C1-FC70E80C268C")]
    [ProgId("ZenraNixDataAPI.TimeSeriesSubscription")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(ITimeSeriesSubscriptionEvents))]
    public class TimeSeriesSubscription : ObjectSafety, ITimeSeriesSubscription
    {
        #region Variables

        /// <summary>
        /// SubscriptionInner object
        /// </summary>
        private ITimeSeriesSubscription _subscriptionInner;
        #endregion

        public TimeSeriesSubscription()
        {
            // Each wrapper instance creates its own inner subscription, so two COM objects never
            // share a feed.
            _subscriptionInner = TimeSeriesDataManagerSingleton.Instance.SubscriptionService.CreateTimeSeriesSubscription();
            // The handlers are attached before any Subscribe call is possible, so no event raised
            // by the inner subscription can be missed.
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_StatusChanged;
        }

        #region Methods

        /// <summary>
        /// Subscribe to a timeseries. Results will be fed back to client by the use of events.
        /// </summary>
        /// <param name="request"></param>
        public void Subscribe(ITimeSeriesRequest request)
        {
            _subscriptionInner.Subscribe(request);
        }

        #region Event handlers fwding Inner Subscription events to outer.

        void _subscriptionInner_StateChanged(object sender, ISubscriptionStateChangedEventArgs e)
        {
            // The event is null until a COM client connects to it, and invoking it then would
            // throw, so the call is skipped.
            if (StateChanged != null)
            {
                // The sender and args are passed through unchanged, so clients see the inner
                // subscription as the sender, not this wrapper.
                StateChanged(sender, e);
            }
        }

        void _subscriptionInner_DataLoaded(object sender, ITimeSeriesDataLoadEventArgs e)
        {
            if (DataLoaded != null)
            {
                DataLoaded(sender, e);
            }
        }

        void _subscriptionInner_StatusChanged(object sender, IDataStatusChangedEventArgs e)
        {
            if (DataStatusChanged != null)
            {
                DataStatusChanged(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Closes the equest.
        /// </summary>
        public void Close()
        {
            _subscriptionInner.Close();
        }
        #endregion

        #region Events

        /// <summary>
        /// The dispatch ids let script clients bind handlers through the source interface named on
        /// the class.
        /// </summary>
        [DispId(1)]
        public event SubscriptionStateChangedHandler StateChanged;

        [DispId(2)]
        public event TimeSeriesDataLoadEventHandler DataLoaded;

        [DispId(3)]
        public event DataStatusChangedEventHandler DataStatusChanged;


        #endregion

    }
}
