using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent the combination of chart variable display unit type and value.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("CEC63E94-59EE-4A3F-B2AC-3482DB98A16F")]
    public interface IDisplayUnit
    {
        /// <summary>
        /// Gets the type of the display unit.
        /// </summary>
        DisplayUnitType Type { get; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        double Value { get; }
    }
}
