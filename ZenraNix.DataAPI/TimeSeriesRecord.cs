using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// One point of a time series: its date and values; a value not given is the NA value.
	/// </summary>
	[ComVisible(false)]
	public struct TimeSeriesRecord
	{
		public DateTime Date;
		public double Open;
		public double High;
		public double Low;
		public double Last;
		public double Volume;

		/// <summary>
		/// Sets the date and all values to the NA values.
		/// </summary>
		public void Reset()
		{
			this.Date = NAValues.Instance.DateTime;
			this.Open = this.High = this.Low = this.Last = this.Volume = NAValues.Instance.Double;
		}
	}
}
