using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	[Serializable, Guid("6E2D9B47-1C3A-4F58-9D0E-7A4B2C81F593"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeSeriesRequest"), ComVisible(true)]
	[DataContract, KnownType(typeof(Interval)), KnownType(typeof(RequestRange)), KnownType(typeof(TimeZone))]
	public class TimeSeriesRequest : ObjectSafety, ITimeSeriesRequest, ICloneable
	{
		[DataMember]
		public string Feed
		{
			get;
			set;
		}

		[DataMember]
		public string Symbol
		{
			get;
			set;
		}

		[DataMember]
		public IInterval Interval
		{
			get;
			set;
		}

		[DataMember]
		public IRequestRange RequestRange
		{
			get;
			set;
		}

		[DataMember]
		public string View
		{
			get;
			set;
		}

		[DataMember]
		public ITimeZone TimeZone
		{
			get;
			set;
		}

		[DataMember]
		public bool IsSnapshot
		{
			get;
			set;
		}

		[DataMember]
		public TimeSeriesFact Facts
		{
			get;
			set;
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		public ITimeSeriesRequest Clone()
		{
			var clone = (TimeSeriesRequest)this.MemberwiseClone();
			clone.Interval = this.Interval == null ? null : this.Interval.Clone();
			clone.RequestRange = this.RequestRange == null ? null : this.RequestRange.Clone();
			clone.TimeZone = this.TimeZone == null ? null : this.TimeZone.Clone();
			return clone;
		}
	}
}
