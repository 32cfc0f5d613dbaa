using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface for chain item collection.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5973A346-367F-4F35-900D-C18665E7BCD9")]
    public interface IChainItemCollection : IList, IList<IChainItem>
    {
        /// <summary>
        /// Gets the enumerator for the chain item colleciton.
        /// </summary>
        /// <returns>The enumerator</returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Gets the item at the index.
        /// </summary>
        new IChainItem this[int index] { get; }
    }
}
