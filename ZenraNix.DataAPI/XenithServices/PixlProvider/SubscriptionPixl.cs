using System;
using ZenraNix.DataAPI.XenithServices.SearchProvider;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    /// <summary>
    /// The base of the PIXL subscriptions: the state, status, data and logger context of <see cref="SubscriptionBase{TRequest, TDataLoadEventArgs}"/>;
    /// the request goes to PIXL once the subscription is Requesting, and its answers come on the PIXL client's thread.
    /// </summary>
    abstract class SubscriptionPixl<TRequest, TDataLoadEventArgs> : SubscriptionBase<TRequest, TDataLoadEventArgs>
    {
        protected sealed override void MakeRequest(TRequest request)
        {
            SetState(SubscriptionState.Requesting);
            MakePixlRequest(request);
        }

        protected abstract void MakePixlRequest(TRequest request);

        /// <summary>
        /// Sets the error state with the exception, as a <see cref="DataAccessException"/> when it is not one.
        /// </summary>
        protected void SetState(Exception ex)
        {
            base.SetState(ex as DataAccessException ?? new DataAccessException(ex.Message, ex, DataAccessErrorType.UnexpectedError, ex.Message));
        }
    }
}
