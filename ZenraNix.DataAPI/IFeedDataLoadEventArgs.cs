using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents event arguments for feed data load event.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("ECAF828C-EA4D-4AD6-9990-5C51ED208B3B")]
    public interface IFeedDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data which has been loaded.
        /// </summary>
        IFeedCollection Data { get; }
    }
}
