using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// This interface holds trade session information.
	/// </summary>
	[Guid("C7F89966-DC4F-463F-B806-04C72E449742")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITradeSession {
		/// <summary>
		/// Day of week when trading phase starts.
		/// </summary>
		DayOfWeek StartDayOfWeek { get; }
		
		/// <summary>
		/// Trade session start time.
		/// </summary>
		TimeSpan StartTime	{ get; }
		
		/// <summary>
		/// Trade session start time in .Net interop form (for ADO.Net).
		/// </summary>
		ITimeSpanInterop StartTimeInterop { get; }

		/// <summary>
		/// Day of week when trading phase ends.
		/// </summary>
		DayOfWeek EndDayOfWeek { get; }

		/// <summary>
		/// Trade session end time.
		/// </summary>
		TimeSpan EndTime { get; }

		/// <summary>
		/// Trade session end time in .Net interop form (for ADO.Net)
		/// </summary>
		ITimeSpanInterop EndTimeInterop { get; }

		/// <summary>
		/// Day of week when trading sessions are held.
		/// </summary>
		DayOfWeek TradedDay	{ get; }

		/// <summary>
		/// Name of session within trading day (open, close, pre, post, etc...)
		/// </summary>
		string TradingPhase	{ get; }

	}

}
