namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IInstrumentSubscriptionDataProvider : ISubscriptionDataProvider<IInstrumentRequest, IInstrumentDataLoadEventArgs>
    {
    }
}
