/*
 * Puts a ThrottleManager-governed stage in front of an IOptionExpiryDateSubscription. The base
 * class turns each request into a ThrottleData via CreateThrottleData. Calling MakeRequest on that
 * object invokes ForceSubscribe on this throttle with the original IOptionExpiryDateRequest, and
 * OnSubscribe forwards it to the inner subscription. Only state and data events are hooked, and
 * data is re-raised with the throttle as sender.
 */
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class OptionExpiryDateSubscriptionThrottle : SubscriptionThrottleBase<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>, IOptionExpiryDateSubscription
	{
		private readonly IOptionExpiryDateSubscription _innerSubscription;
		private OptionExpiryDateDataLoadEventHandler _dataLoaded;

		public OptionExpiryDateSubscriptionThrottle(IOptionExpiryDateSubscription innerSubscription, ThrottleManager throttleManager)
			: base(throttleManager)
		{
			_innerSubscription = innerSubscription;
			// Only StateChanged and DataLoaded are forwarded to the inherited handlers;
			// data-status changes of the inner subscription are not observed.
			_innerSubscription.StateChanged += _innerSubscription_StateChanged;
			_innerSubscription.DataLoaded += _innerSubscription_DataLoaded;
		}

		protected override void OnSubscribe(IOptionExpiryDateRequest request)
		{
			_innerSubscription.Subscribe(request);
		}

		protected override void OnClose()
		{
			_innerSubscription.Close();
		}

		public event OptionExpiryDateDataLoadEventHandler DataLoaded
		{
			add { _dataLoaded += value; }
			remove { _dataLoaded -= value; }
		}

		protected override void OnDataLoaded(IOptionExpiryDateDataLoadEventArgs e)
		{
			OptionExpiryDateDataLoadEventHandler handler = _dataLoaded;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Captures the typed request together with this throttle, so the request can be issued
		/// later from the data object alone.
		/// </summary>
		protected override IThrottleData CreateThrottleData(IOptionExpiryDateRequest request)
		{ return new ThrottleData(request, this); }

		/// <summary>
		/// Holds the request and its owning throttle. Both are fixed at construction because the
		/// setters are private.
		/// </summary>
		class ThrottleData : IThrottleData
		{

			public ThrottleData(IOptionExpiryDateRequest request, OptionExpiryDateSubscriptionThrottle subscription)
			{
				Request = request;
				Subscription = subscription;
			}

			public IOptionExpiryDateRequest Request
			{
				get;
				private set;
			}

			public OptionExpiryDateSubscriptionThrottle Subscription
			{
				get;
				private set;
			}

			/// <summary>
			/// Sends the captured request back through the owning throttle's ForceSubscribe, so the
			/// inner subscription gets the exact request object that was first supplied.
			/// </summary>
			public void MakeRequest()
			{ Subscription.ForceSubscribe(Request); }
		}
	}
}
