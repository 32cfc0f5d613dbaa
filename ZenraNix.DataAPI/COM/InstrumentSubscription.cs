/*
 * Exposes instrument subscriptions to COM clients by wrapping one inner instrument subscription
 * built by the shared TimeSeriesDataManagerSingleton's subscription service. Subscribe with an
 * instrument request and Close are passed through to that inner object. Its state, data and status
 * events are raised again through this object's own events of the same names, with the sender and
 * arguments unchanged. COM sinks receive them through IInstrumentSubscriptionEvents.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;



namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("2037AF2B-DBB2-47DA-8258-CD6D1FBAF0C8")]
    [ProgId("ZenraNixDataAPI.InstrumentSubscription")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IInstrumentSubscriptionEvents))]
    public class InstrumentSubscription : ObjectSafety, IInstrumentSubscription
    {
        private IInstrumentSubscription _subscriptionInner;

        public InstrumentSubscription()
        {
            // The inner subscription is created per COM object, and its events are hooked before
            // any request can be forwarded to it.
            _subscriptionInner = TimeSeriesDataManagerSingleton.Instance.SubscriptionService.CreateInstrumentSubscription();
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_StatusChanged;
        }

        public void Subscribe(IInstrumentRequest request)
        {
            _subscriptionInner.Subscribe(request);
        }

        private void _subscriptionInner_StateChanged(object sender, ISubscriptionStateChangedEventArgs e)
        {
            // With no COM sink attached, the null-conditional call does nothing, so the event is
            // lost.
            StateChanged?.Invoke(sender, e);
        }

        private void _subscriptionInner_DataLoaded(object sender, IInstrumentDataLoadEventArgs e)
        {
            DataLoaded?.Invoke(sender, e);
        }

        private void _subscriptionInner_StatusChanged(object sender, IDataStatusChangedEventArgs e)
        {
            DataStatusChanged?.Invoke(sender, e);
        }

        public void Close()
        {
            _subscriptionInner.Close();
        }

        /// <summary>
        /// These dispatch IDs are what COM event sinks bind to, so renumbering them breaks existing
        /// clients.
        /// </summary>
        [DispId(1)]
        public event SubscriptionStateChangedHandler StateChanged;

        [DispId(2)]
        public event InstrumentDataLoadEventHandler DataLoaded;

        [DispId(3)]
        public event DataStatusChangedEventHandler DataStatusChanged;
    }
}
