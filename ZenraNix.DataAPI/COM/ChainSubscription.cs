/*
 * Exposes chain subscriptions to COM clients by wrapping one inner chain subscription taken from
 * the shared TimeSeriesDataManagerSingleton's subscription service. Subscribe and Close pass
 * straight through to that inner object. Each of its three events is raised again through this
 * object's event of the same name, with the original sender and arguments. COM sinks receive them
 * through the IChainSubscriptionEvents source interface.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("2D3D684B-C145-4AD3-8D4F-F8CF9FBB0669")]
    [ProgId("ZenraNixDataAPI.ChainSubscription")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IChainSubscriptionEvents))]
    public class ChainSubscription : ObjectSafety, IChainSubscription
    {
        private IChainSubscription _subscriptionInner;

        public ChainSubscription()
        {
            // Each COM object gets its own inner subscription, and its handlers are attached here,
            // before any Subscribe call can reach it.
            _subscriptionInner = TimeSeriesDataManagerSingleton.Instance.SubscriptionService.CreateChainSubscription();
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_StatusChanged;
        }

        public void Subscribe(IChainRequest request)
        {
            _subscriptionInner.Subscribe(request);
        }

        private void _subscriptionInner_StateChanged(object sender, ISubscriptionStateChangedEventArgs e)
        {
            // If no COM sink is attached, the null-conditional call drops the event silently.
            StateChanged?.Invoke(sender, e);
        }

        private void _subscriptionInner_DataLoaded(object sender, IChainDataLoadEventArgs e)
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
        /// COM sinks bind to events by these dispatch IDs, so changing them breaks clients compiled
        /// against the old numbers.
        /// </summary>
        [DispId(1)]
        public event SubscriptionStateChangedHandler StateChanged;

        [DispId(2)]
        public event ChainDataLoadEventHandler DataLoaded;

        [DispId(3)]
        public event DataStatusChangedEventHandler DataStatusChanged;
    }
}
