/*
 * Wraps a settable data provider subscription and has a Close method.
 */
namespace ZenraNix.DataAPI.SubscriptionService
{
    internal interface ISubscriptionTranslateDataProviderBase<TSubscriptionDataProvider>
    {
        void Close();
        TSubscriptionDataProvider DataProviderSubscription { get; set; }
    }
}
