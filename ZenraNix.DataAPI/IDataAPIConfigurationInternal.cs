using System;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface representing the DataAPI configuration incling methods to
    /// set and get data saync objects used by the DataAPI process.
    /// </summary>
    internal interface IDataAPIConfigurationInternal
    {
        /// <summary>
        /// Gets the chunk size.
        /// </summary>
        int ChunkSize { get; }

        /// <summary>
        /// Gets the application id.
        /// </summary>
        string ApplicationId { get; }

        /// <summary>
        /// Gets the timeout in milli seconds for waiting for data for a given timeout
        /// </summary>
        int SnapshotTimeout { get; }

        /// <summary>
        /// Gets a value indicating whether to enable updates on delayed symbols for a given instrument.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable updates on delayed symbols]; otherwise, <c>false</c>.
        /// </value>
        bool EnableUpdatesOnDelayedSymbols { get; }
    }
}
