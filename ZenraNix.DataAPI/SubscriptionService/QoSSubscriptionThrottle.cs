/*
 * Puts a ThrottleManager-governed stage in front of an IQoSSubscription. The base class wraps each
 * IQoSRequest in a ThrottleData through CreateThrottleData. That object's MakeRequest calls
 * ForceSubscribe on this throttle, and OnSubscribe then hands the request to the inner
 * subscription. State and data events go to inherited handlers, and data is re-raised with the
 * throttle as sender.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class QoSSubscriptionThrottle : SubscriptionThrottleBase<IQoSRequest, IQoSDataLoadEventArgs>, IQoSSubscription
	{
		private readonly IQoSSubscription _innerSubscription;
		private QoSDataLoadEventHandler _dataLoaded;

		public QoSSubscriptionThrottle(IQoSSubscription innerSubscription, ThrottleManager throttleManager)
			: base(throttleManager)
		{
			_innerSubscription = innerSubscription;
			// Only state and data events are hooked; data-status changes of the inner subscription
			// are not forwarded.
			_innerSubscription.StateChanged += _innerSubscription_StateChanged;
			_innerSubscription.DataLoaded += _innerSubscription_DataLoaded;
		}

		protected override void OnSubscribe(IQoSRequest request)
		{
			_innerSubscription.Subscribe(request);
		}

		protected override void OnClose()
		{
			_innerSubscription.Close();
		}

		public event QoSDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}

		protected override void OnDataLoaded(IQoSDataLoadEventArgs e)
		{
			QoSDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Each request gets its own data object tied to this throttle, so it can be issued later
		/// without the caller knowing the concrete type.
		/// </summary>
		protected override IThrottleData CreateThrottleData(IQoSRequest request)
		{ return new ThrottleData(request, this); }

		/// <summary>
		/// Request and owner are set once in the constructor; the private setters keep them fixed
		/// after that.
		/// </summary>
		class ThrottleData : IThrottleData
		{

			public ThrottleData(IQoSRequest request, QoSSubscriptionThrottle subscription)
			{
				Request = request;
				Subscription = subscription;
			}

			public IQoSRequest Request
			{
				get;
				private set;
			}

			public QoSSubscriptionThrottle Subscription
			{
				get;
				private set;
			}

			/// <summary>
			/// Replays the captured request through the owning throttle's ForceSubscribe, so the
			/// inner subscription receives the original request object.
			/// </summary>
			public void MakeRequest()
			{ Subscription.ForceSubscribe(Request); }
		}
	}
}
