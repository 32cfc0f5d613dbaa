namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ICurrencySubscriptionDataProvider : ISubscriptionDataProvider<object, ICurrencyDataLoadEventArgs>
    {
    }
}
