using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Time zone collection
	/// </summary>
	[Guid("6A376565-3559-479B-9445-5AD40ED785E4")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeZoneCollection : IList<ITimeZoneInfo>, System.Collections.IList {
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
		/// Provides access to time zone info using an index.
		/// </summary>
		new ITimeZoneInfo this[int index] { get; }
	}

}
