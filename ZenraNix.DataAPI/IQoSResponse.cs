using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
    /// <summary>
    /// IQoSResponse interface used by the QoS DataManager service
    /// </summary>
    [Guid("12496A67-CF07-4F62-8A9C-69249D7B3D6A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQoSResponse {

        /// <summary>
        /// Determines if a request has been delayed
        /// </summary>
        bool IsDelayed { get; }
     }
}
