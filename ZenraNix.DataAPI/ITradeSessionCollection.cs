using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// This collection holds trade sessions (market sessions).
	/// </summary>
	[Guid("0F3FA5D0-614B-4087-A9EF-5F27931F9E59")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITradeSessionCollection : IList<ITradeSession>, System.Collections.IList {
		/// <summary>
		/// Enumerator access for .Net interop (e.g. VB.Net)
		/// </summary>
		/// <returns>IEnumerator to be used for iterating the collection</returns>
		[DispId(-4)]			// DISPID_NEWENUM
		new System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Number of elements in the collection.
		/// </summary>
		new int Count { get; }

		/// <summary>
		/// Provides access to data load items using an index.
		/// </summary>
		new ITradeSession this[int index] { get; }
	}

}
