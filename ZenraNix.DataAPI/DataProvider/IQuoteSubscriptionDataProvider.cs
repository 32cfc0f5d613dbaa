namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IQuoteSubscriptionDataProvider : ISubscriptionDataProvider<IQuoteRequest, IQuoteDataLoadEventArgs>
    {
    }
}
