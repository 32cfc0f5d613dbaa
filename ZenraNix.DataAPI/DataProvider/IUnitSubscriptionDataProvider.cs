namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IUnitSubscriptionDataProvider : ISubscriptionDataProvider<object, IUnitDataLoadEventArgs>
    {
    }
}
