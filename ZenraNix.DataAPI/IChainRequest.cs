using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Inteface to represent a chain request.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("B4CA57C2-6254-447B-BD70-1D722303F0FE")]
    public interface IChainRequest
    {
        /// <summary>
        /// Gets or sets the chain symbol.
        /// </summary>
        string Symbol { get; set; }
    }
}
