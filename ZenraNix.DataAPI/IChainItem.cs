using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for chain item.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("F7165C2C-ECA1-4CA3-9997-BA81D396EFAE")]
    public interface IChainItem
    {
        /// <summary>
        /// Gets the instrument symbol
        /// </summary>
        string Symbol { get; }

        /// <summary>
        /// Gets the chain position index.
        /// </summary>
        int Index { get; }
    }
}
