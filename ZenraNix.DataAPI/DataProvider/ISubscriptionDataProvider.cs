namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ISubscriptionDataProvider<TReqeust, TDataLoadEventArgs>
    {
        #region Method
        void Subscribe(TReqeust request);
        void Close();
        #endregion Method

        #region Properties
        void SetCallback(ISubscriptionCallback<TDataLoadEventArgs> callback);
        SubscriptionState State { get; }
        TReqeust Request {get;}
        #endregion Properties
    }
}
