/*
 * Result of a quote request: a dictionary of quote items and an IsImage flag, both fixed at
 * construction and serialized by data contract with QuoteItemDictionary as a known type.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("251977A9-49A7-4FA9-8C6C-61E7F4E8F13C"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteResponse"), ComVisible(true)]
	[DataContract, KnownType(typeof(QuoteItemDictionary))]
	public class QuoteResponse : IQuoteResponse
	{
		[DataMember]
		public IQuoteItemDictionary QuoteItems
		{
			get;
			private set;
		}

		[DataMember]
		public bool IsImage
		{
			get;
			private set;
		}

		internal QuoteResponse(IQuoteItemDictionary quoteItems, bool isImage)
		{
			this.QuoteItems = quoteItems;
			this.IsImage = isImage;
		}
	}
}
