using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Specifies general time series request where the response is modifiable (i.e. : historical data)
	/// </summary>
	/// <seealso cref="IQuoteRequest"/>
	[Guid("946BF817-3400-4CE7-9305-821551BBD7C7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesRequest {

		/// <summary>
		/// Feed used to deliver the data. Use Server's default if feed is not specified.
		/// Feeds can be obtained via IFeedSubscription.
		/// </summary>
		string Feed { get; set; }

		/// <summary>
		/// Symbol is the instrument's internal contract code.
		/// </summary>
		string Symbol { get; set; }

		/// <summary>
		/// Specifies the requested time interval for a given time series instance.
		/// </summary>
		IInterval Interval { get; set; }

		/// <summary>
		/// Specify how to return the data for the request.
		/// </summary>
		IRequestRange RequestRange { get; set; }

		/// <summary>
		/// View contains symbology, price adjustments and session filter.
		/// </summary>
		string View { get; set; }

		/// <summary>
		/// TimeZone for the timestamps of a time series.
		/// </summary>
		ITimeZone TimeZone { get; set; }

		/// <summary>
		/// Indicates whether the request is for a snapshot. Typically, day and above bars have snapshot data.
		/// </summary>
		bool IsSnapshot { get; set; }

		/// <summary>
		/// Determines what fact fields are required in each time series chunk.
		/// </summary>
		TimeSeriesFact Facts { get; set; }

        /// <summary>
        /// Clone a time series request
        /// </summary>
        /// <returns></returns>
		ITimeSeriesRequest Clone();
	}


}
