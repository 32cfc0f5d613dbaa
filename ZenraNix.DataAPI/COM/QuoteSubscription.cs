/*
 * Exposes quote subscriptions to COM clients by wrapping one inner quote subscription obtained
 * from the shared TimeSeriesDataManagerSingleton's subscription service. Subscribe with a quote
 * request and Close are forwarded as they are. The inner object's state, data and status events
 * are raised again through this object's events, with the same sender and arguments. COM sinks
 * listen through the IQuoteSubscriptionEvents source interface.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    [ComVisible(true)]
    [Guid("49A672DF-72E9-483C-9091-7A5BA6884ABF")]
    [ProgId("ZenraNixDataAPI.QuoteSubscription")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IQuoteSubscriptionEvents))]
    public class QuoteSubscription : ObjectSafety, IQuoteSubscription
    {
        private IQuoteSubscription _subscriptionInner;

        public QuoteSubscription()
        {
            // One inner subscription per COM object, with the handlers hooked before Subscribe can
            // reach it.
            _subscriptionInner = TimeSeriesDataManagerSingleton.Instance.SubscriptionService.CreateQuoteSubscription();
            _subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
            _subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
            _subscriptionInner.DataStatusChanged += _subscriptionInner_StatusChanged;
        }

        public void Subscribe(IQuoteRequest request)
        {
            _subscriptionInner.Subscribe(request);
        }

        private void _subscriptionInner_StateChanged(object sender, ISubscriptionStateChangedEventArgs e)
        {
            // The event is dropped when no COM sink has attached.
            StateChanged?.Invoke(sender, e);
        }

        private void _subscriptionInner_DataLoaded(object sender, IQuoteDataLoadEventArgs e)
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
        /// COM sinks bind to these dispatch IDs, so they must not change for existing clients.
        /// </summary>
        [DispId(1)]
        public event SubscriptionStateChangedHandler StateChanged;

        [DispId(2)]
        public event QuoteDataLoadEventHandler DataLoaded;

        [DispId(3)]
        public event DataStatusChangedEventHandler DataStatusChanged;
    }
}
