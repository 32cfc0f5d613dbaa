namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ITimeSeriesSubscriptionDataProvider : ISubscriptionDataProvider<ITimeSeriesRequest, ITimeSeriesDataLoadEventArgs>
    {
    }
}
