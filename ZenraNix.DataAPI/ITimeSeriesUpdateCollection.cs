using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Iterator for ITimeSeriesUpdate enumerator.
	/// </summary>
	[Guid("EC1B7746-2E40-43A1-A57B-D64CFF1CD354")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesUpdateCollection : IEnumerable<ITimeSeriesUpdate> {
		/// <summary>
		/// Time series update GetEnumerator method (for .Net interop).
		/// </summary>
		/// <returns></returns>
		[DispId(-4)] // DISPID_NEWENUM
		new System.Collections.IEnumerator GetEnumerator	();

		/// <summary>
		/// Number of items in the collection.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Get item from collection
		/// </summary>
		ITimeSeriesUpdate this[int index] { get; }
	}
}
