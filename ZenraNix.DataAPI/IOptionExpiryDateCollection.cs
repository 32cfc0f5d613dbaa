using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent the Option Expiry Date collection.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D78FB9E2-848F-466B-913D-4AB325DF54E4")]
    public interface IOptionExpiryDateCollection : IList, IList<IOptionExpiryDateItem>
    {
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of option expiry date item in the collection.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the <see cref="ZenraNix.DataAPI.IOptionExpiryDateItem"/> at the specified index.
        /// </summary>
        new IOptionExpiryDateItem this[int index] { get; }
    }
}
