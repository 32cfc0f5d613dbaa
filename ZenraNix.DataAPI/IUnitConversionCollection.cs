using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Collection of unit conversions corresponding to one ContractDef.UnitCollection.
	/// </summary>
	[Guid("207E0189-808C-440B-8011-CDA35346E599")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUnitConversionCollection : IList<IUnitConversion>, System.Collections.IList {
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
		/// Provides access to IUnitConversion item using an index.
		/// </summary>
		new IUnitConversion this[int index] { get; }
	}
}
