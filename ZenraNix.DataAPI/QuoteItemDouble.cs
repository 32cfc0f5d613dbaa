using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("368B0F9D-F28F-4B17-ADA7-00271791A088"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemDouble"), ComVisible(true)]
	[DataContract]
	public class QuoteItemDouble : QuoteItem, IQuoteItemDouble
	{
		[DataMember]
		public double Value
		{
			get;
			private set;
		}

		public override DataType Type
		{
			get
			{
				return DataType.Double;
			}
		}

		public override bool IsNA
		{
			get
			{
				return NAValues.Instance.IsDoubleNA(this.Value);
			}
		}

		protected internal override object GetValue()
		{
			return this.Value;
		}

		internal QuoteItemDouble(string field, double value) : base(field)
		{
			this.Value = value;
		}
	}
}
