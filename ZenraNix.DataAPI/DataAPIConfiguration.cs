using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// The configuration a client hands to <see cref="ITimeSeriesDataManager.Connect"/>.
	/// </summary>
	[Guid("8D3F6A21-4C5B-4E7A-B1D9-2E6F7A8B9C04"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.DataAPIConfiguration"), ComVisible(true)]
	public class DataAPIConfiguration : IDataAPIConfiguration, IDataAPIConfigurationInternal
	{
		public int ChunkSize
		{
			get;
			set;
		}

		public string ApplicationId
		{
			get;
			set;
		}

		public int SnapshotTimeout
		{
			get;
			set;
		}

		public bool EnableUpdatesOnDelayedSymbols
		{
			get;
			set;
		}

		public LegacyConfiguration LegacyConfiguration
		{
			get;
			set;
		}

		public DataAPIConfiguration()
		{
			this.ChunkSize = 1000;
			this.SnapshotTimeout = 30000;
			this.LegacyConfiguration = new LegacyConfiguration();
		}
	}
}
