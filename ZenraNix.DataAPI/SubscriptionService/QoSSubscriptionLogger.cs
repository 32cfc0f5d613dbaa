/*
 * Adds logging around an IQoSSubscription through SubscriptionLoggerBase. Subscribe requests and
 * Close are forwarded to the inner subscription. Its state and data events go to inherited
 * handlers, and the base class gets the shared per-type logger through the Logger override. Loaded
 * QoS data is re-raised with this wrapper as sender.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class QoSSubscriptionLogger : SubscriptionLoggerBase<IQoSRequest, IQoSDataLoadEventArgs>, IQoSSubscription
	{
		/// <summary>
		/// Created once for the type from the current LoggerFactory and shared by every instance.
		/// </summary>
		static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(QoSSubscriptionLogger));
		private IQoSSubscription _subscriptionInner;
		private QoSDataLoadEventHandler _dataLoaded;
		
		public QoSSubscriptionLogger(IQoSSubscription subscriptionInner)
		{
			_subscriptionInner = subscriptionInner;
			_subscriptionInner.StateChanged += _subscriptionInner_StateChanged;
			_subscriptionInner.DataLoaded += _subscriptionInner_DataLoaded;
		}

		/// <summary>
		/// The request is forwarded untouched, so logging does not change what the inner
		/// subscription sees.
		/// </summary>
		protected override void OnSubscribe(IQoSRequest request)
		{ _subscriptionInner.Subscribe(request); }

		protected override void OnClose()
		{ _subscriptionInner.Close(); }

		protected override void OnDataLoaded(IQoSDataLoadEventArgs e)
		{
			// Snapshotting the delegate keeps a concurrent removal from turning it null before the
			// call.
			QoSDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		public event QoSDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}

		/// <summary>
		/// Supplies the static logger to the base class, which has no logger of its own.
		/// </summary>
		protected override Logging.ILogger Logger
		{ get { return _logger; } }
	}
}
