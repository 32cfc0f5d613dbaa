/*
 * Receiver that a subscription data provider reports to with data loads, subscription state
 * changes and data status changes.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ISubscriptionCallback<TDataLoadEventArgs>
    {
        void OnDataLoad(TDataLoadEventArgs e);
        void OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e);
        void OnDataStatusChanged(IDataStatusChangedEventArgs e);
    }
}
