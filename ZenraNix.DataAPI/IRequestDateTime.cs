using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	///  Defines any time type (e.g. abstime, curdata, etc.: '23:59:59', 'cydata', 'pwdata', etc.)
	/// </summary>
	[Guid("3F9FC796-D984-4BF0-9957-8AE0CDDD3AC4")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRequestDateTime {

		/// <summary>
		/// Is date portion of the value valid? Used by time series request to determine
		/// a request for snapshot data or EOD data.
		/// </summary>
		bool IsDateValid { get; set; }

		/// <summary>
		/// Is time portion of the value valid? Used by time series request to determine
		/// a request for snapshot data or EOD data.
		/// </summary>
		bool IsTimeValid { get; set; }
	
		/// <summary>
		/// Date and Time of this request. Setting or getting has no effect if IsDateValid or
		/// IsTimeValid are set to false.
		/// </summary>
		DateTime Value { get; set; }

		/// <summary>
		/// Time zone.
		/// </summary>
		ITimeZone TimeZone { get; set; }

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>Cloned instance.</returns>
		IRequestDateTime Clone();
	}

 
}
