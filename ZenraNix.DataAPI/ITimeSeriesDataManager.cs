using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Main window into the Data Api. Clients can use this public interface to create all required services (i.e. snapshot, historical data, subscriptions, etc...).
	/// </summary>
	[Guid("6D7E9D0D-74A5-4E54-8826-B1BCC1D7FF52")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesDataManager {
		/// <summary>
		/// Connect to ZenraNix Data Services
		/// </summary>
		/// <param name="configuration">Configuration settings for use in connecting to the time series service</param>
		void Connect(IDataAPIConfiguration configuration);

		/// <summary>
		/// Close connection to ZenraNix Data Services
		/// </summary>
		void Close();

		/// <summary>
		/// Handler to catch state changes
		/// </summary>
		event DataManagerStateChangedEventHandler StateChanged;

		/// <summary>
		/// Used to get Data Exchange status
		/// </summary>
		DataManagerState State { get; }

		/// <summary>
		/// Used to get Data Exchange exception
		/// </summary>
		IDataAccessException DataProviderException { get; }

		/// <summary>
		/// Used to get a ISnapshotService reference. This reference must be released at the end of using it.
		/// </summary>
		ISnapshotService SnapshotService { get; }

		/// <summary>
		/// Used to get ISubscriptionService reference. This reference must be released at the end of using it.
		/// </summary>
		ISubscriptionService SubscriptionService { get; }

		/// <summary>
		/// Used to process network connection status changes
		/// </summary>
		event DataManagerNetworkStateChangedEventHandler NetworkConnectivityStateChanged;

	}

}
