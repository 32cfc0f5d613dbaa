/*
 * A quote field holding a 32-bit integer, reporting its data type as Integer and returning its
 * value boxed through GetValue.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI
{
	[Guid("449B50AC-5145-49B1-AB87-E9D14FB35115"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemInteger"), ComVisible(true)]
	[DataContract]
	public class QuoteItemInteger : QuoteItem, IQuoteItemInteger
	{
		[DataMember]
		public int Value
		{
			get;
			private set;
		}

		public override DataType Type
		{
			get
			{
				return DataType.Integer;
			}
		}

		/// <summary>
		/// True only when the value exactly equals the shared Int32 missing-value sentinel, read
		/// fresh on each call.
		/// </summary>
		public override bool IsNA
		{
			get
			{
				return NAValues.Instance.IsInt32NA(this.Value);
			}
		}

		protected internal override object GetValue()
		{
			return this.Value;
		}

		internal QuoteItemInteger(string field, int value) : base(field)
		{
			this.Value = value;
		}
	}
}
