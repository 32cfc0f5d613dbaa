using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent the currencies collection.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("780E4673-A3D9-4163-AB90-5DFF27BFD410")]
    public interface ICurrencyCollection : IList, IList<ICurrency>
    {
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of currency items in the collection.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the <see cref="ZenraNix.DataAPI.ICurrency"/> at the specified index.
        /// </summary>
        new ICurrency this[int index] { get; }
    }
}
