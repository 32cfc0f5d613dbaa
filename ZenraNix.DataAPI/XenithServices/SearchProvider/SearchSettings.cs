namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    /// <summary>
    /// Being a const, this value is compiled into every use, so anything using it must be rebuilt
    /// after a change.
    /// </summary>
    internal static class SearchSettings
    {
        /// <summary>
        /// This application ID is used with CyvaVio Data Search Service.
        /// </summary>
        public const string ApplicationInfo = "APPLICATION_ID_PLACEHOLDER";
    }
}
