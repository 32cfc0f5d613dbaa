using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("262FF459-E42C-464C-88ED-9F35ABF02858"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.IntervalInfo"), ComVisible(true)]
	[DataContract, KnownType(typeof(Interval))]
	public class IntervalInfo : IIntervalInfo
	{
		[DataMember]
		public IInterval Interval
		{
			get;
			private set;
		}

		[DataMember]
		public bool AllMultiples
		{
			get;
			private set;
		}

		[DataMember]
		public IFactInfoCollection Facts
		{
			get;
			private set;
		}

		internal IntervalInfo(IInterval interval, bool allMultiples, IFactInfoCollection facts)
		{
			this.Interval = interval;
			this.AllMultiples = allMultiples;
			this.Facts = facts;
		}
	}
}
