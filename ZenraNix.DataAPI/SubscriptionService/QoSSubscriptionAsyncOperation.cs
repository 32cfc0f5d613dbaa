/*
 * Adapts an IQoSSubscription to the asynchronous-operation base. The IQoSRequest is forwarded to
 * the inner subscription, and Close is passed on. StateChanged and DataLoaded feed handlers
 * inherited from SubscriptionAsyncOperationBase, and loaded QoS data is re-raised through this
 * object's DataLoaded event with the wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class QoSSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<IQoSRequest, IQoSDataLoadEventArgs>, IQoSSubscription
	{
		private IQoSSubscription _subscriptionInner;
		private QoSDataLoadEventHandler _dataLoaded;
		
		public QoSSubscriptionAsyncOperation(IQoSSubscription subscriptionInner)
		{
			// No DataStatusChanged hook is made here, so only state and data changes reach the
			// base class.
			_subscriptionInner = subscriptionInner;
			_subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
			_subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
		}

		/// <summary>
		/// The caller's request is passed through unchanged, null included.
		/// </summary>
		protected override void OnSubscribe(IQoSRequest request)
		{ _subscriptionInner.Subscribe(request); }

		protected override void OnClose()
		{ _subscriptionInner.Close(); }

		protected override void OnDataLoaded(IQoSDataLoadEventArgs e)
		{
			// A local copy avoids a race in which the last handler unsubscribes between the null
			// check and the invocation.
			QoSDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event QoSDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}
	}
}
