using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface representing a collection of economic agencies.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("F51C00A8-100B-4E69-9A10-BC4137BC82D3")]
    public interface IEconomicAgencyCollection : IList, IList<IEconomicAgency>
    {
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of economic agency items in the collection.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the <see cref="ZenraNix.DataAPI.IEconomicAgency"/> at the specified index.
        /// </summary>
        new IEconomicAgency this[int index] { get; }
    }
}
