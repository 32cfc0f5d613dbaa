namespace ZenraNix.DataAPI {
    /// <summary>
    /// Internal interface that defines expected behavior when responding to a time zone subscription request
    /// </summary>
    internal interface ITimeZoneDataLoadEventArgs {
		/// <summary>
		/// Collection of ITimeZones found in response to the subscription
		/// </summary>
		ITimeZoneCollection Data { get; }
	}
}
