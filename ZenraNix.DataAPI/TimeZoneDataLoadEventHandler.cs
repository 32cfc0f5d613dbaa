using System;

namespace ZenraNix.DataAPI 
{
	/// <summary>
	/// A delegate type for handling time zone data load event.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="ITimeZoneDataLoadEventArgs"/> that contains the event data.</param>
	/// <remarks>
	/// This delegate is used by the <see cref="ITimeZoneSubscription"/> to provide the method signature
	/// that a subscription handler implements in order to receive notifications that data is available for
	/// time zones.  The event subscriber retrieves time zone data from the <see cref="ITimeZoneDataLoadEventArgs.TimeZone"/> property.
	/// </remarks>
	internal delegate void TimeZoneDataLoadEventHandler(object sender, ITimeZoneDataLoadEventArgs e);
}
