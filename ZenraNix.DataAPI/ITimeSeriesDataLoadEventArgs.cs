using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Data chunk for a time series request.
	/// </summary>
	[Guid("3F5359AB-FF0E-4FB8-8BB2-54276BB91877")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesDataLoadEventArgs {
		/// <summary>
		/// Gets the type of event that is causing the data load.
		/// </summary>
		TimeSeriesDataLoadEventType EventType { get; }

		/// <summary>
		/// The target time series chunk when not live streaming, all data with EventType = LiveStreaming is contained in Updates.
		/// </summary>
		ITimeSeriesChunk Data { get; }

		/// <summary>
		/// The target time series updates when live streaming EventType = LiveStreaming.
		/// </summary>
		ITimeSeriesUpdateCollection Updates { get; }
	}
}
