namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.Configuration
{
    /// <summary>
    /// Defines the TSI application settings.
    /// </summary>
    public interface ITSIConfiguration
    {
        /// <summary>
        /// Gets the server list xml.
        /// </summary>
        string TSIXml { get; }

        /// <summary>
        /// Read-only here, so callers cannot change this setting through the interface.
        /// </summary>
        bool  EnablePartialDataNotifications { get; }
    }
}
