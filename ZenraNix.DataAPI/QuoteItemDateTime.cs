using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("B1D61033-D6EB-4E07-A8DA-0439B7D865B2"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemDateTime"), ComVisible(true)]
	[DataContract]
	public class QuoteItemDateTime : QuoteItem, IQuoteItemDateTime
	{
		[DataMember]
		public DateTime Value
		{
			get;
			private set;
		}

		public override DataType Type
		{
			get
			{
				return DataType.DateTime;
			}
		}

		public override bool IsNA
		{
			get
			{
				return NAValues.Instance.IsDateTimeNA(this.Value);
			}
		}

		protected internal override object GetValue()
		{
			return this.Value;
		}

		internal QuoteItemDateTime(string field, DateTime value) : base(field)
		{
			this.Value = value;
		}
	}
}
