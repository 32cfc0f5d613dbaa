using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Arguments for ChainDataLoadEvent.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("4C15E023-DA62-4DCF-80FB-EDF571B1ADB9")]
    public interface IChainDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data loaded
        /// </summary>
        IChainItem Data { get; }

        /// <summary>
        /// Gets the update type.
        /// </summary>
        ChainUpdateType UpdateType { get; }
    }
}
