/*
 * Adapts an IOptionExpiryDateSubscription to the asynchronous-operation base. The
 * IOptionExpiryDateRequest given to Subscribe is passed unchanged to the inner subscription, and
 * Close is forwarded as is. Only StateChanged and DataLoaded are hooked. Loaded expiry-date data
 * goes out through this object's DataLoaded event with the wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class OptionExpiryDateSubscriptionAsyncOperation : SubscriptionAsyncOperationBase<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>, IOptionExpiryDateSubscription
	{
		private IOptionExpiryDateSubscription _subscriptionInner;
		private OptionExpiryDateDataLoadEventHandler _dataLoaded;

		public OptionExpiryDateSubscriptionAsyncOperation(IOptionExpiryDateSubscription subscriptionInner)
		{
			// No DataStatusChanged hook is made here, unlike the currency and exchange wrappers,
			// so only state and data changes reach the base class.
			_subscriptionInner = subscriptionInner;
			_subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
			_subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
		}

		/// <summary>
		/// Unlike the currency wrapper, the typed request is forwarded as is, so whatever the
		/// caller passed, null included, reaches the inner subscription.
		/// </summary>
		protected override void OnSubscribe(IOptionExpiryDateRequest request)
		{ _subscriptionInner.Subscribe(request); }

		protected override void OnClose()
		{ _subscriptionInner.Close(); }

		protected override void OnDataLoaded(IOptionExpiryDateDataLoadEventArgs e)
		{
			// Reading the delegate into a local first guards against a handler being removed
			// between the null check and the invocation.
			OptionExpiryDateDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event OptionExpiryDateDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}
	}
}
