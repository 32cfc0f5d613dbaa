namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IOptionExpiryDateSubscriptionDataProvider : ISubscriptionDataProvider<IOptionExpiryDateRequest, IOptionExpiryDateDataLoadEventArgs>
    {
    }
}
