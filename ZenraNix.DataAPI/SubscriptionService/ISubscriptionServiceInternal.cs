/*
 * Factory for seven subscription kinds: currency, unit, exchange, time zone, option list, option
 * expiry date and QoS. Each call returns one subscription.
 */
namespace ZenraNix.DataAPI.SubscriptionService
{
    internal interface ISubscriptionServiceInternal
    {
        ICurrencySubscription CreateCurrencySubscription();
        IUnitSubscription CreateUnitSubscription();
        IExchangeSubscription CreateExchangeSubscription();
        ITimeZoneSubscription CreateTimeZoneSubscription();
        IOptionListSubscription CreateOptionListSubscription();
        IOptionExpiryDateSubscription CreateOptionExpiryDateSubscription();
        IQoSSubscription CreateQoSSubscription();
    }
}
