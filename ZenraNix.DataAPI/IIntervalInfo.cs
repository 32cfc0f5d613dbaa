using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent chart variable information for an interval.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5F20BC4B-B073-47E9-BD20-FEB458D56B96")]
    public interface IIntervalInfo
    {
        /// <summary>
        /// Gets the interval.
        /// </summary>
        IInterval Interval { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is multiple interval.
        /// </summary>
        bool AllMultiples { get; }

        /// <summary>
        /// Gets the chart variable information collection.
        /// </summary>
        IFactInfoCollection Facts { get; }
    }
}
