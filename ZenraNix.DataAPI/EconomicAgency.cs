using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("6E44C86F-A161-4FB9-BA92-2DA4783C93D7"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.EconomicAgency"), ComVisible(true)]
	[DataContract]
	public class EconomicAgency : IEconomicAgency
	{
		[DataMember]
		public bool IsPreliminary
		{
			get;
			private set;
		}

		[DataMember]
		public int PreliminaryId
		{
			get;
			private set;
		}

		[DataMember]
		public string Name
		{
			get;
			private set;
		}

		internal EconomicAgency(bool isPreliminary, int preliminaryId, string name)
		{
			this.IsPreliminary = isPreliminary;
			this.PreliminaryId = preliminaryId;
			this.Name = name;
		}
	}
}
