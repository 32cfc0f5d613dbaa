/*
 * A quote field holding a 64-bit integer, reporting its data type as Long and returning its value
 * boxed through GetValue.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI
{
	[Guid("5BC1D038-CF9B-4764-B114-A739F4443A86"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemLong"), ComVisible(true)]
	[DataContract]
	public class QuoteItemLong : QuoteItem, IQuoteItemLong
	{
		[DataMember]
		public long Value
		{
			get;
			private set;
		}

		public override DataType Type
		{
			get
			{
				return DataType.Long;
			}
		}

		/// <summary>
		/// Compared against the Int64 sentinel, the same one that, added as ticks, sets the
		/// DateTime sentinel.
		/// </summary>
		public override bool IsNA
		{
			get
			{
				return NAValues.Instance.IsInt64NA(this.Value);
			}
		}

		protected internal override object GetValue()
		{
			return this.Value;
		}

		internal QuoteItemLong(string field, long value) : base(field)
		{
			this.Value = value;
		}
	}
}
