using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// Data Manager Events. These events are supported by the CLR interop.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("1E371B60-D4BE-4448-B5B0-91B0B8B8366C")]
    [ComVisible(true)]
    public interface ITimeSeriesDataManagerEvents {
		/// <summary>
		/// DataStatus changed event
		/// </summary>
		[PreserveSig]
		[DispId(0x00000001)]
		void StateChanged([In]Object sender, [In]IDataManagerStateChangedArgs e);

		/// <summary>
		/// Data network status changed.
		/// </summary>
		void NetworkConnectivityStateChanged([In]Object sender, [In]IDataManagerNetworkStateChangedArgs e);
	}
}
