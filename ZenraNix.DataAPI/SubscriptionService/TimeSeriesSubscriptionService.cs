/*
 * Supplies the three time-series objects that SubscriptionServiceBase asks for: the translating
 * subscription, the proxy handed to callers, and the subscription created by the data provider.
 * The nested proxy adds no members of its own; it only implements
 * ITimeSeriesSubscriptionDataProvider and passes its starting state to SubscriptionProxyBase.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class TimeSeriesSubscriptionService : SubscriptionServiceBase<ITimeSeriesDataProvider, TimeSeriesSubscriptionTranslateDataProvider, ITimeSeriesSubscriptionDataProvider, ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>
    {
        /// <summary>
        /// Creates the subscription (called by the subscribe method)
        /// </summary>
        public override TimeSeriesSubscriptionTranslateDataProvider CreateSubscription()
        {
            // Passing this gives each new subscription a reference back to the service that
            // created it.
            return new TimeSeriesSubscriptionTranslateDataProvider(this);
        }

        /// <summary>
        /// Creates a subscription object to return to the user
        /// </summary>
        protected override ITimeSeriesSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
        {
            return new TimeSeriesSubscriptionProxy(destinationState);
        }

        /// <summary>
        /// Creates the subscription data provider
        /// </summary>
        protected override ITimeSeriesSubscriptionDataProvider CreateSubscriptionDataProvider(ITimeSeriesDataProvider dataProvider)
        {
            // The data provider chooses the concrete subscription it returns.
            return dataProvider.CreateTimeSeriesSubscription();
        }

        internal class TimeSeriesSubscriptionProxy : SubscriptionProxyBase<ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>,
                                                   ITimeSeriesSubscriptionDataProvider
        {
            /// <summary>
            /// The constructor only forwards subscribeState; all the proxy's behaviour comes from
            /// SubscriptionProxyBase.
            /// </summary>
            public TimeSeriesSubscriptionProxy(SubscriptionState subscribeState) : base(subscribeState)
            {
            }
        }
    }
}
