/*
 * Exposes feed subscriptions to COM clients by wrapping one inner feed subscription created by the
 * shared TimeSeriesDataManagerSingleton's subscription service. Subscribe takes no request, and it
 * and Close are forwarded unchanged. The inner object's state, data and status events are raised
 * again through this object's matching events, keeping the sender and arguments. COM sinks listen
 * through the IFeedSubscriptionEvents source interface.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{

    [ComVisible(true)]
    [Guid("5BA4ED1A-BB58-4DF0-972C-9ABBFF7FAD73")]
    [ProgId("ZenraNixDataAPI.FeedSubscription")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IFeedSubscriptionEvents))]
    public class FeedSubscription : ObjectSafety, IFeedSubscription
    {
        IFeedSubscription _feedSubscriptionInner;

        public FeedSubscription()
        {
            // The handlers are attached as soon as the inner subscription exists, so they are in
            // place before Subscribe is ever forwarded.
            _feedSubscriptionInner = TimeSeriesDataManagerSingleton.Instance.SubscriptionService.CreateFeedSubscription();
            _feedSubscriptionInner.StateChanged += _feedSubscriptionInner_StateChanged;
            _feedSubscriptionInner.DataLoaded += _feedSubscriptionInner_DataLoaded;
            _feedSubscriptionInner.DataStatusChanged += _feedSubscriptionInner_StatusChanged;
        }

        public void Subscribe()
        {
            _feedSubscriptionInner.Subscribe();
        }

        public void Close()
        {
            _feedSubscriptionInner.Close();
        }

        /// <summary>
        /// COM sinks match events by these dispatch IDs, so they must stay stable for existing
        /// clients.
        /// </summary>
        [DispId(1)]
        public event SubscriptionStateChangedHandler StateChanged;

        [DispId(2)]
        public event FeedDataLoadEventHandler DataLoaded;

        [DispId(3)]
        public event DataStatusChangedEventHandler DataStatusChanged;

        private void _feedSubscriptionInner_StateChanged(object sender, ISubscriptionStateChangedEventArgs e)
        {
            // The null-conditional invoke means an event with no COM sink attached is simply
            // dropped.
            StateChanged?.Invoke(sender, e);
        }

        private void _feedSubscriptionInner_DataLoaded(object sender, IFeedDataLoadEventArgs e)
        {
            DataLoaded?.Invoke(sender, e);
        }

        private void _feedSubscriptionInner_StatusChanged(object sender, IDataStatusChangedEventArgs e)
        {
            DataStatusChanged?.Invoke(sender, e);
        }
    }
}
