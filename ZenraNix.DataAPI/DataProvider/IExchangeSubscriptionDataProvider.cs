namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IExchangeSubscriptionDataProvider : ISubscriptionDataProvider<object, IExchangeDataLoadEventArgs>
    {
    }
}
