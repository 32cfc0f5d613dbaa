/*
 * Adapts an ICurrencySubscription to the asynchronous-operation base. Subscribe and close calls
 * are forwarded to the inner subscription. Its StateChanged, DataLoaded and DataStatusChanged
 * events feed handlers inherited from SubscriptionAsyncOperationBase, and loaded data comes back
 * out through this object's own DataLoaded event with the wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class CurrencySubscriptionAsyncOperation : SubscriptionAsyncOperationBase<object, ICurrencyDataLoadEventArgs>, ICurrencySubscription
	{
		private ICurrencySubscription _subscriptionInner;
		private CurrencyDataLoadEventHandler _dataLoaded;
		
		public CurrencySubscriptionAsyncOperation(ICurrencySubscription subscriptionInner)
		{
			_subscriptionInner = subscriptionInner;
			// The three handlers are not declared in this class, so they come from the base class;
			// it sees every state, data and status change of the inner subscription.
			_subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
			_subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
			_subscriptionInner.DataStatusChanged += _subscriptionInner_DataStatusChanged;
		}

		/// <summary>
		/// Currency subscriptions take no request, so this form passes null through the base
		/// Subscribe(object).
		/// </summary>
		public void Subscribe()
		{ Subscribe(null); }

		/// <summary>
		/// The request argument is ignored here because the inner currency subscription is
		/// subscribed without arguments.
		/// </summary>
		protected override void OnSubscribe(object request)
		{ _subscriptionInner.Subscribe(); }

		protected override void OnClose()
		{ _subscriptionInner.Close(); }

		protected override void OnDataLoaded(ICurrencyDataLoadEventArgs e)
		{
			// Copying the delegate to a local before the null check means a handler removed on
			// another thread between the check and the call cannot cause a null invocation.
			CurrencyDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event CurrencyDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}
	}
}
