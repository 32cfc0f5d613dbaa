namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IQoSSubscriptionDataProvider : ISubscriptionDataProvider<IQoSRequest, IQoSDataLoadEventArgs>
    {
    }
}
