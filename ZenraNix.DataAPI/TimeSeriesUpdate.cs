using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("DEF62D86-A958-4DBE-ACA4-8C5F34D571E6"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeSeriesUpdate"), ComVisible(true)]
	[DataContract]
	public class TimeSeriesUpdate : ITimeSeriesUpdate
	{
		[DataMember]
		public TimeSeriesUpdateType UpdateType
		{
			get;
			private set;
		}

		[DataMember]
		public DateTime Date
		{
			get;
			private set;
		}

		[DataMember]
		public double Open
		{
			get;
			private set;
		}

		[DataMember]
		public double High
		{
			get;
			private set;
		}

		[DataMember]
		public double Low
		{
			get;
			private set;
		}

		[DataMember]
		public double Last
		{
			get;
			private set;
		}

		[DataMember]
		public double Volume
		{
			get;
			private set;
		}

		internal TimeSeriesUpdate(TimeSeriesUpdateType updateType, DateTime date, double open, double high, double low, double last, double volume)
		{
			this.UpdateType = updateType;
			this.Date = date;
			this.Open = open;
			this.High = high;
			this.Low = low;
			this.Last = last;
			this.Volume = volume;
		}
	}
}
