using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent an instrument request.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C00B4F85-7427-4D80-992C-22986C6DBE0A")]
    public interface IInstrumentRequest
    {
        /// <summary>
        /// Gets or sets the instrument Symbol.
        /// </summary>
        string Symbol { get; set; }

        /// <summary>
        /// Gets or sets the instrument's exchange feed.
        /// </summary>
        string Feed { get; set; }
    }
}
