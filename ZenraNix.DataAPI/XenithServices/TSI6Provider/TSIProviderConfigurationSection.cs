/*
 * Maps the TSIProviderSettings attributes: two flags that default to false, a required
 * Configuration name, and an optional TSIConfigurations collection. TSIProviderConfiguration picks
 * from that collection the entry whose name equals Configuration.
 */
using System.Configuration;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TSIProviderConfigurationSection : ConfigurationSection
    {
        public TSIProviderConfigurationSection()
        { }

        [ConfigurationProperty("Timings", DefaultValue = false)]
        public bool EnableTimings
        {
            get { return ((bool)this["Timings"]); }
        }

        [ConfigurationProperty("EnablePartialDataNotifications", DefaultValue = false)]
        public bool EnablePartialDataNotifications
        {
            get { return ((bool)this["EnablePartialDataNotifications"]); }
        }

        /// <summary>
        /// Required, so a section without this attribute fails to load.
        /// </summary>
        [ConfigurationProperty("Configuration", IsRequired = true)]
        public string Configuration
        {
            get { return ((string)this["Configuration"]); }
        }

        [ConfigurationProperty("TSIConfigurations", IsRequired = false)]
        public TSIConfigurationElementCollection TSIConfigurations
        {
            get
            {
                return (TSIConfigurationElementCollection)this["TSIConfigurations"];
            }
        }
    }
}
