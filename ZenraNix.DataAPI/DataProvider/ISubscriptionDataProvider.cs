/*
 * Generic subscription back end that receives its callback through SetCallback, takes a request
 * via Subscribe and is ended with Close; State and Request expose its progress and request.
 */
namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ISubscriptionDataProvider<TRequest, TDataLoadEventArgs>
    {
        #region Method
        void Subscribe(TRequest request);
        void Close();
        #endregion Method

        #region Properties
        void SetCallback(ISubscriptionCallback<TDataLoadEventArgs> callback);
        SubscriptionState State { get; }
        TRequest Request {get;}
        #endregion Properties
    }
}
