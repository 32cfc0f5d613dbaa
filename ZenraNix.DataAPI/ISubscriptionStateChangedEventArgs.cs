using System;
using System.Runtime.InteropServices;


namespace ZenraNix.DataAPI {
	/// <summary>
	/// ISubscriptionStateChangedEventArgs interface defines expected behavior for subscription state change events
	/// </summary>
	[Guid("7D879CDF-E096-4745-9D46-0A4282F1ECE5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISubscriptionStateChangedEventArgs {
		/// <summary>
		/// Subscription State
		/// </summary>
		SubscriptionState State { get; }

		/// <summary>
		/// Subscription Exception 
		/// </summary>
		IDataAccessException Exception { get; }
	}
}
