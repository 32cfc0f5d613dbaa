/*
 * Owner told when a subscription is requested or closed; SyncRoot exposes its lock object.
 */
namespace ZenraNix.DataAPI.SubscriptionService
{
    internal interface ISubscriptionParent<TSubscription>
    {
        void OnSubscriptionClosed(TSubscription subscription);
        void OnSubscriptionRequested(TSubscription subscription);
        object SyncRoot { get; }
    }
}
