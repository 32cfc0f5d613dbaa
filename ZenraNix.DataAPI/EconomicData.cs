using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("DFCE86DC-6949-4A86-903B-28818320DC18"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.EconomicData"), ComVisible(true)]
	[DataContract, KnownType(typeof(EconomicAgencyCollection))]
	public class EconomicData : IEconomicData
	{
		[DataMember]
		public int BaseYear
		{
			get;
			private set;
		}

		[DataMember]
		public EconomicPeriodicity Period
		{
			get;
			private set;
		}

		[DataMember]
		public EconomicConsolidation Consolidation
		{
			get;
			private set;
		}

		[DataMember]
		public IEconomicAgencyCollection Agencies
		{
			get;
			private set;
		}

		internal EconomicData(int baseYear, EconomicPeriodicity period, EconomicConsolidation consolidation, IEconomicAgencyCollection agencies)
		{
			this.BaseYear = baseYear;
			this.Period = period;
			this.Consolidation = consolidation;
			this.Agencies = agencies;
		}
	}
}
