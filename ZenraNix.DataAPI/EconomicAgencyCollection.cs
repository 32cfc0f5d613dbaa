using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("AF67861B-0012-43BC-87E6-6DABC1DC141B"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.EconomicAgencyCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(EconomicAgency))]
	public class EconomicAgencyCollection : ReadOnlyCollection<IEconomicAgency>, IEconomicAgencyCollection
	{
		internal EconomicAgencyCollection(IEconomicAgency[] items) : base(items)
		{
		}
	}
}
