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
    internal class ExchangeSubscriptionService : SubscriptionServiceBase<ITimeSeriesDataProvider, ExchangeSubscriptionTranslateDataProvider, IExchangeSubscriptionDataProvider, object, IExchangeDataLoadEventArgs>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of ExchangeSubscriptionService.
        /// </summary>
        public ExchangeSubscriptionService()
        {
        }

        #endregion
        public override ExchangeSubscriptionTranslateDataProvider CreateSubscription()
        {
            // Create the basic subscription and wrap it
            return new ExchangeSubscriptionTranslateDataProvider(this);
        }

        protected override IExchangeSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
        {
            return new ExchangeSubscriptionProxy(destinationState);
        }

        protected override IExchangeSubscriptionDataProvider CreateSubscriptionDataProvider(ITimeSeriesDataProvider dataProvider)
        {
            return dataProvider.CreateExchangeSubscription();
        }

        #region Inner Class

        internal class ExchangeSubscriptionProxy : SubscriptionProxyBase<object, IExchangeDataLoadEventArgs>, IExchangeSubscriptionDataProvider, ISubscriptionDataProvider<object, IExchangeDataLoadEventArgs>
        {
            #region Constructors

            public ExchangeSubscriptionProxy(SubscriptionState subscribeState) : base(subscribeState) { }

            #endregion
        }
        #endregion

    }
}
