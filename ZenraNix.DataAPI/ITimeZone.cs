using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {

	/// <summary>
	/// ITimeZone interface can be used by both snapshot and time series request to specify the proper time zone to use
	/// </summary>
	[Guid("A6805CE8-69D2-4FBA-951E-1746F50B4271")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeZone {
		/// <summary>
		/// Gets/Sets the type of time zone (i.e. custom, GMT, GS)
		/// </summary>
		TimeZoneType Type { get; set; }

		/// <summary>
		/// Get/Sets time zone short code
		/// </summary>
		string Code { get; set; }

		/// <summary>
		/// Clone this instance 
		/// </summary>
		/// <returns>Cloned instance.</returns>
		ITimeZone Clone();
	}
}
