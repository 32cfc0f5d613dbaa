using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Trade session segment's collection.
	/// </summary>
	[Guid("B4C242B8-5CAD-496E-9119-3718E7008ACB")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITradeSessionSegmentCollection : IList<ITradeSessionSegment>, System.Collections.IList {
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
		new ITradeSessionSegment this[int index] { get; }
	}

}
