using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SubscriptionService
{
    /// <summary>
    /// <para>Purpose: Provides subscriptions that abstract threading locking.</para>
    /// 
    /// <para type="In Detail">
    /// A wide variety of subscriptions are available.  Each are separated from each other and do not
    /// affect the other subscriptions made.  Multiple subscriptions of the same kind can also
    /// be made.
    /// </para>
    /// 
    /// <para type="Multi-threading">
    /// The subscriptions are not thread safe and therefore must be manipulated serially otherwise inconsistancy
    /// could occur.
    /// </para>
    /// </summary>
    internal class TimeZoneSubscriptionService : SubscriptionServiceBase<ITimeSeriesDataProvider, TimeZoneSubscriptionTranslateDataProvider, ITimeZoneSubscriptionDataProvider, object, ITimeZoneDataLoadEventArgs>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of TimeZoneSubscriptionService.
        /// </summary>
        public TimeZoneSubscriptionService()
        {
        }

        #endregion
        public override TimeZoneSubscriptionTranslateDataProvider CreateSubscription()
        {
            // Create the basic subscription and wrap it
            return new TimeZoneSubscriptionTranslateDataProvider(this);
        }

        protected override ITimeZoneSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
        {
            return new TimeZoneSubscriptionProxy(destinationState);
        }

        protected override ITimeZoneSubscriptionDataProvider CreateSubscriptionDataProvider(ITimeSeriesDataProvider dataProvider)
        {
            return dataProvider.CreateTimeZoneSubscription();
        }

        #region Inner Class

        internal class TimeZoneSubscriptionProxy : SubscriptionProxyBase<object, ITimeZoneDataLoadEventArgs>, ITimeZoneSubscriptionDataProvider, ISubscriptionDataProvider<object, ITimeZoneDataLoadEventArgs>
        {
            #region Constructors

            public TimeZoneSubscriptionProxy(SubscriptionState subscribeState) : base(subscribeState) { }

            #endregion
        }
        #endregion

    }
}
