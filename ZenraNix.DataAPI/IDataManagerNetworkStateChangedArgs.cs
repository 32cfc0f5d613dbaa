using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Event info for IDataManager's DataManagerNetworkStateChanged event.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5577E8C0-CBF4-4AFD-8E06-D50702503F13")]
    public interface IDataManagerNetworkStateChangedArgs
    {
        /// <summary>
        /// Gets the current network state.
        /// </summary>
        DataManagerNetworkState NetworkState { get; }
    }
}
