using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent an exchange holiday.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("BCA20591-C41B-4C67-8656-BF36B909F2C9")]
    public interface IHoliday
    {
        /// <summary>
        /// Gets the start time of the holiday including the date.
        /// </summary>
        DateTime Start { get; }

        /// <summary>
        /// Gets the end time of the holiday including the date.
        /// </summary>
        DateTime End { get; }

        /// <summary>
        /// Gets a value indicating if it is a fullday holiday.
        /// </summary>
        bool IsFullDay { get; }
    }
}
