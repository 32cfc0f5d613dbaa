using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent the exchnage collection.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("94F57A82-EA0F-49B3-9BAB-1C77AB3236F7")]
    public interface IExchangeCollection : IList, IList<IExchange>
    {
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of exchange items in the collection.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the <see cref="ZenraNix.DataAPI.IExchange"/> at the specified index.
        /// </summary>
        new IExchange this[int index] { get; }
    }
}
