using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Type of instrument requested
	/// </summary>
	[Guid("DE91E48E-FD8B-4202-9E95-F859911E0C03")]
    [ComVisible(true)]
    [DataContract]
    public enum InstrumentType {
		/// <summary>
		/// Cash instrument type
		/// </summary>
		[EnumMember] Cash = 0,

		/// <summary>
		/// Cash option instrument type
		/// </summary>
		[EnumMember] CashOption = 1,

		/// <summary>
		/// Market Index  instrument type
		/// </summary>
		[EnumMember] MarketIndex = 2,

		/// <summary>
		/// SpreadData  instrument type
		/// </summary>
		[EnumMember] SpreadData = 3,

		/// <summary>
		/// Futures instrument type
		/// </summary>
		[EnumMember] Futures = 4,

		/// <summary>
		/// Futures Option instrument type
		/// </summary>
		[EnumMember] FuturesOption = 5,

		/// <summary>
		/// Market Statistics instrument type
		/// </summary>
		[EnumMember] MarketStatistics = 6,

		/// <summary>
		/// Fund instrument type
		/// </summary>
		[EnumMember] Fund = 7,

		/// <summary>
		/// No instrument type
		/// </summary>
		[EnumMember] None = 8,

		/// <summary>
		/// Unknown instrument type
		/// </summary>
		[EnumMember] Unknown = 9
	}
}
