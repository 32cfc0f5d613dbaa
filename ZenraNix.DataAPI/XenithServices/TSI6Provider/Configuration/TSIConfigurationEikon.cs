namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.Configuration
{
    using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;

    /// <summary>
    /// The TSI settings the desktop holds, read over the EikonBus: the TSI XML (setting node /TSI6/CONFIGURATION)
    /// and whether the out-of-process TSI reports partial data (version property ZENRANIX.TSI6.PARTIALDATA).
    /// </summary>
    internal class TSIConfigurationEikon : ITSIConfiguration
    {
        private const string TSIXmlNodePath = "/TSI6/CONFIGURATION";
        private const string PartialDataPropertyName = "ZENRANIX.TSI6.PARTIALDATA";

        /// <param name="eikonBusConsumer">The connected EikonBus consumer.</param>
        /// <param name="isOutOfProcessTSIEnabled">Whether TSI runs out of process; only then can it report partial data.</param>
        public TSIConfigurationEikon(IEikonBusConsumer eikonBusConsumer, bool isOutOfProcessTSIEnabled)
        {
            TSIXml = eikonBusConsumer.GetXmlStringValue(TSIXmlNodePath);
            EnablePartialDataNotifications = isOutOfProcessTSIEnabled
                && eikonBusConsumer.GetVersionPropertyBoolValue(PartialDataPropertyName) == true;
        }

        public string TSIXml { get; private set; }

        public bool EnablePartialDataNotifications { get; private set; }
    }
}
