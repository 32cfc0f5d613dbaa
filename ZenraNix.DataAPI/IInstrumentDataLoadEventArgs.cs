using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents arguments for instrument load event.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("024A33BA-8A5A-421D-BF79-9CDA3D049246")]
    public interface IInstrumentDataLoadEventArgs
    {
        /// <summary>
        /// Gets the data that has been loaded.
        /// </summary>
        IInstrument Data { get; }
    }
}
