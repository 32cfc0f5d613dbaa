/*
 * Adds logging around an IOptionExpiryDateSubscription through SubscriptionLoggerBase. Requests
 * and close calls are forwarded to the inner subscription. Its state and data events go to
 * inherited handlers, and the base class reaches the per-type logger through the Logger override.
 * Loaded data is re-raised with this logger wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class OptionExpiryDateSubscriptionLogger : SubscriptionLoggerBase<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>, IOptionExpiryDateSubscription
	{
		/// <summary>
		/// One logger per class, shared by every instance and created when the type is first
		/// initialised from the current LoggerFactory.
		/// </summary>
		static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(OptionExpiryDateSubscriptionLogger));
		private IOptionExpiryDateSubscription _subscriptionInner;
		private OptionExpiryDateDataLoadEventHandler _dataLoaded;

		public OptionExpiryDateSubscriptionLogger(IOptionExpiryDateSubscription subscriptionInner)
		{
			_subscriptionInner = subscriptionInner;
			_subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
			_subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
		}

		/// <summary>
		/// The request is forwarded unchanged, so the logging layer does not alter what the inner
		/// subscription receives.
		/// </summary>
		protected override void OnSubscribe(IOptionExpiryDateRequest request)
		{ _subscriptionInner.Subscribe(request); }

		protected override void OnClose()
		{ _subscriptionInner.Close(); }

		protected override void OnDataLoaded(IOptionExpiryDateDataLoadEventArgs e)
		{
			// The delegate is snapshotted before the null check so a concurrent unsubscribe cannot
			// null it mid-call.
			OptionExpiryDateDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event OptionExpiryDateDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}

		/// <summary>
		/// The base class reads this override to get the shared static logger instead of holding
		/// its own instance.
		/// </summary>
		protected override ZenraNix.DataAPI.Logging.ILogger Logger
		{ get { return _logger; } }
	}
}
