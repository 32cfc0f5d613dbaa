using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Specify how to return the data for the request
	/// </summary>
	[Guid("971B16F5-D4E3-4A69-93A5-6610DA3D263D")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRequestRange {

		/// <summary>
		/// Max points mode for bars return in a request.
		/// </summary>
		MaxPointsType MaxPointsMode { get; set; }

		/// <summary>
		/// Start Time. Set the time span by combining start and end times.
		/// If set to null, server will use server default.
		/// Set either start or end time to null, to request to retrieve much as possible prior or about the specifed time.
		/// </summary>
		IRequestDateTime StartTime { get; set; }

		/// <summary>
		/// End time. Set the time span by combining start and end times.
		/// If set to null, server will use server default.
		/// Set either start or end time to null, to request to retrieve much as possible prior or about the specifed time.
		/// </summary>
		IRequestDateTime EndTime { get; set; }

		/// <summary>
		/// Maximum range of points.
		/// </summary>
		int MaxPoints { get; set; }

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>Cloned instance.</returns>
		IRequestRange Clone();
	}
}
