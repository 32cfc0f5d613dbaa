/*
 * Holds the async result and request time shared by every snapshot SubscriptionData class, so one
 * object carries both the request's timing and its loaded data.
 */
using System;


namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SubscriptionDataBase
    {
        private IAsyncResult _asyncResult;
        private DateTime _requestTime;

        public IAsyncResult AsyncResult
        {
            get { return _asyncResult; }
            set { _asyncResult = value; }
        }

        public DateTime RequestTime
        {
            get { return _requestTime; }
            set { _requestTime = value; }
        }
    }
}
