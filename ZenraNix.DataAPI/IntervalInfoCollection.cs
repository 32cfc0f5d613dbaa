using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("F382FD40-66C4-463F-ADD0-216D2E808CA5"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.IntervalInfoCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(IntervalInfo))]
	public class IntervalInfoCollection : ReadOnlyCollection<IIntervalInfo>, IIntervalInfoCollection
	{
		internal IntervalInfoCollection(IIntervalInfo[] items) : base(items)
		{
		}
	}
}
