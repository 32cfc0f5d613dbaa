using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Defines a user view of the data linked to a specific display unit. Users can download a market data,
	/// modify or create new views prior to its launch.
	/// </summary>
	[Guid("868D8963-B2A0-4F93-B977-0AF8776B0468")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IView {

		/// <summary>
		/// View Tag (Short name).
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Long name of the view.
		/// </summary>
		string LongDescription { get; }

		/// <summary>
		/// Desciption of the view.
		/// </summary>
		string ShortDescription { get; }

		/// <summary>
		/// Default flag.
		/// </summary>
		bool IsDefault { get; }

		/// <summary>
		/// DefaultPrice flag.
		/// </summary>
		bool IsDefaultPrice { get; }

		/// <summary>
		/// DefaultYield flag.
		/// </summary>
		bool IsDefaultYield { get; }

		/// <summary>
		/// DisplayUnit corresponding to this view.
		/// </summary>
		IDisplayUnit DisplayUnit { get; }

		/// <summary>
		/// Return time series intervals saved by the user. You can use static intervals, but there is
		/// no guarantee they will be within sync with the remote service. Please use only IIntervalInfo.Intervals from IView interface.
		/// </summary>
		IIntervalInfoCollection Intervals { get; }
	}
}
