using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// The configuration a client hands to <see cref="ITimeSeriesDataManager.Connect"/>.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8D3F6A21-4C5B-4E7A-B1D9-2E6F7A8B9C04")]
    [ProgId("ZenraNixDataAPI.DataAPIConfiguration")]
    public class DataAPIConfiguration : IDataAPIConfiguration, IDataAPIConfigurationInternal
    {
        public DataAPIConfiguration()
        {
            ChunkSize = 1000;
            SnapshotTimeout = 30000;
            LegacyConfiguration = new LegacyConfiguration();
        }

        public int ChunkSize { get; set; }

        public string ApplicationId { get; set; }

        public int SnapshotTimeout { get; set; }

        public bool EnableUpdatesOnDelayedSymbols { get; set; }

        public LegacyConfiguration LegacyConfiguration { get; set; }
    }
}
