/*
 * Puts a ThrottleManager-governed stage in front of an ICurrencySubscription. For each request the
 * base class asks CreateThrottleData for a ThrottleData object. That object's MakeRequest calls
 * back into this throttle's ForceSubscribe with the stored request, and OnSubscribe then forwards
 * to the inner subscription. Inner events reach inherited handlers, and loaded data is re-raised
 * with this throttle as sender.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class CurrencySubscriptionThrottle : SubscriptionThrottleBase<object, ICurrencyDataLoadEventArgs>, ICurrencySubscription
	{
		private readonly ICurrencySubscription _innerSubscription;
		private CurrencyDataLoadEventHandler _dataLoaded;

		public CurrencySubscriptionThrottle(ICurrencySubscription innerSubscription, ThrottleManager throttleManager)
			: base(throttleManager)
		{
			_innerSubscription = innerSubscription;
			_innerSubscription.StateChanged += _innerSubscription_StateChanged;
			_innerSubscription.DataLoaded += _innerSubscription_DataLoaded;
			_innerSubscription.DataStatusChanged += _innerSubscription_DataStatusChanged;
		}

		/// <summary>
		/// With no request payload, the value that reaches CreateThrottleData and later
		/// ForceSubscribe is null.
		/// </summary>
		public void Subscribe()
		{ Subscribe(null); }

		protected override void OnSubscribe(object request)
		{ _innerSubscription.Subscribe(); }

		protected override void OnClose()
		{
			_innerSubscription.Close();
		}

		public event CurrencyDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}

		protected override void OnDataLoaded(ICurrencyDataLoadEventArgs e)
		{
			CurrencyDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Binds the request to this throttle, so whoever holds the data object can issue it
		/// through MakeRequest without knowing the concrete subscription type.
		/// </summary>
		protected override IThrottleData CreateThrottleData(object request)
		{ return new ThrottleData(request, this); }

		/// <summary>
		/// An immutable pair of request and owning throttle: both setters are private and are set
		/// only in the constructor.
		/// </summary>
		class ThrottleData : IThrottleData
		{

			public ThrottleData(object request, CurrencySubscriptionThrottle subscription)
			{
				Request = request;
				Subscription = subscription;
			}

			public object Request
			{
				get;
				private set;
			}

			public CurrencySubscriptionThrottle Subscription
			{
				get;
				private set;
			}

			/// <summary>
			/// Passes the stored request to the owning throttle's ForceSubscribe; for currency this
			/// is the null supplied by the parameterless Subscribe.
			/// </summary>
			public void MakeRequest()
			{ Subscription.ForceSubscribe(Request); }
		}
	}
}
