/*
 * Supplies the option-expiry-date parts for the generic SubscriptionServiceBase.
 * CreateSubscription returns a translate data provider bound to this service.
 * CreateSubscriptionProxy builds a proxy from a SubscriptionState. CreateSubscriptionDataProvider
 * asks an ISearchProvider for its own option expiry date subscription. The base class decides when
 * each factory method is called.
 */
using ZenraNix.DataAPI;
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.SubscriptionService
{
    internal class OptionExpiryDateSubscriptionService : SubscriptionServiceBase<ISearchProvider, OptionExpiryDateSubscriptionTranslateDataProvider, IOptionExpiryDateSubscriptionDataProvider, IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>
    {
        public override OptionExpiryDateSubscriptionTranslateDataProvider CreateSubscription()
        {
            // Every call returns a new provider that holds this service, so none are shared
            // between callers.
            return new OptionExpiryDateSubscriptionTranslateDataProvider(this); 
        }
        protected override IOptionExpiryDateSubscriptionDataProvider CreateSubscriptionProxy(SubscriptionState destinationState)
        {
            // The given state goes to the proxy's base constructor without changes.
            return new OptionExpiryDateSubscriptionProxy(destinationState);
        }
        protected override IOptionExpiryDateSubscriptionDataProvider CreateSubscriptionDataProvider(ISearchProvider dataProvider)
        {
            // Hands creation to the search provider, so this service never builds the concrete
            // data provider itself.
            return dataProvider.CreateOptionExpiryDateSubscription();
        }

        /// <summary>
        /// Adds nothing beyond its base apart from the constructor; it exists so that
        /// SubscriptionProxyBase can be used where an IOptionExpiryDateSubscriptionDataProvider is
        /// required.
        /// </summary>
        internal class OptionExpiryDateSubscriptionProxy : SubscriptionProxyBase<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>, IOptionExpiryDateSubscriptionDataProvider, ISubscriptionDataProvider<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>
        {
            public OptionExpiryDateSubscriptionProxy(SubscriptionState subscribeState)
                : base(subscribeState)
            { }
        }
    }
}
