using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// A collection of IViews (e.g. IView).
	/// </summary>
	[Guid("4EA8F638-5F5F-4559-B44D-82705AB586CF")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IViewCollection : IList<IView>, System.Collections.IList {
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
		/// Access to IView using an index.
		/// </summary>
		new IView this[int index] { get; }

	}
}
