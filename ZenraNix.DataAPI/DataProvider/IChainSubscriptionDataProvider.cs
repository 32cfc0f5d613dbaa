namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IChainSubscriptionDataProvider : ISubscriptionDataProvider<IChainRequest, IChainDataLoadEventArgs>
    {
    }
}
