/*
 * Exposes the sentinel values that mark a missing value for each data type, and tests values
 * against them. Every property reads the current InternalNAValues singleton on each call, so
 * results follow whatever it holds. The DateTime sentinel is derived by adding the Int64 sentinel
 * as ticks to a fixed base date.
 */
using System;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.COM;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI
{
	[Guid("334368A3-96CE-46E4-B907-D98C205BA4F2"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.NAValues"), ComVisible(true)]
	public class NAValues : ObjectSafety, INAValues
	{
		/// <summary>
		/// Base date, year 100 January 1, onto which the Int64 sentinel is added as ticks.
		/// </summary>
		private DateTime _naDateTime;

		private static NAValues s_instance;

		public static NAValues Instance
		{
			get
			{
				return NAValues.s_instance;
			}
		}

		public double Double
		{
			get
			{
				return Singleton<InternalNAValues>.Current.Value.Double;
			}
		}

		public bool IsDoubleNA(double value)
		{
			return this.Double == value;
		}

		public int Int32
		{
			get
			{
				return Singleton<InternalNAValues>.Current.Value.Int32;
			}
		}

		public bool IsInt32NA(int value)
		{
			return this.Int32 == value;
		}

		public DateTime DateTime
		{
			get
			{
				return this._naDateTime.Add(new TimeSpan(Singleton<InternalNAValues>.Current.Value.Int64));
			}
		}

		public bool IsDateTimeNA(DateTime value)
		{
			DateTime dateTime = this.DateTime;
			// Besides exact equality, a sentinel at or below DateTimeRanges.MinDateTime matches
			// any value at or above that bound, and a sentinel at or above MaxDateTime matches any
			// value at or above MaxDateTime; the DateTime.MinValue case also needs the base date
			// to equal one of the lower bounds.
			return (dateTime == value || (dateTime <= DateTime.MinValue && DateTime.MinValue <= value && (this._naDateTime == DateTime.MinValue || this._naDateTime == DateTimeRanges.MinDateTime)) || (dateTime <= DateTimeRanges.MinDateTime && DateTimeRanges.MinDateTime <= value)) || (dateTime >= DateTimeRanges.MaxDateTime && DateTimeRanges.MaxDateTime <= value);
		}

		public string String
		{
			get
			{
				return Singleton<InternalNAValues>.Current.Value.String;
			}
		}

		public bool IsStringNA(string value)
		{
			return this.String == value;
		}

		public TimeSpan TimeSpan
		{
			get
			{
				return Singleton<InternalNAValues>.Current.Value.TimeSpan;
			}
		}

		public bool IsTimeSpanNA(TimeSpan value)
		{
			return this.TimeSpan == value;
		}

		public long Int64
		{
			get
			{
				return Singleton<InternalNAValues>.Current.Value.Int64;
			}
		}

		public bool IsInt64NA(long value)
		{
			return this.Int64 == value;
		}

		public NAValues()
		{
			this._naDateTime = new DateTime(100, 1, 1);
		}

		static NAValues()
		{
			NAValues.s_instance = new NAValues();
		}
	}
}
