namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IFeedSubscriptionDataProvider : ISubscriptionDataProvider<object, IFeedDataLoadEventArgs>
    {
    }
}
