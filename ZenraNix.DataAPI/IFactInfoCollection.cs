using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface reprsenting a collection of chart variable information.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("756982A6-D01C-489E-9251-40067BA9A58E")]
    public interface IFactInfoCollection : IList, IList<IFactInfo>
    {
        /// <summary>
        /// Gets the enumerator for using foreach on IFactInfoCollection
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of IFactInfo items.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the item at the index.
        /// </summary>
        new IFactInfo this[int index] { get; }
    }
}
