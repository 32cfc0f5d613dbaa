namespace ZenraNix.DataAPI.SubscriptionService
{
    internal interface ISubscriptionService<TDataProvider>
    {
        void SetTimeSeriesDataManagerState(DataManagerState state);

        void SetDataProvider(TDataProvider dataProvider);
    }
}
