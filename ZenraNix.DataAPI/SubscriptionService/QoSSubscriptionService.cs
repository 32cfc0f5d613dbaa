/*
 * Factory for QoS subscriptions over an IRealTimeProvider, built on SubscriptionServiceBase. It
 * creates the public QoSSubscriptionTranslateDataProvider with itself as parent, proxies for a
 * requested SubscriptionState, and the real provider-side subscription, which it asks the
 * real-time provider to create.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.SubscriptionService
{
	class QoSSubscriptionService : SubscriptionServiceBase<IRealTimeProvider, QoSSubscriptionTranslateDataProvider, IQoSSubscriptionDataProvider, IQoSRequest, IQoSDataLoadEventArgs>
	{
		public override QoSSubscriptionTranslateDataProvider CreateSubscription()
		{
			// Passing this as parent compiles only because the service, through its base, is an
			// ISubscriptionParent of the translate provider type.
			return new QoSSubscriptionTranslateDataProvider(this);
		}

		/// <summary>
		/// The proxy only records the target state. It satisfies IQoSSubscriptionDataProvider
		/// through SubscriptionProxyBase and has no provider behind it.
		/// </summary>
		protected override IQoSSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
		{ return new QoSSubscriptionProxy(destinationState); }

		/// <summary>
		/// The real provider-side subscription comes from the real-time provider itself.
		/// </summary>
		protected override IQoSSubscriptionDataProvider CreateSubscriptionDataProvider(IRealTimeProvider dataProvider)
		{ return dataProvider.CreateQoSSubscription(); }

		internal class QoSSubscriptionProxy : SubscriptionProxyBase<IQoSRequest, IQoSDataLoadEventArgs>, IQoSSubscriptionDataProvider
		{
			public QoSSubscriptionProxy(SubscriptionState subscribeState)
				: base(subscribeState)
			{ }
		}
	}
}
