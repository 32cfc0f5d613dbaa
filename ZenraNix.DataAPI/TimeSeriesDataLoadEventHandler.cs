namespace ZenraNix.DataAPI
{
	/// <summary>
	/// A delegate type for hooking up Time Series data load events.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A TimeSeriesDataLoadEventArgs that contains the event data.</param>
	/// <remarks>
	/// This delegate is used by the <see cref="ITimeSeriesSubscription"></see> to provide the method signature
    /// that a Time Series data event receiver implements in order to receive Time Series
	/// data notifications when data is loaded or updated.
	/// </remarks>
	public delegate void TimeSeriesDataLoadEventHandler(object sender, ITimeSeriesDataLoadEventArgs e);
}
