using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {

	/// <summary>
	/// IQuoteResponse interface
	/// </summary>
	[Guid("D1F44622-FCDB-4DF8-9958-1D48920F10C2")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQuoteResponse {

		/// <summary>
		/// Quote Item
		/// </summary>
		IQuoteItemDictionary QuoteItems { get; }

		/// <summary>
		/// Checks if the quote response represents the image
		/// </summary>
		bool IsImage { get; }
    }
}
