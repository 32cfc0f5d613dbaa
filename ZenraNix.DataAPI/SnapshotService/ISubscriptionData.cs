/*
 * Holds one request's async result and request time, a handler for the subscription's DataLoaded
 * event, and GetData to return the response.
 */
using System;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal interface ISubscriptionData<TResponse, TDataLoadEventArgs>
    {
        IAsyncResult AsyncResult { get; set; }
        DateTime RequestTime { get; set; }
        TResponse GetData();
        void subscription_DataLoaded(object sender, TDataLoadEventArgs e);
    }
}
