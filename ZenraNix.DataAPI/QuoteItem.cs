using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[DataContract]
	public abstract class QuoteItem : IQuoteItem
	{
		[DataMember]
		public string Field
		{
			get;
			private set;
		}

		public abstract DataType Type
		{
			get;
		}

		public object Value
		{
			get
			{
				return this.GetValue();
			}
		}

		public virtual object ValueInterop
		{
			get
			{
				return this.GetValue();
			}
		}

		public abstract bool IsNA
		{
			get;
		}

		protected internal abstract object GetValue();

		internal QuoteItem(string field)
		{
			this.Field = field;
		}
	}
}
