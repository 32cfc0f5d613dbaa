using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// An interface to represent an economic agency.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("1831C69E-0A3B-42C6-86C2-FAB3BF214BE3")]
    public interface IEconomicAgency
    {
        /// <summary>
        /// Gets value indicating if the agency is preliminary.
        /// </summary>
        bool IsPreliminary { get; }

        /// <summary>
        /// Gets the 'preliminary agency' id, if agency is preliminary.
        /// If not, returns -1.
        /// </summary>
        int PreliminaryId { get; }

        /// <summary>
        /// Gets the agency name.
        /// </summary>
        string Name { get; }
    }
}
