using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("6F0B7C21-93D4-4E8A-A5B2-1C7E3D9F4B60"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteItemDictionary"), ComVisible(true)]
	[CollectionDataContract, KnownType(typeof(QuoteItemDouble)), KnownType(typeof(QuoteItemDateTime)), KnownType(typeof(QuoteItemInteger)), KnownType(typeof(QuoteItemLong)), KnownType(typeof(QuoteItemString)), KnownType(typeof(QuoteItemTimeSpan))]
	public class QuoteItemDictionary : Dictionary<string, IQuoteItem>, IQuoteItemDictionary
	{
		IEnumerator IQuoteItemDictionary.GetEnumerator()
		{
			return this.Values.GetEnumerator();
		}
	}
}
