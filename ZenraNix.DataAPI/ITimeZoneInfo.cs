using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// Contains time zone information.
	/// </summary>
	[Guid("8BA0A782-C66C-4D56-BF65-3616C7C34AA9")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeZoneInfo {
		/// <summary>
		/// Short code for the time zone (i.e. ET for Eastern Time.
		/// </summary>
		string ShortName { get; }

		/// <summary>
		/// Long name for the time zone.
		/// </summary>
		string LongName { get; }

		/// <summary>
		/// UTC offset.
		/// </summary>
		int UtcOffset { get; }

		/// <summary>
		/// Time zone has daylight saving ?
		/// </summary>
		bool HasDaylightSavingTime { get; }

		/// <summary>
		/// Daylight saving offset (if any).
		/// </summary>
		int DaylightSavingOffset { get; }

		/// <summary>
		/// Daylight saving start date.
		/// </summary>
		DateTime DaylightSavingStart { get; }

		/// <summary>
		/// Daylight saving end date.
		/// </summary>
		DateTime DaylightSavingEnd { get; }
	}
}
