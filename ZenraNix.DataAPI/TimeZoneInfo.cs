using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("5C3656D3-04DF-4E0D-BBBD-EA665492CE2E"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeZoneInfo"), ComVisible(true)]
	[DataContract]
	public class TimeZoneInfo : ITimeZoneInfo
	{
		[DataMember]
		public string ShortName
		{
			get;
			private set;
		}

		[DataMember]
		public string LongName
		{
			get;
			private set;
		}

		[DataMember]
		public int UtcOffset
		{
			get;
			private set;
		}

		[DataMember]
		public bool HasDaylightSavingTime
		{
			get;
			private set;
		}

		[DataMember]
		public int DaylightSavingOffset
		{
			get;
			private set;
		}

		[DataMember]
		public DateTime DaylightSavingStart
		{
			get;
			private set;
		}

		[DataMember]
		public DateTime DaylightSavingEnd
		{
			get;
			private set;
		}

		internal TimeZoneInfo(string shortName, string longName, int utcOffset, bool hasDaylightSavingTime, int daylightSavingOffset, DateTime daylightSavingStart, DateTime daylightSavingEnd)
		{
			this.ShortName = shortName;
			this.LongName = longName;
			this.UtcOffset = utcOffset;
			this.HasDaylightSavingTime = hasDaylightSavingTime;
			this.DaylightSavingOffset = daylightSavingOffset;
			this.DaylightSavingStart = daylightSavingStart;
			this.DaylightSavingEnd = daylightSavingEnd;
		}
	}
}
