using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent a collection of holidays.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("39024FFD-CE82-4FA5-9EA0-2C86C95014A6")]
    public interface IHolidayCollection : IList, IList<IHoliday>
    {
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of holiday items in the collection.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the <see cref="ZenraNix.DataAPI.IHoliday"/> at the specified index.
        /// </summary>
        new IHoliday this[int index] { get; }
    }
}
