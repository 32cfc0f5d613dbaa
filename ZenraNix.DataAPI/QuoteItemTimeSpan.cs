/*
 * A quote field holding a time span, reporting its data type as TimeSpan and returning the span
 * boxed through GetValue.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI
{
	[Guid("715A5E7F-4F36-40A3-889F-BA68FC46A416"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemTimeSpan"), ComVisible(true)]
	[DataContract]
	public class QuoteItemTimeSpan : QuoteItem, IQuoteItemTimeSpan
	{
		[DataMember]
		public TimeSpan Value
		{
			get;
			private set;
		}

		public override DataType Type
		{
			get
			{
				return DataType.TimeSpan;
			}
		}

		/// <summary>
		/// COM callers get the span as a double number of days; for example 36 hours gives 1.5.
		/// </summary>
		public override object ValueInterop
		{
			get
			{
				return this.Value.TotalDays;
			}
		}

		/// <summary>
		/// Missing only when the span equals the TimeSpan sentinel exactly.
		/// </summary>
		public override bool IsNA
		{
			get
			{
				return NAValues.Instance.IsTimeSpanNA(this.Value);
			}
		}

		protected internal override object GetValue()
		{
			return this.Value;
		}

		internal QuoteItemTimeSpan(string field, TimeSpan value) : base(field)
		{
			this.Value = value;
		}
	}
}
