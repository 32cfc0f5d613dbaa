using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("9502A109-4907-4DD9-8EDE-29F0820A974A"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TradeSession"), ComVisible(true)]
	[DataContract, KnownType(typeof(TimeSpanInterop))]
	public class TradeSession : ITradeSession
	{
		[DataMember]
		public DayOfWeek StartDayOfWeek
		{
			get;
			private set;
		}

		[DataMember]
		public TimeSpan StartTime
		{
			get;
			private set;
		}

		public ITimeSpanInterop StartTimeInterop
		{
			get
			{
				return new TimeSpanInterop(this.StartTime);
			}
		}

		[DataMember]
		public DayOfWeek EndDayOfWeek
		{
			get;
			private set;
		}

		[DataMember]
		public TimeSpan EndTime
		{
			get;
			private set;
		}

		public ITimeSpanInterop EndTimeInterop
		{
			get
			{
				return new TimeSpanInterop(this.EndTime);
			}
		}

		[DataMember]
		public DayOfWeek TradedDay
		{
			get;
			private set;
		}

		[DataMember]
		public string TradingPhase
		{
			get;
			private set;
		}

		internal TradeSession(DayOfWeek startDayOfWeek, TimeSpan startTime, DayOfWeek endDayOfWeek, TimeSpan endTime, DayOfWeek tradedDay, string tradingPhase)
		{
			this.StartDayOfWeek = startDayOfWeek;
			this.StartTime = startTime;
			this.EndDayOfWeek = endDayOfWeek;
			this.EndTime = endTime;
			this.TradedDay = tradedDay;
			this.TradingPhase = tradingPhase;
		}
	}
}
