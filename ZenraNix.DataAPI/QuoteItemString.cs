/*
 * A quote field holding a string, reporting its data type as String and returning the string
 * itself through GetValue.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI
{
	[Guid("1FC4F11C-D437-4FD4-B40A-52B14CCFC1CA"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemString"), ComVisible(true)]
	[DataContract]
	public class QuoteItemString : QuoteItem, IQuoteItemString
	{
		[DataMember]
		public string Value
		{
			get;
			private set;
		}

		public override DataType Type
		{
			get
			{
				return DataType.String;
			}
		}

		/// <summary>
		/// Uses string equality, so a null Value counts as missing only if the shared string
		/// sentinel is null too.
		/// </summary>
		public override bool IsNA
		{
			get
			{
				return NAValues.Instance.IsStringNA(this.Value);
			}
		}

		protected internal override object GetValue()
		{
			return this.Value;
		}

		internal QuoteItemString(string field, string value) : base(field)
		{
			this.Value = value;
		}
	}
}
