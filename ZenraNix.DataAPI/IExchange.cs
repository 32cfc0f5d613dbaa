using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for an exchange.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D9FAEACC-8D12-457A-BA9B-05C56A2C88A2")]
    public interface IExchange
    {
        /// <summary>
        /// Gets the short name.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Gets the long name.
        /// </summary>
        string LongName { get; }

        /// <summary>
        /// Gets the suffix.
        /// </summary>
        string Suffix { get; }
    }
}
