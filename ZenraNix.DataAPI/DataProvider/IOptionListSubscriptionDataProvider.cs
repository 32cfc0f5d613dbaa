namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IOptionListSubscriptionDataProvider : ISubscriptionDataProvider<IOptionListRequest, IOptionListDataLoadEventArgs>
    {
    }
}
