using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Quality of Service Request Interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("A769E17C-0C5C-482E-98F4-D19812DB3929")]
    public interface IQoSRequest
    {
        /// <summary>
        /// Gets or sets the instrument Symbol.
        /// </summary>
        string Symbol { get; set; }
    }
}
