using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// ITimeSeriesUpdate interface that implements expected behavior of a time series update
	/// </summary>
	[Guid("EC65AF8F-BF22-4019-8684-8BDF4AEB4888")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesUpdate {
		/// <summary>
		/// Point or Point Series update
		/// </summary>
		TimeSeriesUpdateType UpdateType { get; }

		/// <summary>
		/// Date Time
		/// </summary>
		DateTime Date { get; }

		/// <summary>
		/// Open
		/// </summary>
		double Open { get; }

		/// <summary>
		/// High 
		/// </summary>
		double High { get; }

		/// <summary>
		/// Low
		/// </summary>
		double Low { get; }

		/// <summary>
		/// Last
		/// </summary>
		double Last { get; }

		/// <summary>
		/// Volume
		/// </summary>
		double Volume { get; }

	}
}
