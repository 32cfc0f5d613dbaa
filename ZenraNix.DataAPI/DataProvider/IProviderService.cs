namespace ZenraNix.DataAPI.DataProvider
{
    /// <summary>
    /// Marks a service of a provider plug-in.
    /// </summary>
    internal interface IProviderService
    {
    }
}
