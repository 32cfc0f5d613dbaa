using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("1134FF21-6DEE-4D52-B283-9B50FBF5DCF2"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.Holiday"), ComVisible(true)]
	[DataContract]
	public class Holiday : IHoliday
	{
		[DataMember]
		public DateTime Start
		{
			get;
			private set;
		}

		[DataMember]
		public DateTime End
		{
			get;
			private set;
		}

		[DataMember]
		public bool IsFullDay
		{
			get;
			private set;
		}

		internal Holiday(DateTime start, DateTime end, bool isFullDay)
		{
			this.Start = start;
			this.End = end;
			this.IsFullDay = isFullDay;
		}
	}
}
