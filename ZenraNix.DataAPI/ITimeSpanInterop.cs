using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// This interface should be used for getting TimeSpan values via .Net COM interop, (e.g. ADO.Net) since expresing 
	/// TimeSpant in this manner is currently not supported.
	/// </summary>
	[Guid("57656F76-64D2-45E3-B605-3825249EF722")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSpanInterop {
		/// <summary>
		/// Hours
		/// </summary>
		int Hours { get; }

		/// <summary>
		/// Minutes
		/// </summary>
		int Minutes { get; }

		/// <summary>
		/// Seconds
		/// </summary>
		int Seconds { get; }

	}
}
