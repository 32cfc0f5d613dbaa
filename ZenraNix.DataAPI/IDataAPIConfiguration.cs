using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface representing the DataAPI configuration incling methods to
    /// set and get data saync objects used by the DataAPI process.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("EDE49DD8-CA81-46DE-BFA7-104EB3C12760")]
    public interface IDataAPIConfiguration
    {
        /// <summary>
        /// Gets or sets the chunk size.
        /// </summary>
        int ChunkSize { get; set; }

        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        string ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the timeout in milli seconds for waiting for data for a given timeout
        /// </summary>
        int SnapshotTimeout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to enable updates on delayed symbols for a given instrument.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable updates on delayed symbols]; otherwise, <c>false</c>.
        /// </value>
        bool EnableUpdatesOnDelayedSymbols { get; set; }

        /// <summary>
        /// Gets or sets the connection settings of the server-based API.
        /// </summary>
        LegacyConfiguration LegacyConfiguration { get; set; }
    }
}
