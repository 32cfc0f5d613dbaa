using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("3C46378B-7BE9-424C-9730-3083A377FBBB"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeSpanInterop"), ComVisible(true)]
	[DataContract]
	public class TimeSpanInterop : ITimeSpanInterop
	{
		[DataMember]
		public int Hours
		{
			get;
			private set;
		}

		[DataMember]
		public int Minutes
		{
			get;
			private set;
		}

		[DataMember]
		public int Seconds
		{
			get;
			private set;
		}

		internal TimeSpanInterop(TimeSpan timeSpan)
		{
			this.Hours = timeSpan.Hours;
			this.Minutes = timeSpan.Minutes;
			this.Seconds = timeSpan.Seconds;
		}
	}
}
