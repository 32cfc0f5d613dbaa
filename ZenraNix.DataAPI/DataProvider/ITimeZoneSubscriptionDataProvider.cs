namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ITimeZoneSubscriptionDataProvider : ISubscriptionDataProvider<object, ITimeZoneDataLoadEventArgs>
    {
    }
}
