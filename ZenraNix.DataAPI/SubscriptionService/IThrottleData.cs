/*
 * One-method contract: MakeRequest issues this item's data request.
 */
namespace ZenraNix.DataAPI.SubscriptionService
{
    internal interface IThrottleData
    {
        void MakeRequest();
    }
}
