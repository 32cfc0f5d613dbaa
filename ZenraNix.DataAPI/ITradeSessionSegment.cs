using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Holds Trade Session (market session) segment information. Segments are the product of events and consist of multiple trade sessions.
	/// </summary>
	[Guid("5F7717F3-B96E-457F-9DF4-7D74973CF0D3")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITradeSessionSegment {
		/// <summary>
		/// Valid from date.
		/// </summary>
		DateTime ValidFrom { get; }

		/// <summary>
		/// Valid to date.
		/// </summary>
		DateTime ValidTo { get; }

		/// <summary>
		/// Is special trading day that overrides the trading session.
		/// </summary>
		bool IsSpecialTrading { get; }

		/// <summary>
		/// Time zone used to for trade session time.
		/// </summary>
		string TimeZone { get; }

		/// <summary>
		/// Collection of trade sessions (market sessions).
		/// </summary>
		ITradeSessionCollection TradeSessions { get; }

		/// <summary>
		/// Trade date when special trading overrides a regular trade session segment.
		/// </summary>
		DateTime SpecialTradeDate { get; }
	}
}
