using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface representing a collection of IIntervalInfo.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0E708350-D54B-4157-BD15-4904CCB755AC")]
    public interface IIntervalInfoCollection : IList, IList<IIntervalInfo>
    {
        /// <summary>
        /// Gets the enumerator for using foreach on IIntervalInfoCollection
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of IIntervalInfo items.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the item at the index.
        /// </summary>
        new IIntervalInfo this[int index] { get; }
    }
}
