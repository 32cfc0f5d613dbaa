using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// An interface to represent economic related data.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("4C09D74A-59F1-4DF2-AD66-0E4AE2C8A24D")]
    public interface IEconomicData
    {
        /// <summary>
        /// Gets the base year.
        /// </summary>
        int BaseYear { get; }

        /// <summary>
        /// Gets the economic data periodicity.
        /// </summary>
        EconomicPeriodicity Period { get; }

        /// <summary>
        /// Gets the economic data consolidation.
        /// </summary>
        EconomicConsolidation Consolidation { get; }

        /// <summary>
        /// Gets a list of economic agencies, if any.
        /// </summary>
        IEconomicAgencyCollection Agencies { get; }
    }
}
