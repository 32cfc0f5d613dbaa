using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent the state change args for the DataManager State.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C95647A0-260C-4C65-B291-38DFF1396371")]
    public interface IDataManagerStateChangedArgs
    {
        /// <summary>
        /// Gets the DataManagerState.
        /// </summary>
        DataManagerState State { get; }

        /// <summary>
        /// Gets the IDataAccessException.
        /// </summary>
        IDataAccessException Exception { get; }
    }
}
