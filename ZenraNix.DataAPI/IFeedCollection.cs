using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Maintains a collection of feeds.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("AA67BDAA-AF12-4547-83FC-5A40AD8757A8")]
    public interface IFeedCollection : IEnumerable
    {
        /// <summary>
        /// Gets the enumerator - needed for iterating using foreach on the FeedCollection
        /// </summary>
        /// <returns>An IFeedCollection</returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the count - the number of IFeed instances in the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the element at the specified position
        /// </summary>
        /// <param name="index">The index</param>
        /// <returns>An IFeed</returns>
        IFeed this[int index] { get; }
    }
}
