using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Enumeration of status of the data
    /// </summary>
    [Guid("D233E2BA-09ED-4E50-9F17-D2F036D6BA2A")]
    [ComVisible(true)]
    public enum DataStatus
    {
        /// <summary>
        /// Live Data
        /// </summary>
        Live,
        
        /// <summary>
        /// Stale data. The user should wait for the status to change back to Live or Reload Needed.
        /// </summary>
        Stale,
        
        /// <summary>
        /// Closed data.
        /// </summary>
        Closed,
        
        /// <summary>
        /// Reload data.
        /// </summary>
        ReloadNeeded,

        /// <summary>
        /// Delayed data.
        /// </summary>
        Delayed,

        /// <summary>
        /// Partial data: part of the data could not be loaded.
        /// </summary>
        Partial,
    }
}
