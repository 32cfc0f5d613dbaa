using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent chart variable information.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("F906C0FB-6A43-4550-B7FF-B889020494D3")]
    public interface IFactInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the scaling factor.
        /// </summary>
        double ScalingFactor { get; }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        DateTime StartDate { get; }

        /// <summary>
        /// Gets the end date.
        /// </summary>
        DateTime EndDate { get; }

        /// <summary>
        /// Gets the date/ time type.
        /// </summary>
        DataType DataType { get; }

        /// <summary>
        /// Gets the value type.
        /// </summary>
        ValueType ValueType { get; }

        /// <summary>
        /// Gets the scaled display unit.
        /// </summary>
        IDisplayUnit ScaledDisplayUnit { get; }

        /// <summary>
        /// Gets the unscaled display unit.
        /// </summary>
        IDisplayUnit UnscaledDisplayUnit { get; }
    }
}
