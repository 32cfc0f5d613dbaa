/*
 * Receives the data manager state and the data provider to use.
 */
namespace ZenraNix.DataAPI.SubscriptionService
{
    internal interface ISubscriptionService<TDataProvider>
    {
        void SetDataManagerState(DataManagerState state);

        void SetDataProvider(TDataProvider dataProvider);
    }
}
