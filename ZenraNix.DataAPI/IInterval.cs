using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent an interval.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C3116B48-A3CE-42ED-8C98-66AC45C48352")]
    public interface IInterval : IComparable<IInterval>, IComparable
    {
        /// <summary>
        /// Gets or sets the type of the interval.
        /// </summary>
        /// <value>The type of the interval.</value>
        IntervalType IntervalType { get; set; }

        /// <summary>
        /// Gets or sets the multiplier.
        /// </summary>
        /// <value>The multiplier.</value>
        UInt16 Multiplier { get; set; }

        /// <summary>
        /// Creates a new IInterval that is a copy of the current interval.
        /// </summary>
        /// <returns>A new IInterval that is a copy of the current interval.</returns>
        IInterval Clone();
    }
}
