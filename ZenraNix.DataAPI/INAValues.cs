using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Utility interface to retrieve the not available values for data types of interest.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("075793C8-62A6-4527-B8C5-8569C1B3425F")]
    public interface INAValues
    {
        /// <summary>
        /// Gets the N/A value for a double type.
        /// </summary>
        double Double { get; }

        /// <summary>
        /// Determines whether [is double NA] for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///     <c>true</c> if [is double NA] for the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool IsDoubleNA(double value);

        /// <summary>
        /// Gets the N/A value for an int type.
        /// </summary>
        int Int32 { get; }

        /// <summary>
        /// Determines whether [is int NA] for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [is int NA] for the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool IsInt32NA(int value);

        /// <summary>
        /// Gets the N/A value for a DateTime type.
        /// </summary>
        DateTime DateTime { get; }

        /// <summary>
        /// Determines whether [is date time NA] for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///     <c>true</c> if [is date time NA] for the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool IsDateTimeNA(DateTime value);

        /// <summary>
        /// Gets the N/A value for a string type.
        /// </summary>
        string String { get; }

        /// <summary>
        /// Determines whether [is string NA] for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///     <c>true</c> if [is string NA] for the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool IsStringNA(string value);

        /// <summary>
        /// Gets the N/A value for TimeSpan type.
        /// </summary>
        TimeSpan TimeSpan { get; }

        /// <summary>
        /// Determines whether [is time span NA] for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///     <c>true</c> if [is time span NA] for the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool IsTimeSpanNA(TimeSpan value);

        /// <summary>
        /// Gets the N/A value for Int64 type.
        /// </summary>
        long Int64 { get; }

        /// <summary>
        /// Determines whether [is int64 NA] for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [is int64 NA] for the specified value; otherwise, <c>false</c>.
        /// </returns>
        bool IsInt64NA(long value);
    }
}
