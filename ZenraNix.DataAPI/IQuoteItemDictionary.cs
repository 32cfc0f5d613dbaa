using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// IQuoteItem dictionary 
	/// </summary>
	[Guid("A7357332-AE79-4D20-882F-37A4E9C8B6E8")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteItemDictionary : IDictionary<string, IQuoteItem> {
		/// <summary>
		/// Dictionary Collection GetEnumerator (for .Net interop).
		/// </summary>
		/// <returns>IEnumerator to be used for iterating the collection</returns>
		[DispId(-4)]			// DISPID_NEWENUM
		new System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Number of Quote Items in the QuoteItem Dictionary
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Provides an access to the IQuoteItem values using an index access
		/// Example:
		/// qItemDict["MKT_TIME_OF_SALE"]
		/// </summary>
		new IQuoteItem this[string field] { get; }
	}
}
